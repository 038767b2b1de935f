#!/usr/bin/env bash
# Stand-in for the 64-bit Windows PC the installer runs on, and the program's start.
# Usage: stubs/windows-pc.sh [FOLDER]   (build first: dotnet build src -c Release)
# FOLDER stands for drive C: and is the working folder. Mono reads a Windows path as one file
# name, so each path of the installer is one name in FOLDER: "C:\Program Files (x86)" marks a
# 64-bit PC, HOME is FOLDER/home (with its Desktop), HKLM lives in FOLDER/registry, and the
# program sits in FOLDER/setup with its media beside it under names such as "setup\Portal".
# A FOLDER that does not exist is laid out as a fresh PC; one that exists is used as it was left.
set -e
here=$(cd "$(dirname "$0")" && pwd)
pc=${1:-"$here/../pc"}

if [ ! -e "$pc" ]; then
    build="$here/../src/bin/Release/net48"
    [ -f "$build/Portal_Installer_x64.exe" ] || { echo "not built: run dotnet build src -c Release" >&2; exit 1; }
    mkdir -p "$pc/setup" "$pc/home/Desktop" "$pc/registry" "$pc/C:\\Program Files (x86)"
    cp "$build"/* "$pc/setup/"
    for item in "$here/media"/*; do
        cp -r "$item" "$pc/setup\\$(basename "$item")"
    done
fi

pc=$(cd "$pc" && pwd)
cd "$pc"
export HOME="$pc/home" MONO_REGISTRY_PATH="$pc/registry"
unset XDG_CONFIG_HOME XDG_DESKTOP_DIR
exec mono setup/Portal_Installer_x64.exe
