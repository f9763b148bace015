#!/usr/bin/env bash
# Starts the site: fastcgi-mono-server4 hosts the site root on 127.0.0.1:9000 and nginx serves it
# on http://127.0.0.1:8080/. Runs until stopped (Ctrl-C or a signal), then stops both.
set -u
cd "$(dirname "$0")"
mkdir -p run

fastcgi-mono-server4 /applications=/:. /socket=tcp:127.0.0.1:9000 &
fastcgi=$!
nginx -p "$PWD/" -c nginx.conf -e run/error.log &
web=$!

trap 'kill $fastcgi $web 2>/dev/null' EXIT
trap 'exit 0' INT TERM
wait
