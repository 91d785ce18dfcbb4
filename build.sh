#!/usr/bin/env bash
# Builds every part of the tree (dotnet SDK, net48) and, with "test", runs every test project
# under Mono with xunit.runner.console, ending with a plain "N passed, N failed" line.
#   ./build.sh          build
#   ./build.sh test     build and run all tests
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build CADdyAddIns.slnx -c Release -nologo -v q -clp:ErrorsOnly

[ "${1:-}" = test ] || exit 0

packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
# The test's own browser stand-in (records what it was asked to open) and a display for forms.
export PATH="$PWD/stubs/browser:$PATH"
xvfb=""
[ -n "${DISPLAY:-}" ] || xvfb="xvfb-run -a"

passed=0; failed=0; skipped=0; status=0
for dll in tests/*/bin/Release/net48/*.Tests.dll; do
    log=$(mktemp)
    $xvfb mono "$runner" "$dll" -noappdomain -parallel none 2>&1 | tee "$log" || status=1
    line=$(grep -E "Total: [0-9]+" "$log" | tail -1 || true)
    if [ -z "$line" ]; then status=1; failed=$((failed + 1)); continue; fi
    t=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<< "$line")
    e=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<< "$line")
    f=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<< "$line")
    s=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<< "$line")
    passed=$((passed + t - f - e - s)); failed=$((failed + f + e)); skipped=$((skipped + s))
    rm -f "$log"
done
echo "$passed passed, $failed failed, $skipped skipped"
[ "$failed" -eq 0 ] && [ "$status" -eq 0 ]
