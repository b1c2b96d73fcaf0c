#!/usr/bin/env bash
# Installs what the library needs on this machine (Mono, Xvfb, CUPS and its PDF printer), starts
# CUPS and makes the cups-pdf queue "PDF" the default printer. Runs as root, and again at no harm.
set -e
packages="mono-devel libgdiplus xvfb xauth cups printer-driver-cups-pdf"
if ! dpkg -s $packages > /dev/null 2>&1; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q $packages < /dev/null
fi
pgrep -x cupsd > /dev/null || cupsd
for i in $(seq 1 30); do
    lpstat -r 2> /dev/null | grep -q "is running" && break
    sleep 1
done
lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpoptions -d PDF > /dev/null
