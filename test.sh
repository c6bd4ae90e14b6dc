#!/bin/bash
# Builds every project of the solution into bin/ and runs every test project (xunit, net48, under Mono).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Quaberia.slnx -nologo -v:q
status=0
for t in tests/*/*.csproj; do
  dotnet test "$t" -nologo --no-build -v:q || status=1
done
exit $status
