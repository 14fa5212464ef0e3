#!/bin/bash
# Builds every project of EvleVo.slnx into bin/ and runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build EvleVo.slnx -nologo -v:q
packages="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')"
MONO_IOMAP=all mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" bin/EvleVo.Tests.dll -noappdomain
