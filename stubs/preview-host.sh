#!/bin/sh
# Stand-in for Windows' Display Properties dialog in its preview part: opens a plain X window
# (xmessage) and starts the screen saver inside it with /p <its window id>. The saver ends by
# itself once that window is closed (for example: kill the xmessage process).
# Usage: stubs/preview-host.sh [path/to/CombatTraining.exe]
exe=${1:-"$(dirname "$0")/../src/bin/Release/net48/CombatTraining.exe"}
title="Combat Training preview $$"
xmessage -title "$title" -geometry 320x240 "" &
echo "Host window: xmessage, process $! (kill $! closes it)."
host=$(xdotool search --sync --name "$title" | head -n 1)
exec mono "$exe" /p "$host"
