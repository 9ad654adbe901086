#!/bin/sh
# Starts aIE on the current DISPLAY under Mono, with the stand-ins it needs (see README.md).
cd "$(dirname "$0")"
out=bin/Debug/net48
[ -f $out/aIE.exe ] || dotnet build aIE.csproj -v q || exit 1
sh stubs/ie-registry/ie-registry.sh
# What a Windows profile has: a Favorites folder and the local application data folder.
mkdir -p "$HOME/Favorites" "$HOME/.local/share"
port=${AIE_WEB_PORT:-8808}
python3 -c "import socket; socket.create_connection(('127.0.0.1', $port), 1)" 2>/dev/null ||
    { python3 stubs/web/server.py $port & }
export http_proxy=http://127.0.0.1:$port no_proxy=127.0.0.1,localhost
export PATH="$PWD/stubs/net:$PATH" LANG=C.UTF-8 MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit
cd $out && exec mono aIE.exe "$@"
