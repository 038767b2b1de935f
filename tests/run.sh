#!/usr/bin/env bash
# Tests of the installer's jobs, run as a user runs them: each case starts stubs/windows-pc.sh on a
# fresh FOLDER under Xvfb and drives the window with xdotool. Build first: dotnet build src -c Release
set -u
top=$(cd "$(dirname "$0")/.." && pwd)
passed=0 failed=0

# A copy of the start script and the build that a user who is not root can read too.
work=$(mktemp -d)
chmod 755 "$work"
cp -r "$top/stubs" "$work/"
mkdir -p "$work/src/bin/Release" "$work/pcs"
cp -r "$top/src/bin/Release/net48" "$work/src/bin/Release/"
chmod 1777 "$work/pcs"

Xvfb -displayfd 3 -nolisten tcp -screen 0 1024x768x24 3>"$work/display" 2>/dev/null &
xvfb=$!
trap 'kill $xvfb 2>/dev/null; rm -rf "$work"' EXIT
for _ in $(seq 50); do [ -s "$work/display" ] && break; sleep 0.1; done
export DISPLAY=":$(cat "$work/display")"

# until SECONDS COMMAND...: retries COMMAND every 0.2 s, for at most SECONDS.
until_ok() {
    local end=$((SECONDS + $1)); shift
    until "$@"; do
        [ $SECONDS -lt $end ] || return 1
        sleep 0.2
    done
}
shown() { xdotool search --onlyvisible --name "^$1\$" >/dev/null; }
hidden() { ! shown "$1"; }
exited() { ! kill -0 "$pid" 2>/dev/null; }

# start NAME [USER]: starts the installer on the PC NAME, as USER's uid when given.
start() {
    pc="$work/pcs/$1"
    local as=()
    [ -z "${2:-}" ] || as=(setpriv --reuid="$2" --regid="$2" --clear-groups)
    "${as[@]}" "$work/stubs/windows-pc.sh" "$pc" >>"$work/log" 2>&1 &
    pid=$!
}

# keys TITLE KEY...: focuses the window titled TITLE once it shows, then presses the keys.
keys() {
    local title=$1; shift
    until_ok 30 shown "$title" || { echo "  no window \"$title\""; return 1; }
    xdotool windowfocus "$(xdotool search --onlyvisible --name "^$title\$" | head -1)" sleep 0.3 key "$@"
}

# answer TITLE: closes the message box TITLE, after which the installer must exit.
answer() { keys "$1" Return && until_ok 30 exited || { echo "  still running after \"$1\""; return 1; }; }

# install NAME [tick]: installs on the PC NAME, ticking "Desktop Shortcut?" when asked.
install() {
    start "$1"
    if [ "${2:-}" = tick ]; then
        keys "Portal Installer x64 - Install" Tab Tab space shift+Tab space || return 1
    else
        keys "Portal Installer x64 - Install" Tab space || return 1
    fi
    answer "Installation Complete"
}

uninstall() { start "$1" && keys "Portal Installer x64 - Uninstall" Tab space && answer "Uninstallation Complete"; }

borland='C:\Program Files (x86)\Common Files\Borland Shared\'
portal='C:\Program Files\Portal\'
key="registry/LocalMachine/software"
media="$top/stubs/media"

# value KEY NAME VALUE: the registry key KEY (under HKLM\SOFTWARE) holds the string NAME = VALUE.
value() { tr '\n' ' ' <"$pc/$key/$1/values.xml" | grep -qF "<value name=\"$2\" type=\"string\">$3</value>"; }

check() { "$@" || { echo "  failed: $*"; return 1; }; }
absent() { for path; do check test ! -e "$pc/$path" || return 1; done; }
nothing_installed() { absent "$borland" "$portal" 'C:\PDOXUSRS.NET' home/Desktop/Portal.lnk "$key/portal" "$key/wow6432node/borland"; }

test_start_offers_install_and_cancel_changes_nothing() {
    start fresh
    until_ok 30 shown "Portal Installer x64 - Install" && until_ok 5 shown "Desktop Shortcut\\?" &&
        keys "Portal Installer x64 - Install" space && until_ok 30 exited && nothing_installed
}

test_start_offers_uninstall_with_marker() {
    install marked && start marked &&
        until_ok 30 shown "Portal Installer x64 - Uninstall" && check hidden "Desktop Shortcut\\?" &&
        keys "Portal Installer x64 - Uninstall" space && until_ok 30 exited
}

test_start_aborts_without_64_bit_folder() {
    start first && keys "Portal Installer x64 - Install" space && until_ok 30 exited &&
        rmdir "$pc/C:\\Program Files (x86)" && start first && answer "Abort" && nothing_installed
}

test_start_aborts_for_non_administrator() {
    start user 65534 && answer "Abort" && nothing_installed
}

test_install_with_shortcut() {
    install ticked tick || return 1
    check cmp -s "$pc/$borland/placeholder.txt" "$media/Borland Shared/placeholder.txt" &&
        check cmp -s "$pc/$borland/BDE/placeholder.txt" "$media/Borland Shared/BDE/placeholder.txt" &&
        check cmp -s "$pc/$portal/placeholder.txt" "$media/Portal/placeholder.txt" &&
        check cmp -s "$pc/C:\\PDOXUSRS.NET" "$media/PDOXUSRS.NET" &&
        check cmp -s "$pc/home/Desktop/Portal.lnk" "$media/Portal.lnk" &&
        check value "wow6432node/borland/blw32" BLAPIPATH "$borland"BDE &&
        check value "wow6432node/borland/database engine" CONFIGFILE01 'c:\Program Files (x86)\Common Files\Borland Shared\BDE\IDAPI32.CFG' &&
        check value "wow6432node/borland/database engine/settings/drivers/paradox/table create" LEVEL 7 &&
        check value "wow6432node/borland/database engine/settings/system/init" "DEFAULT DRIVER" PARADOX &&
        check value portal Installed TRUE
}

test_install_without_shortcut() {
    install plain && check test -f "$pc/$portal/placeholder.txt" && absent home/Desktop/Portal.lnk
}

test_install_replaces_files_without_marker() {
    install again || return 1
    rm -r "$pc/$key/portal"
    echo old >"$pc/$portal/placeholder.txt"
    install again && check cmp -s "$pc/$portal/placeholder.txt" "$media/Portal/placeholder.txt"
}

test_uninstall_removes_everything() {
    install removed tick && uninstall removed && nothing_installed
}

# An uninstall stopped by a file in use after both folders went keeps the marker; the retry completes.
test_uninstall_retry_after_folders_removed() {
    install retried && rm -r "$pc/$borland" "$pc/$portal" && uninstall retried && nothing_installed
}

for test in $(declare -F | awk '$3 ~ /^test_/ {print $3}'); do
    if "$test"; then
        passed=$((passed + 1)); echo "ok   $test"
    else
        failed=$((failed + 1)); echo "FAIL $test"
        kill "$pid" 2>/dev/null
    fi
done
echo "$passed passed, $failed failed"
[ $failed -eq 0 ]
