#!/bin/bash
# Builds every project of EvleVo.slnx into bin/ and runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build EvleVo.slnx -nologo -v:q
# The install copies of the databases and the seed data (bin/Data), made from the shipped schema.
python3 020_EvleVoKMSClients/Data/make_databases.py 020_EvleVoKMSClients/Data bin/Data
cp 020_EvleVoKMSClients/Data/InitialData.xml bin/Data/
packages="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')"
MONO_IOMAP=all xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" bin/EvleVo.Tests.dll -noappdomain -parallel none
