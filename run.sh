#!/usr/bin/env bash
# ./run.sh test : install what is missing, build everything, run the tests (prints "N passed, N failed")
# ./run.sh      : start PostgreSQL and the SQL Server stand-in when not running, then the program
set -eo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all PATH="$PWD/stubs/WindowsPrograms:$PATH"
need=""
for p in mono-devel:mono xvfb:xvfb-run postgresql:pg_ctlcluster xdotool:xdotool imagemagick:import zbar-tools:zbarimg x11-apps:xcalc mupdf:mupdf xdg-utils:xdg-open; do
  command -v "${p#*:}" >/dev/null || need="$need ${p%%:*}"
done
if [ -n "$need" ]; then apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null; fi
if [ "$1" = test ]; then
  dotnet build Shop.slnx -nologo -v q
  bash stubs/SqlServer/start.sh
  out=$(timeout 1200 xvfb-run -a -s "-screen 0 1280x1024x24" mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe tests/bin/Debug/net48/Tests.dll -parallel none 2>&1) || true
  echo "$out" | tail -40
  total=$(echo "$out" | sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\).*/\1 \2 \3/p' | tail -1)
  read t e f <<< "${total:-0 1 0}"
  echo "$((t - f)) passed, $((f + e)) failed"
  [ "$((f + e))" = 0 ] && [ "$t" -gt 0 ]
else
  [ -f UI/bin/Debug/net48/UI.exe ] || dotnet build Shop.slnx -nologo -v q
  bash stubs/SqlServer/start.sh
  if [ -z "$DISPLAY" ]; then exec xvfb-run -a -s "-screen 0 1280x1024x24" mono UI/bin/Debug/net48/UI.exe; fi
  exec mono UI/bin/Debug/net48/UI.exe
fi
