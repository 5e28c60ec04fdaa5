#!/usr/bin/env bash
# Start script: runs the wizard under Mono with a stand-in Windows kept in a fresh temp folder:
# Mono's registry (MONO_REGISTRY_PATH), LocalApplicationData (XDG_DATA_HOME) and the temp folder (TMPDIR),
# and with a stand-in release server on 127.0.0.1 that serves stubs/releases and the stand-in setups.
# Usage: stubs/start.sh [addin] [windows] [installer]
#   registers the FENNEDOR Outlook Addin, FENNEDOR for Windows and an earlier FENNEDOR Desktop Installer
#   under the Uninstall key, each with an uninstall string naming the stand-in for MsiExec.exe.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
dotnet build "$root/src" -nologo -v q
dotnet build "$root/stubs/WindowsStandIn" -nologo -v q
standin=$root/stubs/WindowsStandIn/bin/Debug/net48/WindowsStandIn.exe

windows=$(mktemp -d)
export MONO_REGISTRY_PATH=$windows/registry XDG_DATA_HOME=$windows/data TMPDIR=$windows/temp
uninstall=$MONO_REGISTRY_PATH/LocalMachine/software/wow6432node/microsoft/windows/currentversion/uninstall
mkdir -p "$uninstall" "$XDG_DATA_HOME" "$TMPDIR"

# register GUID VERSION: the key as Mono's registry keeps it (names in lower case)
register() {
    mkdir -p "$uninstall/${1,,}"
    printf '<values>\n<value name="DisplayVersion"\ntype="string">%s</value>\n<value name="UninstallString"\ntype="string">%s /X%s</value>\n</values>\n' \
        "$2" "$standin" "$1" > "$uninstall/${1,,}/values.xml"
}
for product in "$@"; do
    case $product in
        windows) register '{6FE30B47-2577-43AD-9095-1861CABA82F2}' 3.2.1 ;;
        addin) register '{7B2D0E90-BB9E-4818-A4B4-5E06467AE43D}' 2.4.0 ;;
        installer) register '{505F6695-22F9-4CE2-AFC2-5D6FE6FAE70E}' 1.0.0 ;;
        *) echo "unknown product: $product (addin, windows, installer)" >&2; exit 2 ;;
    esac
done

# the release server: each product's installer.json, and the stand-in under the setup name it gives
cp -r "$root/stubs/releases" "$windows/releases"
for info in "$windows"/releases/*/installer.json; do
    cp "$standin" "$(dirname "$info")/$(python3 -c 'import json, sys; print(json.load(open(sys.argv[1]))["SetupFileName"])' "$info")"
done
port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
python3 -m http.server --bind 127.0.0.1 "$port" --directory "$windows/releases" > "$windows/releases.log" 2>&1 &
trap "kill $!" EXIT

# the program, with its release server setting pointed at that server
cp -r "$root/src/bin/Debug/net48" "$windows/program"
sed -i "s|https://cdn.vendor.example/releases|http://127.0.0.1:$port|" "$windows/program/Fennedor.Desktop.Installer.exe.config"

echo "stand-in Windows: $windows"
mono "$windows/program/Fennedor.Desktop.Installer.exe"
