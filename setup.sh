#!/usr/bin/env bash
# Installs what QuateFen needs on Debian when it is missing (Mono's WinForms, unixODBC with the
# MariaDB driver, MariaDB, Xvfb, the German locale, cups with a PDF printer for the print preview).
set -euo pipefail
pkgs="mono-runtime mono-devel libmono-system-windows-forms4.0-cil libmono-system-data4.0-cil unixodbc odbc-mariadb
  mariadb-server xvfb xauth locales cups printer-driver-cups-pdf"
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
