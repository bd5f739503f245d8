#!/usr/bin/env bash
# Starts one program of the agent under Mono, laid out as an installed agent would be on Windows:
# seeds Mono's file registry (MONO_REGISTRY_PATH) with HKLM\SOFTWARE\Pelvitia\CentralAdminAgent,
# copies the build output (with the shipped data files) into the install folder, makes the common
# application-data folder, puts the Windows-tool stand-ins of stubs/ on PATH, then runs the program.
#   ./run.sh Program.exe [arguments]          a console or WinForms program (WinForms: under xvfb-run)
#   ./run.sh --service FMAService.exe          the service, under mono-service (stops with --stop)
# AGENT_HOME (default build/agent) holds install/, comapp/ and registry/; settings the programs wrote
# into comapp/ stay from run to run.
set -euo pipefail
root=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
home=${AGENT_HOME:-$root/build/agent}
mkdir -p "$home"
home=$(cd "$home" && pwd)
inst=$home/install/
comapp=$home/comapp/
key=$home/registry/LocalMachine/software/pelvitia/centraladminagent
mkdir -p "$inst" "${comapp}logs" "$key" "$HOME/Desktop"
cp -a --remove-destination "${BuildRoot:-$root/build/}bin/." "$root/data/install/." "$inst"   # a running program keeps its files
cp -an "$root/data/comapp/." "$comapp"
if [ ! -f "$key/values.xml" ] || ! grep -q "$inst" "$key/values.xml"; then
  cat > "$key/values.xml" <<XML
<values>
<value name="InstallLocation" type="string">$inst</value>
<value name="ComAppLocation" type="string">$comapp</value>
</values>
XML
fi
export MONO_REGISTRY_PATH=$home/registry MONO_IOMAP=all SystemDrive=/ windir=${inst}windows
export PATH=$root/stubs/bin:$PATH
# Windows programs run under a user culture; Mono reads it from LANG (C/POSIX: invariant culture).
case ${LANG:-C} in C|C.*|POSIX) export LANG=en_US.UTF-8 ;; esac
[ "$#" -gt 0 ] || { echo "usage: $0 [--service|--stop] Program.exe [arguments]" >&2; exit 2; }
cd "$inst"
case "$1" in
  --service) shift; ln -sfn logs "${comapp}Logs"   # the service's tasks write to Logs\ (Windows ignores case)
    exec mono-service -l:"$home/$1.lock" -d:"$inst" -m:CentralAdminAgent "$inst$1" "${@:2}" ;;
  --stop) shift; pid=$(cat "$home/$1.lock"); kill "$pid"
    while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done ;;   # OnStop runs, then the process ends
  *) prog=$1; shift; exec mono --debug "$inst$prog" "$@" ;;
esac
