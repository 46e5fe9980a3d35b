#!/usr/bin/env bash
# Mercaderia: installs what is missing, builds, starts the SQL Server stand-in (stubs/SqlServer) and then
#   bash mercaderia.sh test    runs the tests (on a new data file, under Xvfb)
#   bash mercaderia.sh start   starts the program (on stubs/SqlServer/Compras.db, created on first use)
set -e
cd "$(dirname "$0")"
modo=${1:-start}

faltan=""
for p in mono-complete xvfb xauth cups printer-driver-cups-pdf poppler-utils; do
    dpkg -s "$p" >/dev/null 2>&1 || faltan="$faltan $p"
done
if [ -n "$faltan" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $faltan >/dev/null
fi

# A real print queue that writes PDF files (~/PDF), the default printer; Mono's print preview needs one too.
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF

dotnet build Mercaderia.sln -c Release -v q -nologo
dotnet build stubs/SqlServer/SqlServer.csproj -c Release -v q -nologo -o stubs/SqlServer/bin/servidor

puerto=14330
if [ "$modo" = test ]; then datos=$(mktemp -u /tmp/compras-XXXXXX.db); else datos=stubs/SqlServer/Compras.db; fi
dotnet stubs/SqlServer/bin/servidor/SqlServer.dll $puerto "$datos" stubs/SqlServer/logins.txt \
    src/Compras.sql stubs/SqlServer/Datos.sql &
servidor=$!
trap 'kill $servidor 2>/dev/null' EXIT
for i in $(seq 60); do (echo >/dev/tcp/127.0.0.1/$puerto) 2>/dev/null && break; sleep 0.5; done

if [ "$modo" = test ]; then
    timeout 1200 xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test tests/Mercaderia.Tests.csproj -c Release --no-build 2>&1 | tee /tmp/mercaderia-test.log
    estado=${PIPESTATUS[0]}
    # The closing line in the plain form: N passed, N failed.
    sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 passed, \1 failed/p' /tmp/mercaderia-test.log | tail -1
    exit "$estado"
else
    mono src/bin/Release/net48/Mercaderia.exe
fi
