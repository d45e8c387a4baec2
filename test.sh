#!/usr/bin/env bash
# Builds the solution, then runs every test inside a network namespace that holds only loopback
# (the code falls back to 127.0.0.1 where it picks the machine's own address) and under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ClassroomSuite.slnx
export MONO_IOMAP=all
# Mono's emulated registry for the tests and the services they start, apart from the machine's.
export MONO_REGISTRY_PATH="$(mktemp -d)/registry"
set +o pipefail
unshare -n sh -c 'ip link set lo up && xvfb-run -a dotnet test --no-build ClassroomSuite.slnx' 2>&1 | tee /tmp/test-output.txt
status=${PIPESTATUS[0]}
# One plain closing line: "N passed, N failed".
grep -E "^(Passed|Failed)!" /tmp/test-output.txt | sed -E 's/.*Failed: *([0-9]+), Passed: *([0-9]+).*/\2 \1/' \
  | awk '{p+=$1; f+=$2} END {print p " passed, " f " failed"}'
exit "$status"
