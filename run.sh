#!/usr/bin/env bash
# Starts QuateFen on the stand-in database, as "QuateFen.exe <ODBC connection string>" is started.
set -euo pipefail
cd "$(dirname "$0")"
bash setup.sh
conn=$(bash stubs/db/start.sh)
dotnet build src/QuateFen.csproj -v q -nologo >/dev/null
export LANG=de_DE.UTF-8 MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then exec mono src/bin/Debug/net48/QuateFen.exe "$conn"; fi
exec xvfb-run -a mono src/bin/Debug/net48/QuateFen.exe "$conn"
