#!/bin/sh
# Stand-in field node: starts FoxhuntNode (its arguments are passed on) and, when --ftp-port is given, serves the
# node's recordings folder on that port with Debian's python3-pyftpdlib, logging in as Foxhunt.Core's FtpClient does.
#   stubs/FoxhuntNode/run-node.sh --port 9212 --ftp-port 9312 --lat 38.80 --lon -77.05 --target-lat 38.75 --target-lon -77.00
# Ctrl+C (or ending the mono process) stops the node; the FTP server is stopped with it. FTP_ADDRESS sets the FTP
# server's address (default 127.0.0.1).
here=$(cd "$(dirname "$0")" && pwd)
port= ftp= dir= prev=
for a in "$@"; do
  case "$prev" in --port) port=$a ;; --ftp-port) ftp=$a ;; --dir) dir=$a ;; esac
  prev=$a
done
dir=${dir:-node-$port}
mkdir -p "$dir/recordings"
if [ -n "$ftp" ]; then
  /usr/bin/python3 -m pyftpdlib -i "${FTP_ADDRESS:-127.0.0.1}" -p "$ftp" -u FoxhuntRTUser -P YOUR_FTP_PASSWORD \
    -d "$dir/recordings" >"$dir/ftp.log" 2>&1 &
  ftppid=$!
  trap 'kill $ftppid 2>/dev/null' EXIT
  trap 'exit 130' INT
  trap 'exit 143' TERM
fi
mono "$here/bin/Debug/net48/FoxhuntNode.exe" "$@"
