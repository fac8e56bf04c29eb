#!/usr/bin/env bash
# Builds everything and runs all tests under Mono and Xvfb, each test assembly in a runner of its
# own; the results go to run/results-<assembly>.xml.
set -uo pipefail
cd "$(dirname "$0")"
dotnet build Ralberel.Zalsalor.slnx || exit 1
runner=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
# HOME holds Mono's emulated registry, where the tests write the user settings; Mono expands
# %public% (the log folder) only from a variable spelled "public".
mkdir -p run/appdata run/public run/home
rm -f run/results-*.xml
rc=0
run_tests() {
  HOME=$PWD/run/home APPDATA=$PWD/run/appdata PUBLIC=$PWD/run/public public=$PWD/run/public MONO_IOMAP=all xvfb-run -a \
    mono $runner "$1" -noshadow -xml "run/results-$(basename "$1" .dll).xml"
}
for tests in bin/*.Tests.dll; do
  # Mono's WCF under Xvfb now and then loses a request until it times out: an assembly that fails
  # is run once more, and its second run counts.
  run_tests "$tests" || { echo "$tests failed; running it once more"; run_tests "$tests"; } || rc=1
done
exit $rc
