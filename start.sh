#!/usr/bin/env bash
# Builds the site, creates its database when it does not exist yet, and serves the site at / and stubs/ at /stubs/
# on http://127.0.0.1:PORT (first argument, default 8080) through fastcgi-mono-server4 and nginx, until stopped.
set -e
here=$(cd "$(dirname "$0")" && pwd)
site=$here/src/Web
port=${1:-8080}
run=$here/.run/$port
mkdir -p "$run"
dotnet build "$site/Web.csproj" -nologo -v q
if [ ! -f "$site/App_Data/cut.db" ]; then
  cat "$site/App_Data/schema.sql" "$here/stubs/users.sql" | sqlite3 "$site/App_Data/cut.db"
fi
cat > "$run/nginx.conf" <<CONF
$([ "$(id -u)" = 0 ] && echo "user root;")
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  access_log $run/access.log;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  proxy_temp_path $run/proxy;
  uwsgi_temp_path $run/uwsgi;
  scgi_temp_path $run/scgi;
  include /etc/nginx/mime.types;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location /stubs/ { alias $here/stubs/; }
    location / {
      fastcgi_pass unix:$run/fastcgi.sock;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
rm -f "$run/fastcgi.sock"
fastcgi-mono-server4 /applications=/:"$site" /socket=unix:"$run/fastcgi.sock" &
mono=$!
nginx -c "$run/nginx.conf" -g 'daemon off;' &
web=$!
trap 'kill $mono $web 2>/dev/null; wait' EXIT
trap 'exit 0' INT TERM
echo "serving http://127.0.0.1:$port/"
wait -n
