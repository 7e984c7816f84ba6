#!/bin/sh
# Stand-in for dpinst.exe, Windows' driver package installer, which has no Linux build.
# Takes "/Q /D /U <inf>" and reports the driver package it uninstalled; it removes nothing itself.
inf=$(printf '%s' "$4" | tr '\\' /)
if [ "$1 $2 $3" != "/Q /D /U" ] || [ $# -ne 4 ]; then
    echo "dpinst: expected /Q /D /U <inf>, got: $*" >&2
    exit 1
fi
if [ ! -f "$inf" ]; then
    echo "dpinst: no such .inf: $inf" >&2
    exit 1
fi
echo "dpinst: uninstalled driver package $inf"
