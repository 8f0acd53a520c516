#!/bin/sh
# Starts the game with the stand-in game server: the server on a free port of 127.0.0.1, then the player on it.
# The player reads its commands from standard input (see README). The persistent folder (GAME_DATA_DIR, default
# userdata/) also keeps the server's players, so a second start finds the identity the first one saved.
# Its arguments go to the server: --update mandatory|optional, --maintenance on.
set -e
cd "$(dirname "$0")"
data="${GAME_DATA_DIR:-userdata}"
mkdir -p "$data"
dotnet build stubs/GameServer -nologo -v q >/dev/null
dotnet build host -nologo -v q >/dev/null
rm -f "$data/server.log"
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --port 0 --state "$data/server-players.json" "$@" >"$data/server.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT INT TERM
url=""
while [ -z "$url" ]; do
	kill -0 $server 2>/dev/null || { cat "$data/server.log" >&2; exit 1; }
	url=$(sed -n 's/^game server on \([^ ]*\).*/\1/p' "$data/server.log" 2>/dev/null || true)
	[ -n "$url" ] || sleep 0.2
done
GAME_SERVER_URL="$url" GAME_DATA_DIR="$data" dotnet run --project host --no-build
