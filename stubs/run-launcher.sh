#!/usr/bin/env bash
# Starts the update server's stand-in (stubs/update on 127.0.0.1:8005, where the launcher's
# App.config points) and the launcher; stops the stand-in when the launcher closes.
cd "$(dirname "$0")/.."
python3 -m http.server 8005 --bind 127.0.0.1 --directory stubs/update &
server=$!
trap 'kill $server' EXIT
sleep 1
display=""
[ -n "$DISPLAY" ] || display="xvfb-run -a"
$display mono Africa_CosMosSEED/bin/Debug/net48/Africa_CosMosSEED.exe
