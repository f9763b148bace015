#!/usr/bin/env bash
# Builds the library, starts the site with start.sh and checks each job through nginx and
# fastcgi-mono-server4. Ends with "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
site=http://127.0.0.1:8080
passed=0
failed=0

check()
{
    if [ "$2" = "$3" ]
    then
        passed=$((passed + 1))
    else
        failed=$((failed + 1))
        echo "FAIL: $1: got '$2', wanted '$3'"
    fi
}

dotnet build -nologo -v q || exit 1

./start.sh > run.log 2>&1 &
site_pid=$!
trap 'kill $site_pid 2>/dev/null; wait $site_pid' EXIT

# Waits up to 60 seconds for the site to answer through the FastCGI server.
for i in $(seq 60)
do
    code=$(curl -s -o /dev/null -w '%{http_code}' $site/HelloHttpHandler.ashx)
    [ "$code" != 000 ] && [ "$code" != 502 ] && break
    sleep 1
done

tmp=$(mktemp -d)

# Greeting: the body and a session cookie.
curl -s -D $tmp/head -o $tmp/body $site/HelloHttpHandler.ashx
check "greeting body" "$(cat $tmp/body)" "我是经过HelloHttpHandler处理的！"
check "session cookie" "$(grep -c '^Set-Cookie: ASP.NET_SessionId=' $tmp/head)" 1

# Captcha: a 200x60 GIF, whose code is kept in the session.
check "captcha status and type" "$(curl -s -D $tmp/gifhead -o $tmp/gif -w '%{http_code} %{content_type}' $site/ValidateCodeHttpHandler.ashx)" "200 image/gif"
check "captcha header" "$(head -c 3 $tmp/gif) $(od -An -tu2 -j6 -N4 $tmp/gif | xargs)" "GIF 200 60"
check "captcha session cookie" "$(grep -c '^Set-Cookie: ASP.NET_SessionId=' $tmp/gifhead)" 1

# Routing: the last path segment picks a concrete handler; anything else is a 404.
for path in /any/folder/HelloHttpHandler.ashx:200 /Class1.ashx:404 /MyHttpHandlerFactory.ashx:404 /Nope.ashx:404
do
    check "${path%:*}" "$(curl -s -o /dev/null -w '%{http_code}' $site${path%:*})" "${path#*:}"
done

rm -rf $tmp
echo "$passed passed, $failed failed"
[ $failed -eq 0 ]
