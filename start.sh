#!/usr/bin/env bash
# Starts the server stand-in on 127.0.0.1, then the Player against it; typed commands go to the Player.
# Options after the script's name go to the Player (--persistent DIR, --streaming-assets DIR);
# HTTP_PORT (default 9990) and SERVER_ARGS (more server options) set the stand-in.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/Server/Server.csproj -v q -nologo >&2
dotnet build stubs/Player/Player.csproj -v q -nologo >&2
port=${HTTP_PORT:-9990}
dotnet run --no-build --project stubs/Server -- --http-port $port ${SERVER_ARGS:-} >"${SERVER_LOG:-/tmp/ocean-server.log}" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.2; done
http_proxy=http://127.0.0.1:$port dotnet run --no-build --project stubs/Player -- "$@"
