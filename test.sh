#!/bin/sh
# Installs what a new Debian machine lacks, builds aIE and its tests, runs the tests under Xvfb.
cd "$(dirname "$0")"
need=""
for p in mono-complete libmono-webbrowser4.0-cil xvfb xauth fonts-wqy-microhei; do
    dpkg -s $p >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null || exit 1
fi
dotnet build tests/aIE.Tests.csproj -v q || exit 1
out=tests/bin/Debug/net48
cp bin/Debug/net48/libaiewin32.so $out/
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.* $out/
sh stubs/ie-registry/ie-registry.sh
mkdir -p "$HOME/Favorites" "$HOME/.local/share"
port=$(python3 -c "import socket; s=socket.socket(); s.bind(('127.0.0.1', 0)); print(s.getsockname()[1])")
python3 stubs/web/server.py $port & web=$!
trap 'kill $web' EXIT
export http_proxy=http://127.0.0.1:$port no_proxy=127.0.0.1,localhost
export PATH="$PWD/stubs/net:$PATH" LANG=C.UTF-8 MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit
cd $out && xvfb-run -a -s "-screen 0 1280x1024x24" mono xunit.console.exe aIE.Tests.dll -noshadow -parallel none "$@"
