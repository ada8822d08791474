#!/bin/bash
# Builds everything and runs the tests under Mono, with MariaDB started on this machine.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! mariadb-admin ping >/dev/null 2>&1; then
  (service mariadb start || service mysql start) >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
  for i in $(seq 1 30); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
fi
# this machine as the ESX host and the SFTP server
bash build/host.sh
# the virtual appliance stand-in: sshd on 127.0.0.3:22 with the appliance's /etc laid over (overlayfs, own mount namespace)
bash build/appliance.sh
bash build/vmdisks.sh
# the mail server on this machine: Python's smtpd debugging server prints each mail it takes into /tmp/ixlevan-smtp.log
(exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null || (setsid python3 -u -m smtpd -n -c DebuggingServer 127.0.0.1:2525 >> /tmp/ixlevan-smtp.log 2>&1 < /dev/null &)
# a fresh main database, from the scripts the database installer runs
DB=src/Zalvitec/ixleVan/Database/Installer
mariadb -e "DROP DATABASE IF EXISTS ixleVanPro"
for f in CreateDatabase CreateTables LoadTypeTables; do mariadb < $DB/Resources/$f.sql; done
sed 's/<USERPWDGOESHERE>/ixleVanPro/' $DB/Resources/CreateMixedModeuser.sql | mariadb
for f in $DB/ixleVanProDBUpgradeScripts/*.sql; do mariadb ixleVanPro < $f; done
dotnet build ixleVan.slnx -v q
set +e
dotnet test tests/ixleVan.Tests/ixleVan.Tests.csproj --no-build -v q | tee /tmp/ixlevan-test.log
rc=${PIPESTATUS[0]}
set -e
# the plain closing line: N passed, N failed
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\),.*/\2 passed, \1 failed/p' /tmp/ixlevan-test.log | tail -1
exit $rc
