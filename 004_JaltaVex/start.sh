#!/usr/bin/env bash
# Starts the locker-board stand-in (stubs/board) on the port that JaltaVex's config names
# (NroPuerto), then JaltaVex under a display (Xvfb when DISPLAY is unset) with the pty shim
# preloaded and LANG=es_AR.UTF-8. The board prints here what it receives; it ends with JaltaVex.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
bin=$root/004_JaltaVex/bin/Debug/net48
[ -f "$bin/JaltaVex.exe" ] || dotnet build "$root/004_JaltaVex/JaltaVex.csproj"
port=$(sed -n 's/.*key="NroPuerto" value="\([^"]*\)".*/\1/p' "$bin/JaltaVex.exe.config")
"$root/stubs/board/start.sh" "$port" &
board=$!
trap 'kill $board' EXIT
for _ in $(seq 50); do [ -e "$port" ] && break; sleep 0.1; done
# Under Mono another Mono process is named after the runtime (mono-sgen), so the single-instance
# check sees another copy only when the runtime runs under the program's name.
cp -u "$(readlink -f "$(command -v mono)")" "$bin/JaltaVex"
cd "$bin"
[ -n "$DISPLAY" ] && display=() || display=(xvfb-run -a)
LANG=es_AR.UTF-8 LD_PRELOAD=$root/stubs/board/pty_shim.so "${display[@]}" ./JaltaVex JaltaVex.exe
