#!/usr/bin/env bash
# Builds both parts, the example and the tests, starts a throwaway MariaDB on 127.0.0.1:3306
# with the test databases, and runs all tests under a virtual X display.
# Last line: "N passed, F failed".
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all

dotnet build 002_obdeza/example/example.csproj -nologo -v q || exit 1
dotnet build tests/Tests.csproj -nologo -v q || exit 1

# MariaDB: a running server reached as root over its socket is used, else a throwaway one is started.
SQL="mariadb -u root"
if ! $SQL -e 'select 1' >/dev/null 2>&1; then
  D=$(mktemp -d /tmp/cu-mariadb.XXXXXX)
  chown mysql: "$D"
  mariadb-install-db --user=mysql --datadir="$D" >/dev/null || exit 1
  mariadbd --user=mysql --datadir="$D" --socket="$D/sock" --port=3306 --bind-address=127.0.0.1 >"$D.log" 2>&1 &
  MARIADB_PID=$!
  trap 'kill $MARIADB_PID 2>/dev/null; wait $MARIADB_PID 2>/dev/null; rm -rf "$D" "$D.log"' EXIT
  SQL="mariadb -S $D/sock -u root"
  for i in $(seq 60); do $SQL -e 'select 1' >/dev/null 2>&1 && break; sleep 1; done
fi
for db in cu_test_config cu_test_league; do
  $SQL -e "DROP DATABASE IF EXISTS $db; CREATE DATABASE $db;" || exit 1
  $SQL $db < 002_obdeza/schema.sql || exit 1
done
$SQL -e "CREATE USER IF NOT EXISTS 'cu_test'@'%' IDENTIFIED BY 'cu_test';
  CREATE USER IF NOT EXISTS 'cu_test'@'localhost' IDENTIFIED BY 'cu_test';
  GRANT ALL ON cu_test_config.* TO 'cu_test'@'%', 'cu_test'@'localhost';
  GRANT ALL ON cu_test_league.* TO 'cu_test'@'%', 'cu_test'@'localhost';" || exit 1

xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe \
  tests/bin/Debug/net48/Tests.dll -noshadow 2>&1 | tee /tmp/cu-tests.log
summary=$(grep -E 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+' /tmp/cu-tests.log | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
if [ -z "$summary" ]; then echo "0 passed, 1 failed"; exit 1; fi
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$failed" -eq 0 ] && [ "$errors" -eq 0 ] && [ "$total" -gt 0 ]
