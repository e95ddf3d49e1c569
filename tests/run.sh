#!/bin/bash
# Builds the site, serves a copy with fresh databases on loopback ports, and checks each job with curl.
cd "$(dirname "$0")/.."
dotnet build src -v q -nologo > /dev/null || { echo "build failed"; exit 1; }
t=$(mktemp -d)
cp -r src "$t/site"
rm -rf "$t/site/App_Data/"*.db "$t/site/Files"
SITE=$t/site PORT=18080 ./start.sh > "$t/log" 2>&1 & server=$!
u=http://127.0.0.1:18080 passed=0 failed=0
check() {
  if eval "$2"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi
}
for i in $(seq 90); do curl -sf -o /dev/null $u/ && break; sleep 2; done

sqlite3 "$t/site/App_Data/Database1.db" "INSERT INTO Books VALUES ('Tafsir', 5, 'Quran', 'Ibn Kathir', 'Files')"
check "home page lists the books" 'curl -s $u/ | grep -q "<td>Tafsir</td><td>Ibn Kathir</td><td>Quran</td><td>5</td>"'

kill $server; wait $server
[ $failed = 0 ] || tail -n 30 "$t/log"
rm -rf "$t"
echo "$passed passed, $failed failed"
[ $failed = 0 ]
