#!/bin/bash
# Starts the SQL Server stand-in (TDS on 127.0.0.1:14330, data in PostgreSQL 15 cluster main, database "shop").
# Idempotent: starts only what is not running; returns once the stand-in accepts connections.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
root="$(cd "$here/../.." && pwd)"
port=14330
cd /
if ! pg_lsclusters -h | awk '$1==15 && $2=="main" {print $4}' | grep -q online; then
  pg_ctlcluster 15 main start
fi
for i in $(seq 1 60); do runuser -u postgres -- psql -qtAc "select 1" >/dev/null 2>&1 && break; sleep 0.5; done
pgq() { runuser -u postgres -- psql -qtAc "$1"; }
[ "$(pgq "select 1 from pg_roles where rolname='shop'")" = 1 ] || pgq "create role shop login password 'shop'"
[ "$(pgq "select 1 from pg_database where datname='shop'")" = 1 ] || pgq "create database shop owner shop"
listening() { (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; }
if ! listening; then
  dll="$here/bin/Release/net10.0/SqlServerStandIn.dll"
  if [ ! -f "$dll" ] || [ -n "$(find "$here" -name '*.cs' -newer "$dll")" ]; then
    dotnet build "$here/SqlServer.csproj" -c Release -nologo -v q >/tmp/sqlserver-standin-build.log 2>&1 || { cat /tmp/sqlserver-standin-build.log; exit 1; }
  fi
  setsid nohup dotnet "$dll" $port "$root/DBUtility/sql/schema.sql" >>/tmp/sqlserver-standin.log 2>&1 &
  pid=$!
  for i in $(seq 1 120); do listening && break; kill -0 $pid 2>/dev/null || break; sleep 0.5; done
  listening || { echo "SQL Server stand-in did not start; see /tmp/sqlserver-standin.log"; exit 1; }
fi
echo "SQL Server stand-in listening on 127.0.0.1:$port"
