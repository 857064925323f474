#!/usr/bin/env bash
# Starts the PostgreSQL that stands in for SQL Server, as root, and is safe to run again: installs
# Debian's postgresql if it is missing, creates role sa with the password of the EPDB_CONNECTION
# setting (README), database EPDB owned by sa with sa's search_path at dbo, and loads EPDB.sql
# where schema dbo is missing.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
password='<password>'

if ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
version=$(ls /usr/lib/postgresql | sort -V | tail -n 1)
[ -d "/etc/postgresql/$version/main" ] || pg_createcluster "$version" main
# A server of an earlier run may still be shutting down: it counts as running but takes no
# connections, so wait for it to go before starting one.
for _ in $(seq 60); do
    pg_isready -q && break
    pg_ctlcluster "$version" main status >/dev/null || pg_ctlcluster "$version" main start || true
    sleep 1
done
pg_isready

as_postgres() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtA "$@"; }
[ "$(as_postgres -c "select 1 from pg_roles where rolname = 'sa'")" = 1 ] ||
    as_postgres -c "create role sa login password '$password'"
[ "$(as_postgres -c "select 1 from pg_database where datname = 'EPDB'")" = 1 ] ||
    as_postgres -c 'create database "EPDB" owner sa'
as_postgres -c "alter role sa set search_path = dbo"

as_sa() { PGPASSWORD=$password psql -h localhost -U sa -d EPDB -v ON_ERROR_STOP=1 -qtA "$@"; }
[ "$(as_sa -c "select 1 from pg_namespace where nspname = 'dbo'")" = 1 ] || as_sa -f "$here/EPDB.sql"
