#!/usr/bin/env bash
# Starts the local MariaDB that stands in for SQL Server (installing it when missing), then creates
# the database named by the argument (default ldp) from src/Tabelas.sql and the ERP stand-in
# stubs/ems2espe.sql. It can be run again and again. Prints the DBA_CONEXAO to use.
set -euo pipefail
cd "$(dirname "$0")"
BANCO=${1:-ldp}
PORTA=3307
DADOS=$PWD/.banco
SQL_MODE=STRICT_TRANS_TABLES,ERROR_FOR_DIVISION_BY_ZERO,NO_AUTO_CREATE_USER,NO_ENGINE_SUBSTITUTION,MSSQL,NO_BACKSLASH_ESCAPES

if ! command -v mariadbd >/dev/null 2>&1; then
  apt-get update >&2
  DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server >&2
fi

cliente() { mariadb -h127.0.0.1 -P$PORTA -uroot "$@"; }

if ! mariadb-admin -h127.0.0.1 -P$PORTA -uroot ping >/dev/null 2>&1; then
  if [ ! -d "$DADOS/mysql" ]; then
    mariadb-install-db --datadir="$DADOS" --user=root --auth-root-authentication-method=normal >&2
  fi
  mariadbd --datadir="$DADOS" --user=root --port=$PORTA --bind-address=127.0.0.1 \
    --socket="$DADOS/mariadb.sock" --pid-file="$DADOS/mariadb.pid" --sql-mode=$SQL_MODE \
    --log-error="$DADOS/erro.log" >/dev/null 2>&1 &
  for i in $(seq 60); do
    mariadb-admin -h127.0.0.1 -P$PORTA -uroot ping >/dev/null 2>&1 && break
    sleep 1
  done
fi

cliente -e "CREATE DATABASE IF NOT EXISTS \`$BANCO\`"
cliente "$BANCO" < src/Tabelas.sql
cliente < stubs/ems2espe.sql
echo "DBA_CONEXAO=Server=127.0.0.1;Port=$PORTA;User ID=root;NoBackslashEscapes=true"
