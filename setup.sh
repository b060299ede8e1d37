#!/usr/bin/env bash
# Installs what QuateFen needs on Debian when it is missing (Mono's WinForms, unixODBC with the
# MariaDB driver and the wrapper of stubs/db/maodbc-wchar.c, MariaDB, Xvfb, the German locale, cups with a PDF printer
# for the print preview).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
pkgs="mono-runtime mono-devel libmono-system-windows-forms4.0-cil libmono-system-data4.0-cil unixodbc unixodbc-dev
  odbc-mariadb gcc libc6-dev mariadb-server xvfb xauth locales cups printer-driver-cups-pdf"
missing=$(for p in $pkgs; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq --no-install-recommends $missing >/dev/null
fi
if ! locale -a 2>/dev/null | grep -qi '^de_DE.utf8$'; then
  sed -i 's/^# *de_DE.UTF-8/de_DE.UTF-8/' /etc/locale.gen && locale-gen >/dev/null
fi
# The print preview needs a printer under Mono: cups-pdf plays it.
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
if ! lpstat -p PDF >/dev/null 2>&1; then
  lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_noopt.ppd && lpadmin -d PDF
fi
# The driver "MariaDB Unicode" is the wrapper of Debian's MariaDB driver that mends its text lengths with "Ø".
driverdir=$(dirname "$(dpkg -L odbc-mariadb | grep '/libmaodbc\.so$')")
wrapper=/usr/local/lib/quatefen/libmaodbc-wchar.so
if [ "$here/stubs/db/maodbc-wchar.c" -nt "$wrapper" ]; then
  mkdir -p "$(dirname "$wrapper")"
  gcc -shared -fPIC -O2 -o "$wrapper" "$here/stubs/db/maodbc-wchar.c" \
    -Wl,--no-as-needed -L"$driverdir" -l:libmaodbc.so -Wl,-rpath,"$driverdir"
fi
drivers=$(odbcinst -j | sed -n 's/^DRIVERS\.*: //p')
sed -i "/^\[MariaDB Unicode\]/,/^\[/ s|^Driver=.*|Driver=$wrapper|" "$drivers"
