#!/usr/bin/env bash
# Starts tphdef.aspx under fastcgi-mono-server4 behind nginx on 127.0.0.1:8080.
set -e
cd "$(dirname "$0")"
bash setup.sh
nohup fastcgi-mono-server4 --applications=/:"$PWD" --socket=tcp:127.0.0.1:9000 > fastcgi.log 2>&1 &
nginx -p "$PWD/" -c "$PWD/nginx.conf"
