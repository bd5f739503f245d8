#!/usr/bin/env bash
# Builds the whole solution and runs every test under Mono with the xunit console runner.
set -euo pipefail
cd "$(dirname "${BASH_SOURCE[0]}")"
dotnet build CentralAdminAgent.sln -nologo -v quiet
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
# Tests that run the cab jobs in-process need the Windows tools' stand-ins and the Windows DLLs' one.
export PATH=$PWD/stubs/bin:$PATH LD_LIBRARY_PATH=$(cd "${BuildRoot:-build/}bin" && pwd)
AGENT_REPO=$PWD MONO_IOMAP=all mono "$runner" "${BuildRoot:-build/}tests/AgentTests.dll" -noshadow "$@"
