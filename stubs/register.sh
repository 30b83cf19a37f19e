#!/usr/bin/env bash
# Stand-in set-up: registers CENTUM VP's program folder and, optionally, a project in Mono's registry
# (HKLM\SOFTWARE\WELBETOR\CS3K\COMMON PROGRAMFOLDER, HKLM\SOFTWARE\WELBETOR\CS3K\ENG\Project List\<project> Path).
# usage: bash stubs/register.sh PROGRAMFOLDER [PROJECT PROJECTFOLDER]
set -e
set_value() {
  csharp -e "using (var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"$1\")) k.SetValue(\"$2\", @\"$3\");"
}
set_value 'SOFTWARE\WELBETOR\CS3K\COMMON' PROGRAMFOLDER "$(realpath "$1")"
if [ -n "${2:-}" ]; then
  set_value "SOFTWARE\\WELBETOR\\CS3K\\ENG\\Project List\\$2" Path "$(realpath "$3")"
fi
