#!/usr/bin/env bash
# Stand-in for SQL Server: installs MariaDB where it is missing, starts it and applies mariadb-setup.sql
# (MSSQL mode, the sa and censusapplication logins, the sys.databases view). Run as root; runs again without error.
set -euo pipefail
if [ ! -x /usr/sbin/mariadbd ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
service mariadb start
mariadb < "$(dirname "$0")/mariadb-setup.sql"
