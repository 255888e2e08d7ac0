#!/usr/bin/env bash
# Builds every part and runs all the tests: starts MariaDB (db/start.sh), builds the pty shim of
# the board stand-in, and runs dotnet test under Xvfb with LANG=es_AR.UTF-8 and the shim
# preloaded. The tests start the board and API stand-ins themselves. Extra arguments go to
# dotnet test (e.g. --filter JaltaVex).
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
"$root/db/start.sh"
"$root/stubs/board/start.sh" --shim-only
cd "$root"
dotnet build Lockers.sln
LANG=es_AR.UTF-8 LD_PRELOAD="$root/stubs/board/pty_shim.so" \
    xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test Lockers.sln --no-build "$@"
