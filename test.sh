#!/usr/bin/env bash
# Builds both programs, then runs each under Mono against a temporary HOME and Program Files.
cd "$(dirname "$0")" || exit 1
tmp=$(mktemp -d); trap 'rm -rf "$tmp"' EXIT
dotnet build -nologo -v q >"$tmp/build.log" 2>&1 || { cat "$tmp/build.log"; echo "0 passed, 1 failed"; exit 1; }
uninstaller=001_UninstallClient/src/TSPrint_Client/_Code/Setup/Uninstall_Client/bin/Debug/net48/Uninstall_Client.exe
launcher=002_ElnovexLauncherWCX/src/Elnovex.LauncherWCX/Elnovex.LauncherWCX/bin/Debug/net48/Elnovex.LauncherWCX.exe
x86=$tmp/x86; pf=$tmp/pf; feeds=$tmp/.mono/registry/CurrentUser/software/microsoft/workspaces/feeds
mkdir -p "$x86" "$pf" "$feeds"
passed=0; failed=0

# check NAME EXE EXPECTED: runs EXE; with EXPECTED empty it must exit 0 and print nothing, else print EXPECTED
check() {
  out=$(HOME=$tmp env "ProgramFiles(x86)=$x86" "ProgramFiles=$pf" mono "$2" </dev/null 2>&1); rc=$?
  if { [ -z "$3" ] && [ $rc = 0 ] && [ -z "$out" ]; } || { [ -n "$3" ] && grep -qF -- "$3" <<<"$out"; }; then
    passed=$((passed + 1)); echo "ok: $1"
  else
    failed=$((failed + 1)); printf 'FAILED: %s (exit %s)\n%s\n' "$1" "$rc" "$out"
  fi
}

feed() {
  mkdir -p "$feeds/$1"
  printf '<values>\n<value name="Publisher" type="string">%s</value>\n<value name="WorkspaceFolder" type="string">%s</value>\n</values>\n' \
    "$2" "$3" > "$feeds/$1/values.xml"
}

touch "$pf\\TerminalWorks\\TSPrint\\unins000.exe"
check "uninstaller: none under ProgramFiles(x86)" "$uninstaller" ""
touch "$x86\\TerminalWorks\\TSPrint\\unins000.exe"
check "uninstaller: starts it" "$uninstaller" "Process.Start"

setup="File not found: \"$x86\\ElnovexIt\\InstallationElnovex\\Elnovex.wcx\""
check "launcher: no feed" "$launcher" "$setup"
feed other "Other Publisher" 'C:\Other'
check "launcher: other publisher" "$launcher" "$setup"
feed elnovex "Elnovex Galaxy" 'C:\Workspace'
check "launcher: Elnovex Galaxy feed" "$launcher" 'Could not start process: "C:\Workspace\Resource\Elnovex (Elnovex Galaxy).rdp"'

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
