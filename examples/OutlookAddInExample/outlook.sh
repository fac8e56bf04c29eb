#!/usr/bin/env bash
# Starts the Outlook add-in example through start.sh (Xvfb, the NAV stand-in on 127.0.0.1:7047, which
# it points the NavBaseAddress setting at), with the repository stand-in on its default address.
set -euo pipefail
here=$(cd "$(dirname "$0")/../.." && pwd)
mkdir -p "$here/run"
mono "$here/bin/RepositoryServer.exe" > "$here/run/repository.log" 2>&1 &
repository=$!
trap 'kill $repository' EXIT
program=outlook.exe bash "$here/start.sh" "$@"
