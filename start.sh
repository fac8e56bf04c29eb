#!/usr/bin/env bash
# Starts the Send To program under Xvfb with the given switch, files and folders, against the NAV
# stand-in on 127.0.0.1:7047, which it starts and points the NavBaseAddress setting at.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
run=$here/run
mkdir -p "$run/appdata" "$run/public" "$run/home"
# HOME holds Mono's emulated registry; Mono expands %public% only from "public". The program
# runs in a Danish office: dates are typed and read as da-DK.
export HOME=$run/home APPDATA=$run/appdata PUBLIC=$run/public public=$run/public MONO_IOMAP=all LANG=da_DK.UTF-8
mono "$here/bin/NavServer.exe" 7047 "$run/nav" --register > "$run/nav.log" 2>&1 &
nav=$!
trap 'kill $nav' EXIT
until grep -q "Ctrl+C ends" "$run/nav.log"; do
  kill -0 $nav || { cat "$run/nav.log"; exit 1; }
  sleep 0.5
done
set +e
# program=winword.exe starts the Word add-in example instead (outlook.sh the Outlook one).
xvfb-run -a mono "$here/bin/${program:-Ralberel.Zalsalor.Repository.SendTo.exe}" "$@"
