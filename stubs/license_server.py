#!/usr/bin/env python3
"""Stand-in for the product's online licence server, which these sources do not hold.

LicenseSetting (MainForm.TryServerUnregist) asks it to release a licence with
GET <LicenseServer Dir>unregist?AppNumber=..&AppVersion=..&ProductKey=..&InstallCode=..
This stand-in listens on 127.0.0.1 at the port it is given, prints each request line it gets,
and refuses every request: it never answers OK, so no licence is released through it.

usage: python3 stubs/license_server.py [port]   (default 8765, as LicenseSetting.config names)
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class RefusingHandler(BaseHTTPRequestHandler):
    def do_GET(self):
        print(self.requestline, flush=True)
        body = b"NG"
        self.send_response(403)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
    HTTPServer(("127.0.0.1", port), RefusingHandler).serve_forever()
