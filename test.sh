#!/bin/sh
# Installs what a new Debian machine lacks, builds aIE and its tests, runs the tests under Xvfb.
cd "$(dirname "$0")"
out=tests/bin/Debug/net48
if [ -z "$AIE_TEST_RUN" ]; then
    need=""
    for p in mono-complete libmono-webbrowser4.0-cil xvfb xauth fonts-wqy-microhei; do
        dpkg -s $p >/dev/null 2>&1 || need="$need $p"
    done
    if [ -n "$need" ]; then
        apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null || exit 1
    fi
    dotnet build tests/aIE.Tests.csproj -v q || exit 1
    cp bin/Debug/net48/libaiewin32.so $out/
    cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.* $out/
    sh stubs/ie-registry/ie-registry.sh
    mkdir -p "$HOME/Favorites" "$HOME/.local/share"
    port=$(python3 -c "import socket; s=socket.socket(); s.bind(('127.0.0.1', 0)); print(s.getsockname()[1])")
    python3 stubs/web/server.py $port & web=$!
    trap 'kill $web' EXIT
    export http_proxy=http://127.0.0.1:$port no_proxy=127.0.0.1,localhost
    export PATH="$PWD/stubs/net:$PATH" LANG=C.UTF-8 MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit
    # Fewer collections, so fewer runs of Mono's WinForms finalizers, which can crash it.
    export MONO_GC_PARAMS=nursery-size=256m
    AIE_TEST_RUN=1 xvfb-run -a -s "-screen 0 1280x1024x24" sh "$0" "$@"
    exit $?
fi
# Each test class runs in a process of its own, as each start of the program does: a window's
# LAN-chat ports and timers outlive it inside one process. A class passes when its summary
# line shows no failure (Mono may still crash in a finalizer after the summary).
classes=$(for f in tests/*Tests.cs; do ns=$(sed -n 's/^namespace \([A-Za-z.]*\).*/\1./p' $f)
    grep -o "^ *public class [A-Za-z]*Tests\b" $f | sed "s/.*class /$ns/"; done)
cd $out
passed=0; failed=0
for c in $classes; do
    for try in 1 2 3; do
        timeout 600 mono xunit.console.exe aIE.Tests.dll -noshadow -noappdomain -parallel none -class $c "$@" > $c.log 2>&1
        # A crash of Mono itself before the summary (no test result at all) is run again, up to three times.
        grep -q "Total:" $c.log && break
    done
    grep -v "^\s*at \|warning" $c.log | grep -v "^$"
    sum=$(grep "Total:" $c.log)
    t=$(echo "$sum" | sed -n 's/.*Total: \([0-9]*\).*/\1/p'); f=$(echo "$sum" | sed -n 's/.*Errors: \([0-9]*\), Failed: \([0-9]*\).*/\1+\2/p')
    if [ -z "$t" ]; then failed=$((failed + 1)); echo "$c: no summary"
    else failed=$((failed + $f)); passed=$((passed + t - ($f))); fi
done
echo "$passed passed, $failed failed"
[ $failed = 0 ]
