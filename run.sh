#!/bin/bash
cd "$(dirname "$0")"
set -e
dotnet restore src
dotnet build src
gcc -shared -fPIC -o src/bin/SQLite.Interop.dll stubs/SQLite.Interop.c -lsqlite3
[ -f src/App_Data/Kodlarim.db ] || sqlite3 src/App_Data/Kodlarim.db < src/App_Data/Kodlarim.sql
trap 'kill $(jobs -p)' EXIT
fastcgi-mono-server4 /applications=/:$PWD/src/ /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD" -c nginx.conf &
wait
