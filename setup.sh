#!/usr/bin/env bash
# Installs what is missing, starts PostgreSQL with the schema and builds the page.
set -e
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null || ! [ -d /usr/lib/postgresql/15 ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-devel mono-fastcgi-server4 nginx-light postgresql-15
fi
pg_ctlcluster 15 main start 2>/dev/null || pg_isready -q
su postgres -c "psql -qtc \"SELECT 1 FROM pg_roles WHERE rolname = 'tphdef'\"" | grep -q 1 ||
  su postgres -c "psql -qc \"CREATE ROLE tphdef LOGIN PASSWORD 'tphdef'\" && createdb -O tphdef tphdef"
PGPASSWORD=tphdef psql -q -h localhost -U tphdef tphdef -f schema.sql
dotnet build tphdef.csproj
