#!/bin/bash
# One-time setup on Debian, as root: Mono to run the net48 program and its tests, Xvfb for the
# windows, a Japanese font, gcc for the user32 stand-in (stubs/), chmcmd (fp-utils) and xchm for the
# help file, then the local mail servers.
# The .NET SDK (dotnet) builds; it is expected on PATH.
set -eu
export DEBIAN_FRONTEND=noninteractive
PKGS="mono-runtime libmono-system-windows-forms4.0-cil libmono-system-drawing4.0-cil
  libmono-system-xml-linq4.0-cil libmono-microsoft-csharp4.0-cil libmono-i18n-cjk4.0-cil mono-devel
  xvfb xauth fonts-ipafont-gothic gcc libc6-dev fp-utils xchm"
if ! dpkg -s $PKGS >/dev/null 2>&1; then
  apt-get install -y -q --no-install-recommends $PKGS >/dev/null 2>&1 ||
    { apt-get update -q >/dev/null && apt-get install -y -q --no-install-recommends $PKGS >/dev/null; }
fi
# The local mail servers (postfix SMTP :25, dovecot POP3 :110 on 127.0.0.1) for receiving and sending.
"$(dirname "$0")/mailserver.sh"
