#!/usr/bin/env python3
"""Stand-in for the DDNS server and the external-IP servers (no outside network here).

Answers every GET with 200 and the caller's address as the body, and appends each request
line to a log file, so a run can read what was registered.
Usage: python3 stubs/http_standin.py [port] [logfile]   (defaults: 8088, http_standin.log)
"""
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8088
LOG = sys.argv[2] if len(sys.argv) > 2 else "http_standin.log"


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        with open(LOG, "a") as log:
            log.write(self.requestline + "\n")
        body = self.client_address[0].encode()
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
