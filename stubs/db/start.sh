#!/usr/bin/env bash
# Stand-in database: starts the local MariaDB (localhost only) when it is not running and loads
# stubs/db/pub.sql into database PUB. Prints the ODBC connection string QuateFen takes.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
if ! mysqladmin ping >/dev/null 2>&1; then
  service mariadb start >/dev/null
  for i in $(seq 30); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mysql < "$here/pub.sql"
echo "Driver={MariaDB Unicode};Server=localhost;Database=PUB;User=quatefen;Password=quatefen;"
