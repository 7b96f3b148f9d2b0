#!/usr/bin/env bash
# Builds the three parts, the stand-ins and the host example, then runs the tests under Mono and Xvfb.
# Installs what a fresh machine lacks (Mono, WinForms, Xvfb, libgdiplus, gcc).
set -e
cd "$(dirname "$0")"
PKGS="mono-devel libmono-system-windows-forms4.0-cil libmono-system-management4.0-cil xvfb xauth libgdiplus gcc"
if ! dpkg -s $PKGS >/dev/null 2>&1; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $PKGS
fi
export MONO_IOMAP=all
bash stubs/kernel32/build.sh
dotnet build tests/Tests.csproj
RUNNER="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
set +e
xvfb-run -a mono "$RUNNER" tests/bin/Debug/net48/Tests.dll -noshadow "$@" | tee /tmp/xunit-summary.$$
rc=${PIPESTATUS[0]}
set -e
awk -F'[:,]' '/Tests +Total:/ { t=$2; e=$4; f=$6; s=$8 } END { printf "%d passed, %d failed, %d skipped\n", t-e-f-s, e+f, s }' /tmp/xunit-summary.$$
rm -f /tmp/xunit-summary.$$
exit $rc
