#!/bin/sh
# Builds the program and the stand-in listing site into run/, starts the stand-in on 127.0.0.1:8077 with
# stubs/ListingSite/listings.tsv, and starts the program pointed at it (under Xvfb where there is no display).
set -e
cd "$(dirname "$0")"
dotnet build src -c Release -o run
dotnet build stubs/ListingSite -c Release -o run
sed -i 's#key="SiteUrl" value="[^"]*"#key="SiteUrl" value="http://127.0.0.1:8077"#' run/Dispensaries.exe.config
mono run/ListingSite.exe 8077 stubs/ListingSite/listings.tsv 3 &
SITE=$!
trap 'kill $SITE' EXIT
cd run
if [ -n "$DISPLAY" ]; then mono Dispensaries.exe; else xvfb-run -a mono Dispensaries.exe; fi
