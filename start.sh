#!/usr/bin/env bash
# Builds ElroVo, starts the backend stand-in (stubs/TaltetoApi) in the background, and runs the app
# on the headless Android host (stubs/AndroidHost) in the foreground: its screen is text, typed or
# piped lines act on it (tap <n|text>, type <n> <text>, back, answer <text>, show, quit).
# The server is stopped when the app ends. Extra build options: ELROVO_BUILD_FLAGS (e.g. -p:OutputPath=...).
set -euo pipefail
cd "$(dirname "$0")"
read -r -a flags <<< "${ELROVO_BUILD_FLAGS:-}"
url="http://127.0.0.1:5080"   # where ElroVo's environment.json points

log=$(mktemp)
build() { echo "building $1 ..." >&2; dotnet build "$1" -nologo -v q "${flags[@]}" > "$log" 2>&1 || { cat "$log" >&2; exit 1; }; }
build stubs/TaltetoApi/TaltetoApi.csproj
build stubs/AndroidHost/AndroidHost.csproj
rm -f "$log"
props=(); for f in "${flags[@]}"; do [[ $f == -p:* || $f == -property:* ]] && props+=("$f"); done
target() { dotnet msbuild "$1" -nologo -getProperty:TargetPath "${props[@]}"; }
api=$(target stubs/TaltetoApi/TaltetoApi.csproj)
host=$(target stubs/AndroidHost/AndroidHost.csproj)

answers() { curl -s -o /dev/null "$url/translations/version.txt"; }
server=""
if ! answers; then
  dotnet "$api" --urls "$url" >&2 < /dev/null &
  server=$!
  trap 'kill "$server" 2>/dev/null; wait "$server" 2>/dev/null || true' EXIT
  for _ in $(seq 1 150); do answers && break; kill -0 "$server" 2>/dev/null || { echo "server stand-in did not start" >&2; exit 1; }; sleep 0.2; done
  answers || { echo "server stand-in does not answer at $url" >&2; exit 1; }
fi

dotnet "$host"
