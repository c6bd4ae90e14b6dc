#!/bin/bash
# Starts the ODBC host of the ODBC tests (run as root): PostgreSQL 15 on 127.0.0.1:5432 with the
# user quaberia_odbc (password odbc-pass) owning the database quaberia_odbc, reached through
# unixODBC's PostgreSQL driver under the DSN QuaberiaOdbc.
# Needs: apt-get install postgresql unixodbc odbc-postgresql
set -euo pipefail
[ -d /var/lib/postgresql/15/main ] || pg_createcluster 15 main
sed -i "s/^#\?listen_addresses.*/listen_addresses = '127.0.0.1'/" /etc/postgresql/15/main/postgresql.conf
pg_ctlcluster 15 main start 2>/dev/null || pg_ctlcluster 15 main status >/dev/null
su postgres -c "psql -qtc \"SELECT 1 FROM pg_roles WHERE rolname = 'quaberia_odbc'\"" | grep -q 1 \
  || su postgres -c "psql -qc \"CREATE ROLE quaberia_odbc LOGIN PASSWORD 'odbc-pass'\""
su postgres -c "psql -qtc \"SELECT 1 FROM pg_database WHERE datname = 'quaberia_odbc'\"" | grep -q 1 \
  || su postgres -c "createdb -O quaberia_odbc quaberia_odbc"
# odbc-postgresql registers its drivers in /etc/odbcinst.ini; the DSN goes in /etc/odbc.ini.
grep -q '^\[QuaberiaOdbc\]' /etc/odbc.ini 2>/dev/null || cat >> /etc/odbc.ini <<'INI'
[QuaberiaOdbc]
Description = PostgreSQL database of the Quaberia ODBC tests
Driver = PostgreSQL Unicode
Servername = 127.0.0.1
Port = 5432
Database = quaberia_odbc
INI
