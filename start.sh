#!/usr/bin/env bash
# Starts the site: builds, copies the web root into the run folder, builds the databases
# from the shipped SQL when they are absent, then serves it with fastcgi-mono-server4
# behind nginx on 127.0.0.1. Ctrl-C (or SIGTERM) ends both servers.
#   PORT     port nginx listens on (default 8080)
#   RUN_DIR  run folder (default ./run); what the site writes at run time stays there
#   NO_BUILD set to skip the build
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
PORT=${PORT:-8080}
RUN_DIR=${RUN_DIR:-$ROOT/run}
WEB=$ROOT/ZendeLin.Web/src
WWW=$RUN_DIR/www

[ -n "${NO_BUILD:-}" ] || dotnet build "$ROOT/ZendeLin.sln" -nologo -v q -clp:ErrorsOnly

mkdir -p "$WWW/upload" "$RUN_DIR/tmp"
# what is absent comes from the web root; the build and the markup are always refreshed
cp -rn "$WEB/." "$WWW/"
cp -r "$WEB/bin/." "$WWW/bin/"
(cd "$WEB" && find . -path ./bin -prune -o \( -name '*.aspx' -o -name '*.ascx' -o -name '*.ashx' -o -name '*.asax' \) -print \
  | xargs -r cp --parents -t "$WWW/")
# the plugin stand-ins (stubs/): plugin.config, templates and tags into plugins/<dir>/ (once: install
# writes to them). Their assemblies go straight into the site's bin/: under Mono a new file in bin/
# restarts the application at once and aborts the request that wrote it (README).
for conf in "$ROOT"/stubs/*/plugin.config; do
  src=$(dirname "$conf"); dir=$(basename "$src")
  if [ ! -d "$WWW/plugins/$dir" ]; then
    mkdir -p "$WWW/plugins/$dir"
    cp "$conf" "$WWW/plugins/$dir/"
    for d in templates tags; do [ ! -d "$src/$d" ] || cp -r "$src/$d" "$WWW/plugins/$dir/"; done
  fi
  find "$src/bin" -name "ZendeLin.Web.Plugin.${dir^}.dll" -exec cp {} "$WWW/bin/" \;
done
[ -f "$WWW/App_Data/ZendeLin.db" ] || sqlite3 "$WWW/App_Data/ZendeLin.db" < "$WEB/App_Data/ZendeLin.sql"
[ -f "$WEB/App_Data/sample.sql" ] && { [ -f "$WWW/App_Data/sample.db" ] || sqlite3 "$WWW/App_Data/sample.db" < "$WEB/App_Data/sample.sql"; }

cat > "$RUN_DIR/nginx.conf" <<CONF
$( [ "$(id -u)" = 0 ] && echo "user root;" )
daemon off;
worker_processes 1;
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/nginx-error.log;
events { worker_connections 256; }
http {
  access_log off;
  client_max_body_size 50m;
  client_body_temp_path $RUN_DIR/tmp/body;
  fastcgi_temp_path $RUN_DIR/tmp/fastcgi;
  proxy_temp_path $RUN_DIR/tmp/proxy;
  uwsgi_temp_path $RUN_DIR/tmp/uwsgi;
  scgi_temp_path $RUN_DIR/tmp/scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $WWW;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass unix:$RUN_DIR/fcgi.sock;
    }
  }
}
CONF

export MONO_IOMAP=all
export LD_LIBRARY_PATH="$WWW/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
rm -f "$RUN_DIR/fcgi.sock"
fastcgi-mono-server4 /applications=/:"$WWW" /socket=unix:"$RUN_DIR/fcgi.sock" > "$RUN_DIR/fastcgi.log" 2>&1 &
FCGI=$!
nginx -p "$RUN_DIR" -c "$RUN_DIR/nginx.conf" &
NGINX=$!
trap 'kill $FCGI $NGINX 2>/dev/null; wait' EXIT INT TERM
echo "ZendeLin site: http://127.0.0.1:$PORT/evrotor/index.aspx"
wait -n $FCGI $NGINX
