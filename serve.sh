#!/bin/bash
# Serves one of the web applications (an ASP.NET folder with Web.config, Global.asax and bin/) on
# this machine: fastcgi-mono-server4 on 127.0.0.1:PORT+1000 behind nginx on 127.0.0.1:PORT.
# Usage: ./serve.sh APPROOT [PORT]   e.g. ./serve.sh ObveTro 8080 ; stops on Ctrl-C or SIGTERM.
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
    map \$content_length \$body_length { "" 0; default \$content_length; }
    client_body_temp_path $run/temp/body;
    proxy_temp_path $run/temp/proxy;
    fastcgi_temp_path $run/temp/fastcgi;
    uwsgi_temp_path $run/temp/uwsgi;
    scgi_temp_path $run/temp/scgi;
    server {
        listen 127.0.0.1:$port;
        root $root;
        location / {
            # Debian's fastcgi_params, but CONTENT_LENGTH is 0 for a request without a body (a DELETE,
            # say), as IIS tells it; else Web API looks for a body it cannot read (415).
            fastcgi_param QUERY_STRING \$query_string;
            fastcgi_param REQUEST_METHOD \$request_method;
            fastcgi_param CONTENT_TYPE \$content_type;
            fastcgi_param CONTENT_LENGTH \$body_length;
            fastcgi_param SCRIPT_NAME \$fastcgi_script_name;
            fastcgi_param REQUEST_URI \$request_uri;
            fastcgi_param DOCUMENT_URI \$document_uri;
            fastcgi_param DOCUMENT_ROOT \$document_root;
            fastcgi_param SERVER_PROTOCOL \$server_protocol;
            fastcgi_param REQUEST_SCHEME \$scheme;
            fastcgi_param GATEWAY_INTERFACE CGI/1.1;
            fastcgi_param SERVER_SOFTWARE nginx;
            fastcgi_param REMOTE_ADDR \$remote_addr;
            fastcgi_param REMOTE_PORT \$remote_port;
            fastcgi_param SERVER_ADDR \$server_addr;
            fastcgi_param SERVER_PORT \$server_port;
            fastcgi_param SERVER_NAME \$server_name;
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
