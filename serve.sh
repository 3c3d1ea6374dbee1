#!/bin/bash
# Serves one of the web applications (an ASP.NET folder with Web.config, Global.asax and bin/) on
# this machine: fastcgi-mono-server4 on 127.0.0.1:PORT+1000 behind nginx on 127.0.0.1:PORT.
# Usage: ./serve.sh APPROOT [PORT]   e.g. ./serve.sh 003_ObveTro 8080 ; stops on Ctrl-C or SIGTERM.
# A missing App_Data/ObveTro.db is first created from App_Data/Schema.sql (the back end's database).
set -e
root=$(cd "$1" && pwd)
port=${2:-8080}
fcgi=$((port + 1000))
if [ -f "$root/App_Data/Schema.sql" ] && [ ! -f "$root/App_Data/ObveTro.db" ]; then
    sqlite3 "$root/App_Data/ObveTro.db" < "$root/App_Data/Schema.sql"
fi
run=$(mktemp -d /tmp/serve.XXXXXX)
mkdir -p "$run/temp"
cat > "$run/nginx.conf" <<CONF
daemon off;
worker_processes 1;
pid $run/nginx.pid;
error_log $run/error.log;
events { worker_connections 256; }
http {
    access_log off;
    client_body_temp_path $run/temp/body;
    proxy_temp_path $run/temp/proxy;
    fastcgi_temp_path $run/temp/fastcgi;
    uwsgi_temp_path $run/temp/uwsgi;
    scgi_temp_path $run/temp/scgi;
    server {
        listen 127.0.0.1:$port;
        root $root;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$fcgi;
        }
    }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$root"/ /socket=tcp:127.0.0.1:$fcgi &
nginx -c "$run/nginx.conf" -p "$run" &
echo "serving $root at http://127.0.0.1:$port/"
wait
