#!/bin/bash
# Builds every project of EvleVo.slnx into bin/ and runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build EvleVo.slnx -nologo -v:q
# The install copies of the databases and the seed data (bin/Data), made from the shipped schema.
python3 projects/EvleVo.KMS.Clients/Data/make_databases.py projects/EvleVo.KMS.Clients/Data bin/Data
cp projects/EvleVo.KMS.Clients/Data/InitialData.xml bin/Data/
# The console runner runs from a copy in bin/: without an AppDomain of its own the tests' Application.StartupPath
# is the runner's folder, and the import/export formats (EvleVo.KMS.Clients.ImportOrExport) read their templates
# from Data\ there (bin/Data, as the client's).
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net472"
cp "$runner"/xunit.console.exe "$runner"/xunit.console.exe.config "$runner"/xunit.runner.utility.net452.dll "$runner"/xunit.runner.reporters.net452.dll bin/
MONO_IOMAP=all xvfb-run -a mono bin/xunit.console.exe bin/EvleVo.Tests.dll -noappdomain -parallel none
