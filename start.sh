#!/usr/bin/env bash
# Starts the web service on 127.0.0.1: builds if needed, starts the SQL Server stand-in on its
# database (.run/velvotia.db, made from the schema at the first start), lays out the site
# (.run/site: Fcoa.asmx, web.config, bin/) and runs fastcgi-mono-server4 behind nginx.
# Ctrl-C (or SIGTERM) stops what it started.
# Ports: HTTP_PORT (8080), SQL_PORT (14330), FASTCGI_PORT (9000).
set -eu
cd "$(dirname "$0")"
http=${HTTP_PORT:-8080}; sql=${SQL_PORT:-14330}; fcgi=${FASTCGI_PORT:-9000}
run=$PWD/.run; site=$run/site
mkdir -p "$site/bin" "$run/tmp"

dotnet build -v q -nologo LicenseLock/LicenseLock.csproj
dotnet build -v q -nologo stubs/SqlServer/SqlServer.csproj
cp LicenseLock/Fcoa.asmx "$site/"
sed "s/127\.0\.0\.1,[0-9]*/127.0.0.1,$sql/" LicenseLock/web.config > "$site/web.config"
cp LicenseLock/bin/Debug/net48/*.dll "$site/bin/"

pids=()
stop() { trap - EXIT INT TERM; kill "${pids[@]}" 2>/dev/null; wait; }
trap stop EXIT INT TERM

dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll "$sql" "$run/velvotia.db" Velvotia/db/schema.sql &
pids+=($!)
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:"$fcgi" > "$run/fastcgi.log" 2>&1 &
pids+=($!)
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
    access_log $run/nginx-access.log;
    client_body_temp_path $run/tmp/body;
    fastcgi_temp_path $run/tmp/fastcgi;
    proxy_temp_path $run/tmp/proxy;
    uwsgi_temp_path $run/tmp/uwsgi;
    scgi_temp_path $run/tmp/scgi;
    server {
        listen 127.0.0.1:$http;
        root $site;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$fcgi;
        }
    }
}
CONF
nginx -c "$run/nginx.conf" -p "$run" &
pids+=($!)

echo "Fcoa web service: http://127.0.0.1:$http/Fcoa.asmx"
wait
