#!/bin/bash
# Builds every project of DragonGUI.slnx and runs every test assembly with the xunit console
# runner under mono, inside a virtual X server; prints "N passed, N failed" and fails on any failure.
set -e
cd "$(dirname "$0")/.."
dotnet build DragonGUI.slnx -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
results="$(mktemp -d)"
status=0
for dll in tests/*.Tests/bin/Debug/net48/*.Tests.dll; do
    timeout 1200 xvfb-run -a mono "$runner" "$dll" -noshadow -xml "$results/$(basename "$dll").xml" || status=1
done
python3 - "$results" <<'PY'
import glob, sys, xml.etree.ElementTree as ET
passed = failed = 0
for f in glob.glob(sys.argv[1] + '/*.xml'):
    for a in ET.parse(f).getroot().iter('assembly'):
        passed += int(a.get('passed')); failed += int(a.get('failed')) + int(a.get('errors', 0))
print('%d passed, %d failed' % (passed, failed))
sys.exit(1 if failed or not passed else 0)
PY
[ $status -eq 0 ]
