#!/bin/bash
# Starts the site at http://127.0.0.1:$TELDAZO_PORT/Manager/Logon (default 8080) in the foreground:
# fastcgi-mono-server4 on 127.0.0.1:$TELDAZO_FASTCGI_PORT (default 9000) behind nginx.
# The database is $TELDAZO_DATA/teldazo.db (default: the web root's App_Data), made from Schema.sql when missing.
# Ctrl-C or TERM stops all it started.
set -e
cd "$(dirname "$0")"
web=$PWD/Teldazo.Web
port=${TELDAZO_PORT:-8080}
fastcgi_port=${TELDAZO_FASTCGI_PORT:-9000}
data=${TELDAZO_DATA:-$web/App_Data}
if [ ! -f $web/bin/Teldazo.Web.dll ] || [ -n "$(find Teldazo.Dal $web stubs -name '*.cs' -not -path '*/obj/*' -newer $web/bin/Teldazo.Web.dll)" ]; then
    dotnet build -v q $web/Teldazo.Web.csproj
fi
mkdir -p $data
[ -f $data/teldazo.db ] || sqlite3 $data/teldazo.db < Teldazo.Dal/Schema.sql
tmp=$(mktemp -d)
sed -e "s#@TMP@#$tmp#g; s#@PORT@#$port#g; s#@WEB@#$web#g; s#@FASTCGI_PORT@#$fastcgi_port#g" nginx.conf > $tmp/nginx.conf
trap 'exit' INT TERM
trap 'kill $(jobs -p) 2>/dev/null; rm -rf $tmp' EXIT
export TELDAZO_DATA=$data
fastcgi-mono-server4 /applications=/:$web/ /socket=tcp:127.0.0.1:$fastcgi_port &
nginx -p $tmp -c $tmp/nginx.conf -g 'daemon off;' &
echo "Teldazo Manager: http://127.0.0.1:$port/Manager/Logon"
wait
