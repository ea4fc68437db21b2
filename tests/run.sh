#!/usr/bin/env bash
# Builds FilterCentral and runs its tests. Run as root: installs and starts MariaDB from Debian's packages where
# missing, and creates the user and the custom-currency database that src/Settings.txt names.
set -euo pipefail
cd "$(dirname "$0")/.."
setting() { sed -n "s/^$1=//p" src/Settings.txt; }
if ! command -v mariadbd >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
mariadb-admin ping >/dev/null 2>&1 || service mariadb start
mariadb -e "CREATE USER IF NOT EXISTS '$(setting SQLUser)'@'%' IDENTIFIED BY '$(setting SQLPassword)';
  GRANT ALL ON *.* TO '$(setting SQLUser)'@'%';
  CREATE DATABASE IF NOT EXISTS \`$(setting CustomCurrencyDB)\`;"
dotnet test tests
