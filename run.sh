#!/usr/bin/env bash
# Builds and starts the control panel from a checkout: MariaDB (private data dir, 127.0.0.1:3306),
# the agents' stand-in (stubs/Agents, 127.0.0.1:8090), the registry stand-in (stubs/Registrars, EPP on 127.0.0.1:8700, Gandi XML-RPC on 8701), the licence service stand-in (stubs/Licensing, 127.0.0.1:8702, always refuses), the push notification stand-in (stubs/PushNotifications, 127.0.0.1:8703), the metadata service stand-in (stubs/MetadataService, 127.0.0.1:8704), the API at http://127.0.0.1:8081/ and the web front end at http://127.0.0.1:8080/
# (fastcgi-mono-server4 behind nginx). `./run.sh stop` stops what it started; `./run.sh db` starts
# MariaDB alone (for the tests).
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
export MONO_IOMAP=all

stop() {
  for pidfile in "$RUN"/*.pid; do
    [ -e "$pidfile" ] || continue
    kill "$(cat "$pidfile")" 2>/dev/null || true
    rm -f "$pidfile"
  done
  [ -e "$RUN/db/db.pid" ] && kill "$(cat "$RUN/db/db.pid")" 2>/dev/null || true
}

wait_for() { # url
  for _ in $(seq 1 120); do
    case "$(curl -s -o /dev/null -w '%{http_code}' "$1")" in
      000|502|503|504) ;;
      *) return 0 ;;
    esac
    sleep 1
  done
  echo "no answer from $1" >&2
  return 1
}

start_db() {
  mkdir -p "$RUN"
  if [ ! -d "$RUN/db/mysql" ]; then
    mariadb-install-db --user=mysql --datadir="$RUN/db" --auth-root-authentication-method=normal >/dev/null
  fi
  chown -R mysql "$RUN/db"
  if ! mariadb-admin -h127.0.0.1 -uroot status >/dev/null 2>&1; then
    mariadbd --user=mysql --datadir="$RUN/db" --socket="$RUN/db/m.sock" --pid-file="$RUN/db/db.pid" \
      --port=3306 --bind-address=127.0.0.1 >"$RUN/db.log" 2>&1 &
    for _ in $(seq 1 60); do
      mariadb-admin -h127.0.0.1 -uroot status >/dev/null 2>&1 && break
      sleep 1
    done
  fi
  mariadb -h127.0.0.1 -uroot -e "CREATE DATABASE IF NOT EXISTS brarenex"
}

site() { # name site-root port fastcgi-port
  fastcgi-mono-server4 /applications=/:"$2" /socket=tcp:127.0.0.1:"$4" >"$RUN/$1.log" 2>&1 &
  echo $! >"$RUN/$1.pid"
  cat >>"$RUN/nginx.conf" <<CONF
  server {
    listen 127.0.0.1:$3;
    root $2;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$4;
    }
  }
CONF
}

case "${1:-start}" in
  stop)
    stop
    ;;
  db)
    start_db
    ;;
  start)
    stop
    dotnet build BRARENEX.slnx -nologo -v:q -clp:NoSummary
    start_db
    mono stubs/Agents/bin/Agents.exe 8090 "$RUN/applicationHost.config" >"$RUN/agents.log" 2>&1 &
    echo $! >"$RUN/agents.pid"
    mono stubs/Registrars/bin/Registrars.exe 8700 >"$RUN/registrars.log" 2>&1 &
    echo $! >"$RUN/registrars.pid"
    mono stubs/Licensing/bin/Licensing.exe 8702 >"$RUN/licensing.log" 2>&1 &
    echo $! >"$RUN/licensing.pid"
    (cd "$RUN" && exec mono "$ROOT/stubs/PushNotifications/bin/PushNotifications.exe" 8703) >"$RUN/push.log" 2>&1 &
    echo $! >"$RUN/push.pid"
    (cd "$RUN" && exec mono "$ROOT/stubs/MetadataService/bin/MetadataService.exe" 8704) >"$RUN/metadata.log" 2>&1 &
    echo $! >"$RUN/metadata.pid"
    mkdir -p "$RUN/nginx"
    cat >"$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx/nginx.pid;
error_log $RUN/nginx/error.log;
events { worker_connections 64; }
http {
  access_log off;
  client_body_temp_path $RUN/nginx/body;
  fastcgi_temp_path $RUN/nginx/fcgi;
  proxy_temp_path $RUN/nginx/proxy;
  uwsgi_temp_path $RUN/nginx/uwsgi;
  scgi_temp_path $RUN/nginx/scgi;
CONF
    site api "$ROOT/002_BRARENEXWorkflowApis" 8081 9081
    site web "$ROOT/005_BRARENEXWeb" 8080 9080
    echo "}" >>"$RUN/nginx.conf"
    nginx -c "$RUN/nginx.conf" >"$RUN/nginx.log" 2>&1 &
    echo $! >"$RUN/nginx.pid"
    wait_for http://127.0.0.1:8081/
    wait_for http://127.0.0.1:8080/
    echo "API: http://127.0.0.1:8081/  web: http://127.0.0.1:8080/"
    ;;
  *)
    echo "usage: $0 [start|stop|db]" >&2
    exit 2
    ;;
esac
