#!/usr/bin/env bash
# Starts the payment server stand-in of stubs/PaymentServer on a free loopback port, runs the
# example against it, and ends the stand-in.
set -euo pipefail
cd "$(dirname "$0")/.."

for project in stubs/PaymentServer example; do
    output=$(dotnet build "$project" -nologo) || { echo "$output"; exit 1; }
done
port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
dotnet stubs/PaymentServer/bin/Debug/net10.0/PaymentServer.dll "$port" &
server=$!
trap 'kill $server' EXIT
until (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
dotnet example/bin/Debug/net10.0/Example.dll "http://127.0.0.1:$port/"
