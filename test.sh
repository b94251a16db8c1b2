#!/usr/bin/env bash
# Builds and runs the tests against a test database that starts empty on every run.
set -euo pipefail
cd "$(dirname "$0")"
export BANCO_TESTE=${BANCO_TESTE:-ldp_teste}
bash banco.sh "$BANCO_TESTE" >/dev/null
mariadb -h127.0.0.1 -P3307 -uroot -e "DROP DATABASE \`$BANCO_TESTE\`; DROP DATABASE pub"
export "$(bash banco.sh "$BANCO_TESTE")"
dotnet test tests/Backend.Tests "$@"
