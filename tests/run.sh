#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono (see README).
set -eu
cd "$(dirname "$0")/.."
dotnet build tests/AutoMailer.Tests/AutoMailer.Tests.csproj -c Debug -nologo -v q -clp:ErrorsOnly
out=tests/AutoMailer.Tests/bin/Debug/net48
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.* "$out/"
export MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit DISPLAY="${DISPLAY:-:99}"
log=$(mktemp)
set +e
(cd "$out" && mono xunit.console.exe AutoMailer.Tests.dll -parallel none -noshadow) | tee "$log"
rc=${PIPESTATUS[0]}
set -e
line=$(grep -E 'Total: [0-9]+' "$log" | tail -n 1)
rm -f "$log"
total=$(echo "$line" | sed -nE 's/.*Total: ([0-9]+).*/\1/p'); total=${total:-0}
failed=$(echo "$line" | sed -nE 's/.*Failed: ([0-9]+).*/\1/p'); failed=${failed:-0}
errors=$(echo "$line" | sed -nE 's/.*Errors: ([0-9]+).*/\1/p'); errors=${errors:-0}
skipped=$(echo "$line" | sed -nE 's/.*Skipped: ([0-9]+).*/\1/p'); skipped=${skipped:-0}
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$errors" -eq 0 ] && [ "$total" -gt 0 ]
