#!/usr/bin/env bash
# Builds the solution and the tests, then runs the tests with xunit's console runner on Mono under
# Xvfb, with openbox as the desktop's window manager (the tests click and type through xdotool).
# The printer stand-in (stubs/printer/start-cups.sh) must be running.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build UIControls.slnx -c Release -nologo -v q
bin=tests/UIControls.Tests/bin/Release/net48
log=$(mktemp)
rc=0
timeout 1500 xvfb-run -a -s "-screen 0 1280x1024x24" sh -c "openbox >/dev/null 2>&1 & mono $bin/xunit.console.exe $bin/UIControls.Tests.dll -parallel none" 2>&1 | grep -v '^ALSA lib' | tee "$log" || rc=$?
# The summary again as a plain "N passed, N failed" line.
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" |
	awk '{ print $1 - $2 - $3 - $4 " passed, " $2 + $3 " failed, " $4 " skipped" }'
rm -f "$log"
exit $rc
