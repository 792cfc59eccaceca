# Stand-in for the installed game, sourced by start.sh and tests/run.sh: copies the game folder
# kept in stubs/ into the folder given, keeping what is already there, and sets AppPath to it in
# a Mono registry kept beside it.
mkdir -p "$1"
cp -rn "$(dirname "${BASH_SOURCE[0]}")/game" "$1/"
key="$1/registry/LocalMachine/software/microsoft/microsoft games/freelancer/1.0"
mkdir -p "$key"
printf '<values><value name="AppPath" type="string">%s</value></values>\n' "$(cd "$1/game" && pwd)" > "$key/values.xml"
export MONO_REGISTRY_PATH="$1/registry" MONO_IOMAP=all
