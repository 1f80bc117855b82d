#!/bin/bash
# Builds the solution and runs all tests under Mono and Xvfb, with HOME (and so the settings
# folder) in a temporary folder. Prints "N passed, N failed" at the end.
set -e
cd "$(dirname "$0")"
dotnet build PelneLin.sln -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
home=$(mktemp -d)
set +e
HOME="$home" xvfb-run -a mono "$runner" tests/PelneLin.Tests/bin/Debug/net48/PelneLin.Tests.dll -noshadow "$@" | tee "$home/run.log"
status=${PIPESTATUS[0]}
set -e
summary=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" "$home/run.log" | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
rm -rf "$home"
if [ -z "$summary" ]; then echo "0 passed, 1 failed"; exit 1; fi
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
exit $status
