#!/usr/bin/env bash
# Builds everything and runs all tests under Mono and Xvfb; extra arguments go to the xunit runner.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Ralberel.Zalsalor.slnx
runner=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
# HOME holds Mono's emulated registry, where the tests write the user settings; Mono expands
# %public% (the log folder) only from a variable spelled "public".
mkdir -p run/appdata run/public run/home
HOME=$PWD/run/home APPDATA=$PWD/run/appdata PUBLIC=$PWD/run/public public=$PWD/run/public MONO_IOMAP=all xvfb-run -a \
  mono $runner bin/*.Tests.dll -noshadow "$@"
