# Stands in for the host that the remote controls: it prints each key press sent to it.
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer

PORT, KEY = int(sys.argv[1]), sys.argv[2]


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        label = self.rfile.read(int(self.headers['Content-Length'])).decode()
        ok = self.headers['X-Api-Key'] == KEY
        print(('pressed ' if ok else 'refused ') + label, flush=True)
        self.send_response(204 if ok else 401)
        self.end_headers()


HTTPServer(('127.0.0.1', PORT), Handler).serve_forever()
