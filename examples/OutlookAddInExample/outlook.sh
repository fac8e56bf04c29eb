#!/usr/bin/env bash
# Starts the Outlook add-in example under Xvfb against the NAV stand-in on 127.0.0.1:7047 (which it
# points the NavBaseAddress setting at) and the repository stand-in on its default address.
set -euo pipefail
here=$(cd "$(dirname "$0")/../.." && pwd)
run=$here/run
mkdir -p "$run/appdata" "$run/public" "$run/home"
export HOME=$run/home APPDATA=$run/appdata PUBLIC=$run/public public=$run/public MONO_IOMAP=all
mono "$here/bin/NavServer.exe" 7047 "$run/nav" --register > "$run/nav.log" 2>&1 &
nav=$!
mono "$here/bin/RepositoryServer.exe" > "$run/repository.log" 2>&1 &
repository=$!
trap 'kill $nav $repository' EXIT
until grep -q "Ctrl+C ends" "$run/nav.log"; do
  kill -0 $nav || { cat "$run/nav.log"; exit 1; }
  sleep 0.5
done
set +e
xvfb-run -a mono "$here/bin/outlook.exe" "$@"
