#!/bin/bash
# Starts the service as IIS would run it: Debian's fastcgi-mono-server4 (mono-fastcgi-server4)
# hosts PICalcService.API (Global.asax, Web.config, bin/) behind nginx on 127.0.0.1:PORT.
#   bash start.sh [PORT]            account data from the sample files in stubs/plap (Plap mode)
#   bash start.sh --gateway [PORT]  account data from the gateway stand-in (stubs/EclasGateway),
#                                   started here on the port that App_Data's Endpoints row names
# It builds first when bin/ is missing, and stops nginx and the gateway when the host stops.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
USE_PLAP=true
if [ "${1:-}" = "--gateway" ]; then USE_PLAP=false; shift; fi
PORT=${1:-8080}
FCGI_PORT=${FCGI_PORT:-$((PORT + 1))}

[ -f PICalcService.API/bin/PICalcService.API.dll ] || dotnet build PICalcService.API/PICalcService.API.csproj
make -s -C stubs/native

RUN=$(mktemp -d /tmp/picalc.XXXXXX)
# The web root: the app's own files, with a Web.config whose paths are absolute and whose
# UsePlap setting picks the data path.
mkdir "$RUN/www"
for f in bin Global.asax App_Data; do ln -s "$ROOT/PICalcService.API/$f" "$RUN/www/$f"; done
sed -e "s|key=\"XmlFilePath\" value=\"[^\"]*\"|key=\"XmlFilePath\" value=\"$ROOT/PICalcService.API/App_Data\"|" \
    -e "s|key=\"PlapPath\" value=\"[^\"]*\"|key=\"PlapPath\" value=\"$ROOT/stubs/plap\"|" \
    -e "s|key=\"UsePlap\" value=\"[^\"]*\"|key=\"UsePlap\" value=\"$USE_PLAP\"|" \
    PICalcService.API/Web.config > "$RUN/www/Web.config"

cat > "$RUN/nginx.conf" <<CONF
daemon on;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN;
  fastcgi_temp_path $RUN;
  server {
    listen 127.0.0.1:$PORT;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME $RUN/www\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
nginx -c "$RUN/nginx.conf"
PIDS="$(cat "$RUN/nginx.pid")"
if [ "$USE_PLAP" = false ]; then
  # Client id, secret and port as the Endpoints row of App_Data/ReferenceData.xml gives them.
  row=$(grep '<Endpoints ' PICalcService.API/App_Data/ReferenceData.xml)
  attr() { echo "$row" | sed -E "s/.* $1=\"([^\"]*)\".*/\1/"; }
  GW_PORT=$(attr AccessTokenEndpoint | sed -E 's|.*:([0-9]+)/.*|\1|')
  python3 stubs/EclasGateway/gateway.py "$GW_PORT" "$(attr ClientId)" "$(attr ClientSecret)" "$ROOT/stubs/plap" &
  PIDS="$PIDS $!"
fi
trap 'kill $PIDS 2>/dev/null; rm -rf "$RUN"' EXIT
echo "PICalcService on http://127.0.0.1:$PORT/ (UsePlap=$USE_PLAP)"
export LD_LIBRARY_PATH="$ROOT/stubs/native/lib${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" MONO_IOMAP=all
cd "$RUN/www"
fastcgi-mono-server4 /applications=/:. /socket=tcp:127.0.0.1:$FCGI_PORT /printlog=false
