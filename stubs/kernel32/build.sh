#!/bin/sh
# Builds the kernel32 ini replacement libkernel32.so beside its source; fendania.csproj copies it to the output.
d="$(dirname "$0")"
gcc -shared -fPIC -O2 -o "$d/libkernel32.so" "$d/kernel32.c"
