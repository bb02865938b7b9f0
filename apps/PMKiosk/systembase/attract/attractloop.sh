#!/bin/sh
# The kiosk's attract loop (AttractLoop\CommandByLanguage): runs until the kiosk stops it (a touch, media
# inserted). This plain kiosk has no attract movie; the attract screen shows while it runs.
exec sleep 86400
