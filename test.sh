#!/bin/bash
cd "$(dirname "$0")"
rm -f src/App_Data/Kodlarim.db /tmp/jar*
./run.sh > /tmp/kodlarim.log 2>&1 &
h=http://127.0.0.1:8080 u=/Post/1/hello-world p=0 f=0
P=$h$u
until curl -sf -o /dev/null $h || ((i++ > 300)); do sleep 1; done
ok() { if [ $? = 0 ]; then ((++p)); else ((++f)); echo "FAIL: $1"; fi; }
g() { curl -s -b /tmp/jar$1 -c /tmp/jar$1 -e $P "${@:3}" $h$2 | tr -d '\n'; }
body() { b=$(g 0 $1); echo "${b%%<h3>*}"; }
s() { curl -s -o /dev/null -w '%{http_code}%{redirect_url} ' $h$1; }
values() { g $1 $u | grep -o 'value="[^"]*' | cut -c8-; }
db() { sqlite3 src/App_Data/Kodlarim.db "SELECT $1 FROM Comments WHERE $2"; }
send() { g $1 /Post/_$2Comment -d "$t=$v&$3"; }

b=$(g 0 /) l=${b#*Last commented} m=${b#*Most commented}
[[ ${b%%<h3>*} == *Tips*Hello* && $b != *Draft* ]]; ok "post list"
[[ ${l%%Most*} == *Tips*Hello* ]]; ok "last commented"
[[ $m == *Hello*Tips* && $m != *Hello*Hello* ]]; ok "most commented"
[[ $(s /Post/Details/1; s /Post/3/draft; s /Post/Details) == "302$P 404 400 " &&
  $(body $u) == *"<h1>Hello World</h1>"*"first post of the blog"* ]]; ok "post page"
a=$(body /Post/Search?keyword=Tips) c=$(body /Post/Search?keyword=blog)
[[ $a == *Tips* && $c == *Hello* && $c != *Tips* && $c != *Draft* ]]; ok "search"
c=$(body $u)
[[ $c == *Nice*Great* ]]; ok "comment list"
t=__RequestVerificationToken v=$(values 0)
[[ $(send 0 New commentText=Hi) == *"Please login"* ]]; ok "comment needs sign-in"
g 1 /Account/Login -d userName=ali >/dev/null
v=($(values 1))
[[ $(send 1 New commentText=+) == *"can not be empty"* ]]; ok "empty comment"
[[ $(send 1 New commentText=Mine) == *"has been sent"* && $(body $u) != *Mine* &&
  $(db "Post_PostId, ApplicationUser_Id, StatusId" "Text = 'Mine'") == "1|1|3" ]]; ok "send comment"
[[ $(send 1 Edit "commentId=${v[1]}&postedDateTime=${v[2]}&commentText=Changed") == *"has been changed"* &&
  $(db "Text, StatusId, EditedDateTime IS NOT NULL" "CommentId = ${v[1]}") == "Changed|4|1" ]]; ok "edit comment"
[[ $(g 1 /Post/_DeleteComment -d commentId=${v[9]}) != *deleted* && $(send 1 Delete commentId=${v[9]}) == *"has been deleted"* &&
  -z $(db 1 "CommentId = ${v[9]}") ]]; ok "delete comment"
[[ $(send 1 Edit "commentId=4&commentText=X"; send 1 Delete commentId=4; db Text "CommentId = 4") == Error*Useful ]]
ok "others' comments stay"

kill %1; wait
echo "$p passed, $f failed"
[ $f = 0 ]
