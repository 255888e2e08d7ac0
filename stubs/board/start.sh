#!/usr/bin/env bash
# Starts the locker-board stand-in on the port that JaltaVex's config names (NroPuerto) and
# builds the pty shim that Mono needs to open it; prints the LD_PRELOAD to use.
# Usage: stubs/board/start.sh [port]   (the board runs in the foreground; Ctrl-C ends it)
set -e
here=$(cd "$(dirname "$0")" && pwd)
port=${1:-/tmp/lockers/ttyLocker}
[ "$here/pty_shim.so" -nt "$here/pty_shim.c" ] || gcc -shared -fPIC -O2 -o "$here/pty_shim.so" "$here/pty_shim.c" -ldl
echo "start JaltaVex with LD_PRELOAD=$here/pty_shim.so"
exec python3 -u "$here/locker_board.py" "$port"
