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
STRIP_ID=${STRIP_ID:-STRIP-0001}
SERVER_PORT=${SERVER_PORT:-8090}
SERIAL_DEVICE=${SERIAL_DEVICE:-/dev/ttyUSB-BRAVEBEX}
DEVICE_BIN=stubs/BravebexDevice/bin/Release/net10.0
DESKTOP_BIN=Selrotra/bin/Release

build() {
    dotnet build -c Release -v q -nologo stubs/BravebexDevice/BravebexDevice.csproj
    dotnet build -c Release -v q -nologo stubs/EvaluationServer/EvaluationServer.csproj
    dotnet build -c Release -v q -nologo Selrotra/Selrotra.Desktop.csproj
    dotnet build -c Release -v q -nologo stubs/AndroidHost/AndroidHost.csproj
}

# mDNS stays on the loopback interface: the device stand-in announces itself there only.
multicast_on_loopback() {
    ip route replace 224.0.0.0/4 dev lo 2>/dev/null || echo "note: could not route multicast to lo (needs root); the Wi-Fi scan may find nothing" >&2
}

run_tests() {
    multicast_on_loopback
    dotnet test -c Release tests/Selrotra.Core.Tests/Selrotra.Core.Tests.csproj
    dotnet test -c Release tests/Selrotra.Mobile.Tests/Selrotra.Mobile.Tests.csproj
    dotnet build -c Release -v q -nologo tests/Selrotra.Desktop.Tests/Selrotra.Desktop.Tests.csproj
    LD_PRELOAD=$ROOT/$DEVICE_BIN/libmonopty.so xvfb-run -a -s "-screen 0 1280x1024x24" mono \
        "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
        tests/Selrotra.Desktop.Tests/bin/Release/Selrotra.Desktop.Tests.dll -noshadow
}

# The scans the device stand-in serves: FRONT, BACK, UV name image files; without them, scans in the geometry
# ImageFunctions documents are drawn with ImageMagick and qrencode, the QR code holding STRIP_ID.
make_scans() {
    if [ -n "${FRONT:-}" ] && [ -n "${BACK:-}" ] && [ -n "${UV:-}" ]; then return; fi
    local im=convert
    [ -x /usr/bin/convert-im6.q16 ] && im=/usr/bin/convert-im6.q16
    command -v qrencode >/dev/null || { echo "give FRONT, BACK and UV, or install imagemagick and qrencode" >&2; exit 2; }
    qrencode -s 10 -m 0 -o "$STATE/qr.png" "$STRIP_ID"
    $im "$STATE/qr.png" -filter point -resize 300x300 "$STATE/qr.png"
    $im -size 1600x1200 'xc:rgb(25,25,30)' -fill 'rgb(235,230,220)' -draw 'rectangle 680,115 1559,1084' "$STATE/back.png"
    $im -size 1600x1200 'xc:rgb(200,215,190)' -fill 'rgb(150,120,60)' -draw 'rectangle 680,115 1559,1084' \
        "$STATE/qr.png" -geometry +250+750 -compose multiply -composite "$STATE/front.png"
    $im -size 1600x1200 'xc:rgb(20,10,40)' -fill 'rgb(90,60,160)' -draw 'rectangle 680,115 1559,1084' "$STATE/uv.png"
    FRONT=$STATE/front.png BACK=$STATE/back.png UV=$STATE/uv.png
}

# The update the server stand-in offers: version 1.1.0 of both programs.
make_updates() {
    mkdir -p "$STATE/updates"
    # the desktop's installer stand-in: a program that only says what it is (the desktop starts it after the download)
    printf 'class Installer { static void Main() { System.Console.WriteLine("Selrotra 1.1.0 installer stand-in"); } }\n' > "$STATE/installer.cs"
    mcs -nologo -out:"$STATE/updates/Selrotra-1.1.0.exe" "$STATE/installer.cs" >/dev/null
    printf 'Selrotra 1.1.0 package stand-in\n' > "$STATE/updates/selrotra-1.1.0.apk"
    cat > "$STATE/updates/update.json" <<'EOF'
[
    {"product":"Selrotra","platform":"Windows, 64-bit","extension":".exe","version":"1.1.0","filename":"Selrotra-1.1.0.exe","changes":"Stand-in update"},
    {"product":"Selrotra","platform":"Android","extension":".apk","version":"1.1.0","filename":"selrotra-1.1.0.apk","changes":"Stand-in update"}
]
EOF
}

