#!/usr/bin/env bash
# Installs what is missing, starts the stand-in database, builds and runs the tests.
set -euo pipefail
cd "$(dirname "$0")"
bash setup.sh
bash stubs/db/start.sh >/dev/null
export LANG=de_DE.UTF-8 MONO_IOMAP=all
xvfb-run -a dotnet test tests/QuateFen.Tests/QuateFen.Tests.csproj -nologo -v q
