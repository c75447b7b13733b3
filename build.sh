#!/bin/bash
# Builds the add-in, its stand-ins, the start and the tests into out/.
#   bash build.sh                       build only
#   xvfb-run -a bash build.sh test      build, then run the tests (they need a display)
#   bash build.sh start [file]          build, then run the start on a presentation
#                                       (examples/Sample.ppt when no file is given)
set -e
cd "$(dirname "$0")"
dotnet build MelraRex.slnx -c Release -nologo -clp:ErrorsOnly

# The add-in's paths use '\' separators: MONO_IOMAP maps them for managed file calls and the
# iomap stand-in (LD_PRELOAD) for System.Drawing's native ones. out/browser holds the browser
# stand-in that the add-in starts as iexplore.exe.
export MONO_IOMAP=all LD_PRELOAD="$PWD/out/libiomap.so" PATH="$PWD/out/browser:$PATH"
case "$1" in
  test)
    packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
    status=0
    timeout 1800 mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" out/MelraRex.Tests.dll -noshadow -parallel none >out/test.log 2>&1 || status=$?
    cat out/test.log
    sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' out/test.log |
      { read -r total errors failed skipped && echo "tests: $((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"; }
    exit $status ;;
  start)
    mono out/Start.exe "${2:-examples/Sample.ppt}" ;;
esac
