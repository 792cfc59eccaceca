#!/bin/bash
# Builds the program, its stand-ins and the tests, then runs the tests under Mono and Xvfb on a
# fresh copy of the stand-in game.
set -e -o pipefail
cd "$(dirname "$0")"
dotnet build FLDev.Tests.csproj
work=$(mktemp -d)
. ../stubs/game.sh "$work"
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
# BROWSER: what Help and "Open directory?" open in the tests
BROWSER=true timeout 1800 xvfb-run -a mono "$runner" bin/Debug/net48/FLDev.Tests.dll -parallel none -noshadow "$@" | tee "$work/result.txt"
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$work/result.txt" |
	while read total errors failed skipped; do
		echo "tests: $((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"
	done
