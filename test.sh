#!/bin/bash
# Installs what is needed (as root), builds, and runs every test inside the stand-in LAN.
set -e
cd "$(dirname "$0")"
packages="mono-devel libmono-system-windows-forms4.0-cil libmono-system-management4.0-cil xvfb xauth fonts-wqy-microhei snmpd iputils-ping iproute2 util-linux"
if ! dpkg -s $packages > /dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq --no-install-recommends $packages > /dev/null
fi
dotnet build tests -nologo -v q
# The tests run as user nobody, who must read them and may write the INI file beside them.
runner=/tmp/csharp_snmp_tests
rm -rf "$runner"
cp -r tests/bin/Debug/net48 "$runner"
chmod -R a+rwX "$runner"
trap 'stubs/lan down' EXIT
stubs/lan up 24
stubs/lan run mono "$runner/xunit.console.exe" "$runner/tests.dll" -notrait lan=16
# The search as root, whose Mono pings through a raw socket: the ping of the broadcast address
# completes with no Reply. Mono drops what a completion handler throws, so its trace is read.
if ! LAN_USER_ID=0 MONO_ENV_OPTIONS=--trace=E:System.NullReferenceException timeout 120 stubs/lan run > "$runner/root.log" ||
  grep -A3 NullReferenceException "$runner/root.log"; then
  echo "FAILED: the search as root threw or did not end"; exit 1
fi
stubs/lan up 16
stubs/lan run mono "$runner/xunit.console.exe" "$runner/tests.dll" -trait lan=16
