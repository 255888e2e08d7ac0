#!/usr/bin/env bash
# Runs WelneVel once, as a locker PC does: starts MariaDB (db/start.sh) and the web API stand-in
# (stubs/api) on 127.0.0.1, then WelneVel under a display (Xvfb when DISPLAY is unset) with
# LANG=es_AR.UTF-8. The API's data file is $API_DATA (default /tmp/lockers/api-data.json), made
# from stubs/api/datos_ejemplo.json with this PC's name the first time.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
bin=$root/005_WelneVel/bin/Debug/net48
data=${API_DATA:-/tmp/lockers/api-data.json}
[ -f "$bin/WelneVel.exe" ] || dotnet build "$root/005_WelneVel/WelneVel.csproj"
"$root/db/start.sh"
mkdir -p "$(dirname "$data")"
[ -f "$data" ] || sed "s/LOCKER-01/$(hostname)/g" "$root/stubs/api/datos_ejemplo.json" > "$data"
python3 "$root/stubs/api/api_stub.py" --data "$data" 2>"$(dirname "$data")/api.log" &
api=$!
trap 'kill $api' EXIT
sleep 1
# Under Mono another Mono process is named after the runtime (mono-sgen), so the single-instance
# check sees another copy only when the runtime runs under the program's name.
cp -u "$(readlink -f "$(command -v mono)")" "$bin/WelneVel"
cd "$bin"
[ -n "$DISPLAY" ] && display=() || display=(xvfb-run -a)
LANG=es_AR.UTF-8 "${display[@]}" ./WelneVel WelneVel.exe
echo "WelneVel ended ($?). What the API stand-in answered: $(dirname "$data")/api.log"
