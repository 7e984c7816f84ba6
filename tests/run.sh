#!/bin/bash
# Builds UninstallDriver and runs it under Mono, as README says, on a driver laid out by
# stubs/install-driver.sh. Needs root, as the program runs elevated on Windows.
cd "$(dirname "$0")/.." || exit 1
dotnet build src -c Release || exit 1
InstallPath="/TRENDnet/ObdaLor Bluetooth 5.0 USB Driver"
firmwarePath=/rtl8761b_mp_chip_bt40_fw_asic_rom_patch_new
passed=0
failed=0

cleanup() {
    rm -rf /TRENDnet /System32/drivers/RtkBtfilter.sys "$firmwarePath"
    rmdir /System32/drivers /System32 2>/dev/null
}
trap cleanup EXIT

uninstall() {
    MONO_IOMAP=all mono src/bin/Release/net48/UninstallDriver.exe 2>&1
}

check() {
    if [ "$2" -eq 0 ]; then
        passed=$((passed + 1)); echo "PASS $1"
    else
        failed=$((failed + 1)); echo "FAIL $1"; echo "$out"
    fi
    cleanup
}

stubs/install-driver.sh
out=$(uninstall)
[ "$(tail -n 1 <<<"$out")" = "Driver Uninstall Finished" ] &&
    grep -qx "dpinst: uninstalled driver package $InstallPath/Rtkfilter.inf" <<<"$out" &&
    [ ! -e /TRENDnet ] && [ ! -e /System32/drivers/RtkBtfilter.sys ] && [ ! -e "$firmwarePath" ]
check "uninstall runs dpinst and removes the driver's files and the vendor folder" $?

stubs/install-driver.sh
mkdir "$InstallPath/x64"
echo driver > "$InstallPath/x64/RtkBtfilter.sys"
out=$(uninstall)
[ "$(tail -n 1 <<<"$out")" = "Driver Uninstall Finished" ] &&
    [ ! -e /TRENDnet ] && [ ! -e /System32/drivers/RtkBtfilter.sys ] && [ ! -e "$firmwarePath" ]
check "install folder with a subfolder is removed whole, then the .sys and firmware" $?

stubs/install-driver.sh
mkdir /TRENDnet/Other
rm /System32/drivers/RtkBtfilter.sys
out=$(uninstall)
[ "$(tail -n 1 <<<"$out")" = "Driver Uninstall Finished" ] &&
    [ ! -e "$InstallPath" ] && [ ! -e "$firmwarePath" ] && [ -d /TRENDnet/Other ]
check "vendor folder holding another product stays, and a missing .sys is passed" $?

echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
