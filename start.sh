#!/usr/bin/env bash
# Builds and starts the TimeServer under Mono. The default billing folder gets an empty account
# file when it is missing.
set -e
cd "$(dirname "$0")"
dotnet build src/TimeWise -c Release -v q -nologo
billing=/DIE/TimeWise/BillingInformation
if [ ! -e "$billing/TimeWise BlockInformation.data" ]; then
  mkdir -p "$billing"
  : > "$billing/TimeWise BlockInformation.data"
fi
export MONO_IOMAP=all LANG=de_DE.UTF-8
exec mono src/TimeWise/bin/Release/net48/TimeWise.exe "$@"
