#!/bin/bash
# Builds every project of the solution into bin/ (the program folder), runs the initialiser there
# (it writes the task library and connection-type catalogues), then runs every test project that the
# solution lists (xunit, net48, under Mono), one after another (a failing project once more), and
# lists the failed tests before its closing line. Run it under a display:
#   xvfb-run -a bash test.sh
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# Mono's file dialogs start in the last folder kept in ~/.mono/mwf_config; one left by a hand run in a
# folder deleted since makes them ignore Save, and the dialog tests would wait for ever: start without it.
rm -f ~/.mono/mwf_config
dotnet build Quaberia.slnx -nologo -v:q -clp:ErrorsOnly || exit 1
(cd bin && mono Quaberia.Initialiser.exe) || exit 1
status=0 passed=0 failed=0 failures=""
for t in $(grep -o 'tests/[^"]*\.csproj' Quaberia.slnx); do
  out=$(dotnet test "$t" -nologo --no-build -v:q --logger "console;verbosity=normal" 2>&1)
  if [ $? -ne 0 ]; then
    # A project that fails is run once more, so that a fault shows in both runs; the first run's
    # failures are listed at the end either way.
    first=$(echo "$out" | grep -A2 -E '^\s+Failed [^:]+ \[')
    [ -n "$first" ] && failures+=$'\n'"(first run of $t)"$'\n'"$first"
    echo "$out" | grep -vE '^\s+at |^\s*$'
    echo "running $t once more"
    out=$(dotnet test "$t" -nologo --no-build -v:q --logger "console;verbosity=normal" 2>&1) || status=1
  fi
  echo "$out" | grep -vE '^\s+at |^\s*$'
  p=$(echo "$out" | sed -nE 's/^ +Passed: *([0-9]+)$/\1/p' | tail -1)
  f=$(echo "$out" | sed -nE 's/^ +Failed: *([0-9]+)$/\1/p' | tail -1)
  passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0}))
  again=$(echo "$out" | grep -A2 -E '^\s+Failed [^:]+ \[')
  [ -n "$again" ] && failures+=$'\n'"$again"
  grep -q '^Total tests:' <<< "$out" || { echo "no test results from $t"; status=1; }
done
[ -n "$failures" ] && echo "Failed tests:$failures"
echo "$passed passed, $failed failed"
exit $status
