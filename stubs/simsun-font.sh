#!/bin/sh
# Stand-in for the Windows font C:\WINDOWS\Fonts\simsun.ttc that ExportDataIntoPDF reads:
# links Debian's WenQuanYi Micro Hei (a face at index 1, as simsun.ttc has) under that name
# in the folder given, the program's working folder. Mono with MONO_IOMAP=all reads the name
# unrooted, File.Exists as written and FileStream with the backslashes mapped, so both are laid.
set -e
font=/usr/share/fonts/truetype/wqy/wqy-microhei.ttc
mkdir -p "$1/C:/WINDOWS/Fonts"
ln -sf "$font" "$1/"'C:\WINDOWS\Fonts\simsun.ttc'
ln -sf "$font" "$1/C:/WINDOWS/Fonts/simsun.ttc"
