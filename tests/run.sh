#!/bin/bash
# Builds the site, serves a copy with fresh databases on loopback ports, and checks each job with curl.
cd "$(dirname "$0")/.."
dotnet build src -v q -nologo > /dev/null || { echo "build failed"; exit 1; }
t=$(mktemp -d)
cp -r src "$t/site"
rm -rf "$t/site/App_Data/"*.db "$t/site/Files"
SITE=$t/site PORT=18080 ./start.sh > "$t/log" 2>&1 & server=$!
u=http://127.0.0.1:18080 passed=0 failed=0
# go JAR CURL-ARGS...: a request with the cookies of JAR, printing the body, then the status and redirect
go() { local jar=$t/$1; shift; curl -s -c $jar -b $jar -w '\n%{http_code} %{redirect_url}' "$@"; }
# up JAR BOOK PRICE CATEGORY AUTHOR FILE: uploads a book
up() { go $1 -F Book=$2 -F Price=$3 -F C=$4 -F Name=$5 -F File=@$t/$6 $u/Upload/Save; }
check() {
  if eval "$2"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi
}
for i in $(seq 90); do curl -sf -o /dev/null $u/ && break; sleep 2; done

sqlite3 "$t/site/App_Data/Database1.db" "INSERT INTO Books VALUES ('Tafsir', 5, 'Quran', 'Ibn Kathir', 'Files')"
check "home page lists the books" 'curl -s $u/ | grep -q "<td>Tafsir</td><td>Ibn Kathir</td><td>Quran</td><td>5</td>"'

check "a member signs up, logs in and sees the books" 'go m -d "User=amina&Password=pw1" $u/SignUp/Save | grep -q "302 .*/Home/Index" &&
  go m -d "username=amina&password=pw1" $u/Home/Check | grep -q "302 .*/$" && go m $u/Book/IndexBook | grep -q Tafsir'
check "a wrong password goes back to the login page, which says so, no cookie" 'go x -d "username=amina&password=bad" $u/Home/Check | grep -q "302 .*/Home/log" &&
  go x $u/Home/log | grep -q "Wrong name or password" && ! grep -q AUTH $t/x'
check "Admin logs in with the configured password" 'go a -d "username=Admin&password=admin-pass" $u/Home/Check | grep -q "302 .*/$" && grep -q AUTH $t/a'
check "Admin with a wrong password gets no cookie" 'go y -d "username=Admin&password=bad" $u/Home/Check | grep -q "302 .*/Home/log" && ! grep -q AUTH $t/y'
check "after logging out the books need a login" 'go m $u/Home/LogOut > /dev/null && go m $u/Book/IndexBook | grep -q "302 .*/Home/log?ReturnUrl"'
check "a taken name ends on the error page" 'go n -d "User=amina&Password=x" $u/SignUp/Save | grep -q "<h2>Error</h2>"'

head -c 6000000 /dev/urandom > $t/big.pdf
echo %PDF-1.4 > $t/small.pdf
check "Admin uploads two books, listed and as JSON" 'up a Jalalayn 7 Quran Suyuti big.pdf | grep -q "302 .*/Home/Index" &&
  up a Riyad 3 Hadees Nawawi small.pdf | grep -q "302 .*/Home/Index" && [ $(go a $u/Book/IndexBook | grep -c "<td>\(Jalalayn\|Riyad\)</td>") = 2 ] &&
  go a "$u/Book/getData?name=Riyad" | grep -q "{\"Name\":\"Riyad\",\"Price\":3,\"Catagory_\":\"Hadees\",\"Author\":\"Nawawi\",\"Location\":\"Files\"}"'
check "an unknown name gives no book" '[ "$(go a "$u/Book/getData?name=Nope")" = "$(printf "\n200 ")" ]'
check "a download gives back the uploaded bytes" 'curl -s -b $t/a "$u/Book/DownloadFile?name=Jalalayn" | cmp -s - $t/big.pdf'
check "a taken name is refused" 'up a Riyad 3 Hadees Nawawi small.pdf | grep -q "^404 "'
check "a member may not upload" 'go m -d "username=amina&password=pw1" $u/Home/Check > /dev/null &&
  up m Other 1 Quran Someone small.pdf | grep -q "302 .*/Home/log?ReturnUrl"'
check "a download may not leave Files" 'go a "$u/Book/DownloadFile?name=../Web.config" | grep -q "^404 "'
check "a GET deletes nothing; Delete deletes the book and leaves the other" 'go a "$u/Book/DeleteBook?name=Jalalayn" | grep -q "^404 " &&
  tok=$(go a $u/Book/IndexBook | grep -om1 "value=\"[^\"]*\" /><button" | cut -d\" -f2) &&
  go a -d "name=Jalalayn&__RequestVerificationToken=$tok" $u/Book/DeleteBook > $t/d && grep -q "<td>Riyad</td>" $t/d && ! grep -q Jalalayn $t/d'

for c in Quran:Tafsir:Riyad Hadees:Riyad:Tafsir; do
  IFS=: read page own other <<< $c
  check "Book/$page lists its own books only" 'go m $u/Book/$page > $t/c && grep -q "<td>$own</td>" $t/c && ! grep -q "<td>$other</td>" $t/c'
done
check "a search asks Book/getData for the name" 'go m -d name=Riyad $u/Search/result > $t/s && grep -q "data-name=\"Riyad\"" $t/s && grep -q "/Book/getData?name=" $t/s'

kill $server; wait $server
[ $failed = 0 ] || tail -n 30 "$t/log"
rm -rf "$t"
echo "$passed passed, $failed failed"
[ $failed = 0 ]
