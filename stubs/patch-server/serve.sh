#!/usr/bin/env bash
# Stand-in for the game's patch server: writes manifest.txt (md5, size, path) from the game files
# under this folder and serves them on 127.0.0.1, port 8080 unless the first argument gives another.
set -e
cd "$(dirname "$0")"
find . -type f ! -name serve.sh ! -name manifest.txt ! -name backdrop.jpg | sed 's|^\./||' | sort |
  while IFS= read -r path; do echo "$(md5sum < "$path" | cut -d' ' -f1) $(stat -c %s "$path") $path"; done > manifest.txt
exec python3 -m http.server "${1:-8080}" --bind 127.0.0.1
