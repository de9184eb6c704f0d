#!/bin/bash
# Builds, lays out the database and serves the services on http://127.0.0.1:8080/ until stopped.
set -e
cd "$(dirname "$0")"
dotnet build src
rm -f src/App_Data/Northwind.db
sqlite3 src/App_Data/Northwind.db < src/App_Data/Northwind.sql
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
FASTCGI=$!
nginx -p "$PWD/" -c nginx.conf &
NGINX=$!
trap 'kill $FASTCGI $NGINX' EXIT
trap 'exit 0' INT TERM
wait
