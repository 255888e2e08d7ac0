#!/usr/bin/env bash
# Builds the pty shim that Mono needs to open the stand-in's terminal as a serial port, then
# starts the locker-board stand-in on the given port (default /tmp/lockers/ttyLocker, the
# NroPuerto of JaltaVex's config) in the foreground; Ctrl-C ends it. --shim-only: build only.
set -e
here=$(cd "$(dirname "$0")" && pwd)
[ "$here/pty_shim.so" -nt "$here/pty_shim.c" ] || gcc -shared -fPIC -O2 -o "$here/pty_shim.so" "$here/pty_shim.c" -ldl
[ "$1" = --shim-only ] && exit 0
echo "board stand-in: run JaltaVex with LD_PRELOAD=$here/pty_shim.so"
exec python3 -u "$here/locker_board.py" "${1:-/tmp/lockers/ttyLocker}"
