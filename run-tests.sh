#!/usr/bin/env bash
# Builds everything and runs all tests under Mono and Xvfb; prints "tests: N passed, N failed".
set -u
cd "$(dirname "$0")"
export MONO_ENV_OPTIONS=--debug
rm -rf TestResults
timeout 3000 xvfb-run -a dotnet test TorraNor.sln --logger "trx;LogFileName=results.trx" --results-directory TestResults
trx=TestResults/results.trx
if [ ! -f "$trx" ]; then echo "tests: 0 passed, 1 failed (no result file: the build or the runner failed)"; exit 1; fi
counters=$(grep -o '<Counters [^>]*>' "$trx")
passed=$(echo "$counters" | sed -n 's/.* passed="\([0-9]*\)".*/\1/p')
failed=$(echo "$counters" | sed -n 's/.* failed="\([0-9]*\)".*/\1/p')
echo "tests: ${passed:-0} passed, ${failed:-0} failed"
[ "${failed:-1}" = "0" ] && [ "${passed:-0}" != "0" ]
