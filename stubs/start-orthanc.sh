#!/usr/bin/env bash
# Starts Debian's Orthanc in the background as the test PACS (DICOM 11112, AE MELRANIX) and WADO
# server (HTTP 8080, /wado), on this machine only, and waits until it answers.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
if ! curl -sf http://127.0.0.1:8080/system >/dev/null; then
  mkdir -p /tmp/melranix-orthanc
  nohup Orthanc "$here/orthanc.json" >/tmp/melranix-orthanc/orthanc.log 2>&1 &
fi
for _ in $(seq 60); do
  curl -sf http://127.0.0.1:8080/system >/dev/null && exit 0
  sleep 1
done
echo "Orthanc did not answer; see /tmp/melranix-orthanc/orthanc.log" >&2
exit 1
