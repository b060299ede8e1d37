#!/usr/bin/env bash
# Installs what is missing, starts the stand-in database, builds and runs the tests.
set -euo pipefail
cd "$(dirname "$0")"
bash setup.sh
bash stubs/db/start.sh >/dev/null
export LANG=de_DE.UTF-8 MONO_IOMAP=all
log=$(mktemp)
DOTNET_CLI_UI_LANGUAGE=en xvfb-run -a dotnet test tests/QuateFen.Tests/QuateFen.Tests.csproj -nologo -v q | tee "$log"
# The runner's summary as a plain closing line.
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 passed, \1 failed/p' "$log" | tail -n 1
