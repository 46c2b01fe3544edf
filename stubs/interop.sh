#!/bin/sh
# Builds the arm64 stand-in for SQLite.Interop.dll: System.Data.SQLite calls it by hashed entry names,
# so each name read from monodis becomes a jump to the function it stands for, in interop.c or libsqlite3.
# Usage: interop.sh <System.Data.SQLite.dll> <output library>
set -e
here=$(dirname "$0")
tmp=$(mktemp -d)
trap 'rm -r "$tmp"' EXIT
gcc -O2 -fPIC -c "$here/interop.c" -o "$tmp/interop.o"
{ nm -D --defined-only "$(gcc -print-file-name=libsqlite3.so)"; nm "$tmp/interop.o"; } | awk '{print $3}' > "$tmp/names"
monodis "$1" | awk '/pinvokeimpl \("SQLite.Interop.dll"/ { split($0, q, "\""); alias = q[4]; next }
  alias { match($0, /[a-z0-9_]+ \(/); print alias, substr($0, RSTART, RLENGTH - 2); alias = "" }' | sort -u -k1,1 |
  while read alias name; do
    # sqlite3_config_none and the like are typed forms of one variadic function
    case $name in *_interop) ;; *) grep -qx "$name" "$tmp/names" || name=${name%_*} ;; esac
    if grep -qx "$name" "$tmp/names"; then printf '.globl %s\n%s: b %s\n' "$alias" "$alias" "$name"; fi
  done > "$tmp/jumps.s"
gcc -shared -Wl,-soname,SQLite.Interop.dll -Wl,-z,defs -o "$2" "$tmp/interop.o" "$tmp/jumps.s" -lsqlite3
