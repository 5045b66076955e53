# Stand-in for the service selector that ObmeRia's BaseServiceSelector posts to (ServiceSelector.php):
# answers each form post (serviceType, request) with the version it was given at its start.
# Usage: python3 service_selector.py PORT SERVICETYPE.REQUEST=VERSION ...
#   e.g. python3 service_selector.py 8765 EHFBilling.PreferredVersion=3.0 PreviewChannel.IsActive=true
import http.server
import json
import sys
import urllib.parse

port = int(sys.argv[1])
versions = dict(arg.split('=', 1) for arg in sys.argv[2:])


class Handler(http.server.BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length', 0))).decode('utf-8')
        form = urllib.parse.parse_qs(body)
        key = '%s.%s' % (form.get('serviceType', [''])[0], form.get('request', [''])[0])
        version = versions.get(key)
        answer = json.dumps({'status': 'true' if version is not None else 'false', 'version': version or ''})
        self.send_response(200)
        self.send_header('Content-Type', 'application/json')
        self.end_headers()
        self.wfile.write(answer.encode('utf-8'))

    def log_message(self, *args):
        pass


http.server.HTTPServer(('127.0.0.1', port), Handler).serve_forever()
