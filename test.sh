#!/usr/bin/env bash
# Builds everything and runs all tests under Mono and Xvfb; extra arguments go to the xunit runner.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Ralberel.Zalsalor.slnx
mkdir -p run/appdata run/public
APPDATA=$PWD/run/appdata PUBLIC=$PWD/run/public MONO_IOMAP=all xvfb-run -a \
  mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe bin/*.Tests.dll "$@"
