#!/bin/bash
# Sets up a Debian machine for the station and runs the tests, as root: Mono, libgdiplus, Xvfb, MariaDB and CUPS
# from Debian's packages; MariaDB started with a new kingshop database (schema Kingshop.sql, user kingshop);
# CUPS started with the waybill printer Kingshop_Waybill; then the build and the tests under Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
export DEBIAN_FRONTEND=noninteractive
apt-get update -qq
apt-get install -y -qq mono-devel libgdiplus xvfb xauth mariadb-server cups cups-client >/dev/null
service mariadb start
service cups start
for i in $(seq 30); do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
lpadmin -p Kingshop_Waybill -E -v file:///dev/null
mariadb -e "DROP DATABASE IF EXISTS kingshop; CREATE DATABASE kingshop CHARACTER SET utf8mb4;
  CREATE USER IF NOT EXISTS 'kingshop'@'localhost' IDENTIFIED BY 'kingshop'; GRANT ALL ON kingshop.* TO 'kingshop'@'localhost';"
mariadb kingshop < src/Renrevel.Eip/Torvoza.Kingshop.AgainPicking/Kingshop.sql
xvfb-run -a dotnet test tests/Torvoza.Kingshop.Tests
