#!/usr/bin/env bash
# Starts MariaDB, the stand-in for SQL Server, on 127.0.0.1 with a data folder of its own, creates
# the database and its user, and loads db/schema.sql (tables are kept when they already exist).
# Settings (environment): DB_DIR (default /tmp/lockers-db), DB_PORT (3307).
# The programs' strSQL: Server=127.0.0.1;Port=3307;Database=lockers;User ID=lockers;Password=lockers
set -e
here=$(cd "$(dirname "$0")" && pwd)
dir=${DB_DIR:-/tmp/lockers-db}
port=${DB_PORT:-3307}
sock=$dir/mariadb.sock
root() { mariadb --user=root --socket="$sock" "$@"; }

if ! root -e 'SELECT 1' >/dev/null 2>&1; then
    if [ ! -d "$dir/data/mysql" ]; then
        mkdir -p "$dir/data"
        mariadb-install-db --user=root --datadir="$dir/data" --auth-root-authentication-method=socket >"$dir/install.log" 2>&1
    fi
    mariadbd --user=root --datadir="$dir/data" --socket="$sock" --port="$port" --bind-address=127.0.0.1 \
        --pid-file="$dir/mariadb.pid" --log-error="$dir/error.log" >/dev/null 2>&1 &
    for _ in $(seq 60); do
        root -e 'SELECT 1' >/dev/null 2>&1 && break
        sleep 0.5
    done
    root -e 'SELECT 1' >/dev/null || { cat "$dir/error.log"; exit 1; }
fi

root <<'SQL'
CREATE DATABASE IF NOT EXISTS lockers;
CREATE USER IF NOT EXISTS 'lockers'@'%' IDENTIFIED BY 'lockers';
CREATE USER IF NOT EXISTS 'lockers'@'localhost' IDENTIFIED BY 'lockers';
GRANT ALL ON lockers.* TO 'lockers'@'%';
GRANT ALL ON lockers.* TO 'lockers'@'localhost';
SQL
root lockers < "$here/schema.sql"
echo "MariaDB ready on 127.0.0.1:$port (database lockers, socket $sock)"
