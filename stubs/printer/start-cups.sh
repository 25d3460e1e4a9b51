#!/bin/sh
# Printer stand-in: the label and document printers are CUPS queue "PDF" (printer-driver-cups-pdf),
# so every print job becomes a PDF file (as root: /root/PDF, see Out in /etc/cups/cups-pdf.conf).
# Starts cupsd when it does not answer (no systemd needed), adds the queue if missing, enables it.
# Safe to run again.
set -e
export LC_ALL=C
running() { lpstat -r 2>/dev/null | grep -q "is running"; }
PPD=lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
if ! running; then
	mkdir -p /run/cups
	/usr/sbin/cupsd
fi
i=0
until running; do
	i=$((i + 1))
	[ $i -le 50 ] || { echo "cupsd does not answer" >&2; exit 1; }
	sleep 0.2
done
if ! lpstat -p PDF >/dev/null 2>&1; then
	lpadmin -p PDF -v cups-pdf:/ -m "$PPD"
fi
cupsenable PDF
cupsaccept PDF
lpstat -p PDF
