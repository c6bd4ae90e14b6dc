#!/bin/bash
# Builds every project of the solution into bin/ (the program folder), runs the initialiser there
# (it writes the task library and connection-type catalogues), then runs every test project
# (xunit, net48, under Mono). Run it under a display: xvfb-run -a bash test.sh
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Quaberia.slnx -nologo -v:q -clp:ErrorsOnly || exit 1
if [ -f bin/Quaberia.Initialiser.exe ]; then
  (cd bin && mono Quaberia.Initialiser.exe) || exit 1
fi
status=0
for t in $(grep -o 'tests/[^"]*\.csproj' Quaberia.slnx); do
  dotnet test "$t" -nologo --no-build -v:q || status=1
done
exit $status
