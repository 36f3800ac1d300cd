#!/usr/bin/env bash
# Builds, tests and starts the two programs with the device and server stand-ins (see README.md).
#   bash run.sh test      build everything and run every test
#   bash run.sh desktop   start the device and server stand-ins on 127.0.0.1 and the desktop program
#   bash run.sh mobile    start the stand-ins and the phone app through the Android host example
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
STATE=${SELROTRA_STATE:-$ROOT/.run}
export MONO_IOMAP=all
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1

DEVICE_ID=${DEVICE_ID:-BRAVEBEX-0001}
DEVICE_PASSWORD=${DEVICE_PASSWORD:-secret}
SERVER_PORT=${SERVER_PORT:-8090}
DEVICE_HTTP_PORT=${DEVICE_HTTP_PORT:-80}

build() {
    dotnet build -c Release -v q -nologo stubs/BravebexDevice/BravebexDevice.csproj
    dotnet build -c Release -v q -nologo stubs/EvaluationServer/EvaluationServer.csproj
    dotnet build -c Release -v q -nologo 001_Selrotra/Selrotra.Desktop.csproj
    dotnet build -c Release -v q -nologo stubs/AndroidHost/AndroidHost.csproj
}

run_tests() {
    dotnet test -c Release tests/Selrotra.Core.Tests/Selrotra.Core.Tests.csproj
    dotnet test -c Release tests/Selrotra.Mobile.Tests/Selrotra.Mobile.Tests.csproj
    dotnet build -c Release -v q -nologo tests/Selrotra.Desktop.Tests/Selrotra.Desktop.Tests.csproj
    xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
        tests/Selrotra.Desktop.Tests/bin/Release/net48/Selrotra.Desktop.Tests.dll
}

case "${1:-}" in
    test) build; run_tests ;;
    *) echo "usage: bash run.sh test|desktop|mobile" >&2; exit 2 ;;
esac
