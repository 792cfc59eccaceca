#!/bin/bash
# Starts the program from its output folder on the stand-in game kept in ~/.fldev (FLDEV_WORK).
set -e
cd "$(dirname "$0")"
. ./game.sh "${FLDEV_WORK:-$HOME/.fldev}"
cd ../FLDev/bin/Debug/net48
exec mono FLDev.exe "$@"
