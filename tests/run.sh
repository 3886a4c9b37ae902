#!/usr/bin/env bash
# Builds the program and its tests, then runs every test under Mono (in Xvfb where there is no
# display) and ends with the line "N passed, N failed".
set -eu
cd "$(dirname "$0")/.."
dotnet build tests/Jade_C.Tests.csproj -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="${packages%/}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
xml=$(mktemp)
run=(mono "$runner" tests/bin/Debug/net48/Jade_C.Tests.dll -noshadow -parallel none -xml "$xml")
if [[ -z ${DISPLAY:-} ]]; then run=(xvfb-run -a "${run[@]}"); fi
status=0
MONO_IOMAP=all "${run[@]}" || status=$?
total=$(grep -o 'total="[0-9]*"' "$xml" | head -1 | grep -o '[0-9]*' || echo 0)
failed=$(grep -o 'failed="[0-9]*"' "$xml" | head -1 | grep -o '[0-9]*' || echo 0)
errors=$(grep -o 'errors="[0-9]*"' "$xml" | head -1 | grep -o '[0-9]*' || echo 0)
echo "$((total - failed)) passed, $((failed + errors)) failed"
rm -f "$xml"
exit $status
