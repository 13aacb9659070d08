#!/usr/bin/env bash
# Starts or stops the Planning Connector on loopback: fastcgi-mono-server4 serving ../web (or the
# folder CONNECTOR_WEB names) behind nginx. State (stand-in database, log, nginx files, pids) lives in /tmp/planning-connector, the
# folder Web.config names; the database is made from stubs/uniform-db and the configuration
# tool's scripts when it is missing.
#   connector.sh start [port]    (default 8080; prints the service URL)
#   connector.sh stop
set -eu
here=$(cd "$(dirname "$0")" && pwd)
top=$(cd "$here/../.." && pwd)
web=${CONNECTOR_WEB:-$top/GALRENO.Web.Connectors.Planning/web}
state=/tmp/planning-connector
port=${2:-8080}
fcgi=$((port + 1))

# The pid in the file, when that process is still the one named (a stale pid may be reused).
running() {
	[ -f "$1" ] && grep -qs "$2" "/proc/$(cat "$1")/cmdline" && cat "$1"
}

stop() {
	if running "$state/nginx.pid" nginx >/dev/null; then nginx -p "$state" -c "$state/nginx.conf" -s stop 2>/dev/null || true; fi
	pid=$(running "$state/fastcgi.pid" fastcgi || true)
	if [ -n "$pid" ]; then
		kill "$pid" 2>/dev/null || true
		while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
	fi
	rm -f "$state/fastcgi.pid"
}

case "${1:-}" in
start)
	stop
	mkdir -p "$state/logs"
	if [ ! -f "$state/uniform.db" ]; then
		cat "$top/stubs/uniform-db/schema.sql" "$top/stubs/uniform-db/seed.sql" "$top"/GALRENO.Deployment/sql/*.sql | sqlite3 "$state/uniform.db"
	fi
	if [ ! -f "$top/GALRENO.Web.Connectors.Planning/web/bin/GALRENO.Web.Connectors.Planning.dll" ]; then
		dotnet build "$top/GALRENO.Web.Connectors.Planning/GALRENO.Web.Connectors.Planning.csproj" >/dev/null
	fi
	sed -e "s#@PORT@#$port#; s#@FCGI@#$fcgi#; s#@WEB@#$web#" "$here/nginx.conf" > "$state/nginx.conf"
	nohup fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:$fcgi /printlog=True > "$state/fastcgi.log" 2>&1 &
	echo $! > "$state/fastcgi.pid"
	nginx -p "$state" -c "$state/nginx.conf"
	echo "http://127.0.0.1:$port/PlanningConnector.asmx"
	;;
stop)
	stop
	;;
*)
	echo "usage: $0 start [port] | stop" >&2
	exit 2
	;;
esac
