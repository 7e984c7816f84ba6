#!/bin/sh
# Stand-in for the driver's setup: lays out what UninstallDriver removes, at the paths that
# Program.cs gives under Mono with MONO_IOMAP=all (its Windows folders resolve from /).
set -e
stubs=$(dirname "$0")
InstallPath="/TRENDnet/ObdaLor Bluetooth 5.0 USB Driver"
mkdir -p "$InstallPath" /System32/drivers
cp "$stubs/dpinst.sh" "$InstallPath/dpinst.exe"
chmod +x "$InstallPath/dpinst.exe"
echo "[Version]" > "$InstallPath/Rtkfilter.inf"
echo "driver" > "$InstallPath/Rtkfilter.cat"
echo "driver" > "$InstallPath/RtkBtfilter.sys"
chmod a-w "$InstallPath/RtkBtfilter.sys"
echo "driver" > /System32/drivers/RtkBtfilter.sys
echo "firmware" > /rtl8761b_mp_chip_bt40_fw_asic_rom_patch_new