wait_port() {
    for _ in $(seq 100); do (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return; sleep 0.2; done
    echo "nothing answers on 127.0.0.1:$1" >&2; exit 1
}

SERVER_BIN_DLL=stubs/EvaluationServer/bin/Release/net10.0/EvaluationServer.dll

start_stand_ins() {
    mkdir -p "$STATE"
    multicast_on_loopback
    make_scans
    make_updates
    dotnet "$SERVER_BIN_DLL" --port "$SERVER_PORT" --device "$DEVICE_ID" --password "$DEVICE_PASSWORD" \
        --cars stubs/EvaluationServer/data/cars.json --updates "$STATE/updates" > "$STATE/server.log" 2>&1 &
    PIDS="$!"
    dotnet "$DEVICE_BIN/BravebexDevice.dll" --id "$DEVICE_ID" --fw 1.0 --front "$FRONT" --back "$BACK" --uv "$UV" \
        --http-host 127.0.0.1 --http-port 80 --pty "$SERIAL_DEVICE" > "$STATE/device.log" 2>&1 &
    PIDS="$PIDS $!"
    trap 'kill $PIDS 2>/dev/null || true' EXIT
    wait_port "$SERVER_PORT"
    wait_port 80
    for _ in $(seq 50); do [ -e "$SERIAL_DEVICE" ] && break; sleep 0.2; done
    echo "device $DEVICE_ID: serial $SERIAL_DEVICE, Wi-Fi 127.0.0.1; server http://127.0.0.1:$SERVER_PORT/ (password $DEVICE_PASSWORD)"
}

# Points the desktop program's server address (Selrotra.exe.config) at the server stand-in.
desktop() {
    sed -i "/name=\"ServerAddress\"/{n;s|<value>.*</value>|<value>http://127.0.0.1:$SERVER_PORT/</value>|}" \
        "$DESKTOP_BIN/Selrotra.exe.config"
    # Mono names another process after its executable: run through a copy of the runtime named like the
    # program, so that the single-instance check finds a running copy as it does on Windows.
    cp "$(readlink -f "$(command -v mono)")" "$DESKTOP_BIN/Selrotra"
    if [ -n "${DISPLAY:-}" ]; then
        LD_PRELOAD=$ROOT/$DEVICE_BIN/libmonopty.so "$DESKTOP_BIN/Selrotra" "$DESKTOP_BIN/Selrotra.exe"
    else
        LD_PRELOAD=$ROOT/$DEVICE_BIN/libmonopty.so xvfb-run -a -s "-screen 0 1280x900x24" "$DESKTOP_BIN/Selrotra" "$DESKTOP_BIN/Selrotra.exe"
    fi
}

mobile() {
    export ANDROID_PREFERENCES=${ANDROID_PREFERENCES:-$STATE/android-prefs.json}
    export ANDROID_BLUETOOTH=${ANDROID_BLUETOOTH:-on}
    [ -f "$ANDROID_PREFERENCES" ] || printf '{"ServerAddress":"http://127.0.0.1:%s/"}\n' "$SERVER_PORT" > "$ANDROID_PREFERENCES"
    BRAVEBEX_SERIAL_DEVICE=$SERIAL_DEVICE dotnet stubs/AndroidHost/bin/Release/net10.0/AndroidHost.dll
}

case "${1:-}" in
    test) build; run_tests ;;
    desktop) build; start_stand_ins; desktop ;;
    mobile) build; start_stand_ins; mobile ;;
    *) echo "usage: bash run.sh test|desktop|mobile" >&2; exit 2 ;;
esac
