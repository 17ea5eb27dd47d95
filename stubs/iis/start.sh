#!/bin/sh
# IIS stand-in: serves the 002 web root (002_CysafenKnightInnerService/, with its bin/) through
# nginx + fastcgi-mono-server4 on 127.0.0.1, in the foreground; Ctrl-C or SIGTERM stops both.
# Usage: stubs/iis/start.sh [port]   (port 52188 by default; KNIGHT_WEBROOT and KNIGHT_IIS_STATE
# may point at another web root and state folder)
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
PORT=${1:-52188}
WEBROOT=$(cd "${KNIGHT_WEBROOT:-$HERE/../../002_CysafenKnightInnerService}" && pwd)
STATE=${KNIGHT_IIS_STATE:-${TMPDIR:-/tmp}/knight-iis-$(id -u)-$PORT}
export MONO_IOMAP=all
NGINX=$(command -v nginx || echo /usr/sbin/nginx)

mkdir -p "$STATE"
STATE=$(cd "$STATE" && pwd)
rm -f "$STATE/fastcgi-mono.sock"

USERLINE=""
if [ "$(id -u)" = 0 ]; then USERLINE="user root;"; fi
sed -e "s|@USER@|$USERLINE|" -e "s|@STATE@|$STATE|g" -e "s|@PORT@|$PORT|g" -e "s|@WEBROOT@|$WEBROOT|g" \
    "$HERE/nginx.conf" > "$STATE/nginx.conf"
sed -e "s|@WEBROOT@|$WEBROOT|g" "$HERE/knight.webapp" > "$STATE/knight.webapp"

FCGI_PID=""
NGINX_PID=""
stop() {
    trap - INT TERM EXIT
    [ -n "$NGINX_PID" ] && kill "$NGINX_PID" 2>/dev/null
    [ -n "$FCGI_PID" ] && kill "$FCGI_PID" 2>/dev/null
    wait 2>/dev/null
    rm -f "$STATE/fastcgi-mono.sock"
}
trap 'stop; exit 0' INT TERM
trap stop EXIT

cd "$WEBROOT"
fastcgi-mono-server4 --appconfigfile="$STATE/knight.webapp" --socket=unix --filename="$STATE/fastcgi-mono.sock" \
    --logfile="$STATE/fastcgi-mono.log" --loglevels=Standard </dev/null &
FCGI_PID=$!
i=0
while [ ! -S "$STATE/fastcgi-mono.sock" ]; do
    i=$((i + 1))
    if [ $i -gt 300 ] || ! kill -0 "$FCGI_PID" 2>/dev/null; then
        echo "fastcgi-mono-server4 did not start (see $STATE/fastcgi-mono.log)" >&2
        exit 1
    fi
    sleep 0.1
done
chmod 666 "$STATE/fastcgi-mono.sock"

"$NGINX" -p "$STATE" -e "$STATE/nginx-error.log" -c "$STATE/nginx.conf" -g "daemon off;" &
NGINX_PID=$!
echo "Knight inner services: http://127.0.0.1:$PORT/ (web root $WEBROOT, logs in $STATE)"
wait "$NGINX_PID"
