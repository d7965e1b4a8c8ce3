#!/usr/bin/env bash
# Installs Mono and MariaDB when missing, starts MariaDB on 127.0.0.1 when it is not running, and
# (re)creates the usrmanager database from the schema file. Safe to run again.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v mono >/dev/null || ! command -v mariadbd >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel mariadb-server
fi

if ! mariadb-admin --protocol=socket ping >/dev/null 2>&1; then
    mkdir -p /run/mysqld
    chown mysql:mysql /run/mysqld
    [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql --datadir=/var/lib/mysql >/dev/null
    (mariadbd --user=mysql --bind-address=127.0.0.1 --port=3306 >/tmp/mariadbd.log 2>&1 &)
    for _ in $(seq 1 60); do
        mariadb-admin --protocol=socket ping >/dev/null 2>&1 && break
        sleep 1
    done
fi

mariadb --protocol=socket <<'SQL'
DROP DATABASE IF EXISTS usrmanager;
CREATE DATABASE usrmanager CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'usrmanager'@'localhost' IDENTIFIED BY 'usrmanager';
CREATE USER IF NOT EXISTS 'usrmanager'@'127.0.0.1' IDENTIFIED BY 'usrmanager';
GRANT ALL PRIVILEGES ON usrmanager.* TO 'usrmanager'@'localhost';
GRANT ALL PRIVILEGES ON usrmanager.* TO 'usrmanager'@'127.0.0.1';
SQL
mariadb --protocol=socket usrmanager < BusinessLogicUsrManager/sql/UsrManager.sql
