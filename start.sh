#!/bin/bash
# Builds the site and serves it on http://127.0.0.1:$PORT (8080 by default): nginx in front of
# fastcgi-mono-server4, standing in for IIS. SITE names another copy of src/ to serve, unbuilt.
cd "$(dirname "$0")"
site=$(realpath "${SITE:-src}") port=${PORT:-8080} run=$(mktemp -d)
chmod 755 "$run"
[ -n "$SITE" ] || dotnet build src -v q -nologo || exit 1
mkdir -p "$site/Files"
[ -f "$site/App_Data/Database1.db" ] || sqlite3 "$site/App_Data/Database1.db" < src/App_Data/Database1.sql
cat > "$run/nginx.conf" <<CONF
daemon off; pid $run/nginx.pid; events {}
http {
  access_log off; client_max_body_size 50m; client_body_temp_path $run/body; fastcgi_temp_path $run/fastcgi;
  server {
    listen 127.0.0.1:$port; root $site;
    location / {
      include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$((port + 1));
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$((port + 1)) & mono=$!
nginx -e stderr -c "$run/nginx.conf" & web=$!
trap 'kill $mono $web; wait; rm -rf "$run"' EXIT
trap exit INT TERM
echo "serving $site on http://127.0.0.1:$port"
wait
