#!/usr/bin/env bash
# Installs MariaDB when it is missing, starts it, creates the BPOCONTABIL database and its user,
# then applies the back-office tables of the stand-in (stubs/) and the accounting schema (src/).
# The database is created anew each run.
set -euo pipefail
here=$(cd "$(dirname "$0")/.." && pwd)
DB_USER=${BPOCONTABIL_USER:-bpocontabil}
DB_PASS=${BPOCONTABIL_PASSWORD:-bpocontabil}

if ! command -v mariadbd >/dev/null 2>&1 && [ ! -x /usr/sbin/mariadbd ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi

if ! mariadb-admin ping --silent >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  (mysqld_safe --local-infile=1 >/dev/null 2>&1 &)
  for _ in $(seq 1 60); do mariadb-admin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi

mariadb -uroot <<SQL
SET GLOBAL local_infile = 1;
DROP DATABASE IF EXISTS BPOCONTABIL;
CREATE DATABASE BPOCONTABIL CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS '$DB_USER'@'localhost' IDENTIFIED BY '$DB_PASS';
CREATE USER IF NOT EXISTS '$DB_USER'@'127.0.0.1' IDENTIFIED BY '$DB_PASS';
GRANT ALL PRIVILEGES ON BPOCONTABIL.* TO '$DB_USER'@'localhost';
GRANT ALL PRIVILEGES ON BPOCONTABIL.* TO '$DB_USER'@'127.0.0.1';
SQL
mariadb -uroot BPOCONTABIL < "$here/stubs/backoffice.sql"
mariadb -uroot BPOCONTABIL < "$here/src/DAL/Sql/BPOCONTABIL.sql"
echo "BPOCONTABIL ready"
