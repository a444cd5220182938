#!/usr/bin/env bash
# Starts the stand-ins the programs talk to, in the background, at the addresses the programs read
# from stubs/INI:
#   - the LB4 service stand-in (stubs/LB4Center) at [BaseURL] of INI/UCS/UCSRestClient.ini
#   - S3: moto_server at the S3Endpoint of [Endpoints] in INI/AWS/AWSEnvironments.ini, with the
#     bucket lb4-transport
#   - the SQL Server stand-in (stubs/SqlServer) at [DBFQDN],[DBPort] of INI/BCL/BCLDB.ini; the SQL
#     batches it receives go to stubs/run/sqlserver.log
# PIDs and logs go to stubs/run/. Running it again restarts all three.
# Usage: stubs/start.sh          start (or restart)
#        stubs/start.sh stop     stop all three
set -euo pipefail
HERE="$(cd "$(dirname "$0")" && pwd)"
RUN="$HERE/run"
BUCKET="lb4-transport"

# Prints the first value line of [$2] in the INI file $1.
ini_value() {
    awk -v name="[$2]" '/^[ \t]*(;|$)/ { next } { gsub(/^[ \t]+|[ \t\r]+$/, "") }
        found { print; exit } $0 == name { found = 1 }' "$1"
}
CENTER_URL="$(ini_value "$HERE/INI/UCS/UCSRestClient.ini" BaseURL)"
S3_URL="$(ini_value "$HERE/INI/AWS/AWSEnvironments.ini" Endpoints | cut -d, -f4)"
S3_HOSTPORT="${S3_URL#http://}"
SQL_HOST="$(ini_value "$HERE/INI/BCL/BCLDB.ini" DBFQDN)"
SQL_PORT="$(ini_value "$HERE/INI/BCL/BCLDB.ini" DBPort)"

# Stops the process whose PID file is given, if it still runs.
stop_one() {
    local pidfile="$RUN/$1.pid"
    if [ -f "$pidfile" ]; then
        local pid
        pid="$(cat "$pidfile")"
        if kill -0 "$pid" 2>/dev/null; then
            kill "$pid" 2>/dev/null || true
            for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
            kill -9 "$pid" 2>/dev/null || true
        fi
        rm -f "$pidfile"
    fi
}

# Succeeds when something accepts TCP connections at host $1, port $2.
tcp_open() {
    (exec 3<>"/dev/tcp/$1/$2") 2>/dev/null
}

# Waits until the stand-in at $1 answers the check "${@:3}" while the process $2 runs, or fails after
# 60 seconds.
wait_for() {
    for _ in $(seq 120); do
        kill -0 "$(cat "$RUN/$2.pid")" 2>/dev/null || break
        if "${@:3}"; then return 0; fi
        sleep 0.5
    done
    echo "stand-in at $1 did not start; see $RUN/$2.log" >&2
    return 1
}

mkdir -p "$RUN"
stop_one center
stop_one s3
stop_one sqlserver
if [ "${1:-}" = "stop" ]; then
    echo "stand-ins stopped"
    exit 0
fi

for url in "$CENTER_URL" "$S3_URL"; do
    if curl -s -o /dev/null "$url/"; then echo "$url is in use by a process not started here" >&2; exit 1; fi
done
if tcp_open "$SQL_HOST" "$SQL_PORT"; then
    echo "$SQL_HOST:$SQL_PORT is in use by a process not started here" >&2; exit 1
fi

if ! command -v moto_server >/dev/null 2>&1; then
    python3 -m pip install 'moto[server]' >"$RUN/pip.log" 2>&1
fi

dotnet build "$HERE/LB4Center/LB4Center.csproj" -c Release -o "$RUN/LB4Center" >"$RUN/build.log" 2>&1 \
    || { cat "$RUN/build.log" >&2; exit 1; }
dotnet build "$HERE/SqlServer/SqlServer.csproj" -c Release -o "$RUN/SqlServer" >"$RUN/build.log" 2>&1 \
    || { cat "$RUN/build.log" >&2; exit 1; }

nohup dotnet "$RUN/LB4Center/LB4Center.dll" --urls "$CENTER_URL" --DataFile "$HERE/LB4Center/data.json" \
    >"$RUN/center.log" 2>&1 </dev/null &
echo $! >"$RUN/center.pid"
nohup moto_server -H "${S3_HOSTPORT%:*}" -p "${S3_HOSTPORT##*:}" >"$RUN/s3.log" 2>&1 </dev/null &
echo $! >"$RUN/s3.pid"
nohup dotnet "$RUN/SqlServer/SqlServer.dll" "$SQL_HOST" "$SQL_PORT" >"$RUN/sqlserver.log" 2>&1 </dev/null &
echo $! >"$RUN/sqlserver.pid"

wait_for "$CENTER_URL" center curl -s -o /dev/null "$CENTER_URL/lb4api/2019-01-10/CompatibilityVersion"
wait_for "$S3_URL" s3 curl -s -o /dev/null "$S3_URL/"
wait_for "$SQL_HOST:$SQL_PORT" sqlserver tcp_open "$SQL_HOST" "$SQL_PORT"
curl -s -o /dev/null -X PUT "$S3_URL/$BUCKET"
echo "stand-ins started: service $CENTER_URL, S3 $S3_URL (bucket $BUCKET), SQL Server $SQL_HOST:$SQL_PORT"
