#!/usr/bin/env bash
# Builds the solution and the tests, then runs the tests with xunit's console runner on Mono under
# Xvfb. The printer stand-in (stubs/printer/start-cups.sh) must be running.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build UIControls.slnx -c Release -nologo -v q
timeout 1500 xvfb-run -a -s "-screen 0 1280x1024x24" mono tests/UIControls.Tests/bin/Release/net48/xunit.console.exe tests/UIControls.Tests/bin/Release/net48/UIControls.Tests.dll -parallel none
