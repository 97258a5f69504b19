#!/usr/bin/env python3
# Stand-in for SendGrid's old web API v1 (https://sendgrid.com/api/), which the filtering
# panel downloads five suppression lists from (DownloadSendgrid* in src/frmMain.Workbook.cs, frmMain.Downloads.cs).
# Serves <list>.get.xml on 127.0.0.1 from DIR/<list>.txt (one address per line).
import argparse
import os
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit
from xml.sax.saxutils import escape

# list name -> record element the program's parser closes a record on
RECORDS = {
    "blocks": "block",
    "bounces": "bounce",
    "invalidemails": "invalidemail",
    "spamreports": "spamreport",
    "unsubscribes": "unsubscribe",
}

# DownloadSendgridBlocked looks for <message>, the other four for <error>, so the reply has both.
ERROR_XML = ("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n"
             "<result><message>error</message>"
             "<errors><error>Bad username / password</error></errors></result>\n")


def list_xml(name, data_dir):
    path = os.path.join(data_dir, name + ".txt")
    addresses = []
    if os.path.exists(path):
        with open(path, encoding="utf-8") as f:
            addresses = [line.strip() for line in f if line.strip()]
    record = RECORDS[name]
    lines = ["<?xml version=\"1.0\" encoding=\"UTF-8\"?>", "<%s>" % name]
    for address in addresses:
        lines.append("<%s><email>%s</email><status>5.0.0</status><reason>stand-in %s</reason>"
                     "<created>2013-01-01 00:00:00</created></%s>"
                     % (record, escape(address), record, record))
    lines.append("</%s>" % name)
    return "\n".join(lines) + "\n"


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        name = url.path.removeprefix("/api/").removesuffix(".get.xml")
        if name not in RECORDS or url.path != "/api/%s.get.xml" % name:
            self.send_error(404)
            return
        query = parse_qs(url.query)
        if query.get("api_user") == [self.server.user] and query.get("api_key") == [self.server.key]:
            body = list_xml(name, self.server.data_dir)
        else:
            body = ERROR_XML
        data = body.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


def main():
    parser = argparse.ArgumentParser(description="SendGrid web API v1 stand-in (loopback only)")
    parser.add_argument("--port", type=int, default=8025)
    parser.add_argument("--user", required=True)
    parser.add_argument("--key", required=True)
    parser.add_argument("--data", required=True, help="folder with blocks.txt, bounces.txt, ...")
    args = parser.parse_args()
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.user, server.key, server.data_dir = args.user, args.key, args.data
    print("SendGrid stand-in on http://127.0.0.1:%d/api/" % args.port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
