#!/usr/bin/env bash
# Starts the site: builds it and lays it out in site/ (skipped with SKIP_BUILD=1), runs
# fastcgi-mono-server4 and nginx on 127.0.0.1:$PORT (default 8080; the FastCGI port is
# $FCGI_PORT, default PORT+1) and prints the address. Ctrl-C or TERM stops both.
# SITE_DIR serves another laid-out copy of the site (the tests use this).
set -eu
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-$((PORT + 1))}
SITE_DIR=$(readlink -f "${SITE_DIR:-site}")
[ "${SKIP_BUILD:-0}" = 1 ] || dotnet build Site.csproj -nologo -v q >&2
RUN=$(mktemp -d)
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
$( [ "$(id -u)" = 0 ] && echo "user root;" )
events {}
http {
    include /etc/nginx/mime.types;
    access_log off;
    client_body_temp_path $RUN/body;
    fastcgi_temp_path $RUN/fastcgi;
    proxy_temp_path $RUN/proxy;
    uwsgi_temp_path $RUN/uwsgi;
    scgi_temp_path $RUN/scgi;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE_DIR;
        index login.aspx;
        error_page 404 /PageNotFound.aspx;
        location ~ \.(aspx|axd|ashx)\$ {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
CONF
fastcgi-mono-server4 /socket=tcp:127.0.0.1:$FCGI_PORT /applications=/:"$SITE_DIR" > "$RUN/mono.log" 2>&1 &
MONO=$!
nginx -c "$RUN/nginx.conf" -p "$RUN" &
NGINX=$!
trap 'kill $NGINX $MONO 2>/dev/null; wait; rm -rf "$RUN"' EXIT
trap 'exit 0' INT TERM
# The first request compiles the pages, so the address is printed once the login page answers.
for _ in $(seq 120); do
    curl -sf -o /dev/null "http://127.0.0.1:$PORT/login.aspx" && break
    sleep 1
done
echo "Site running at http://127.0.0.1:$PORT/ (logs in $RUN)"
wait
