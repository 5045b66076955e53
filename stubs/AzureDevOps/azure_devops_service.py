# Stand-in for the Azure DevOps work item service, on loopback: POST
# /{organisation}/{project}/_apis/wit/workitems/${type} with a JSON patch document creates the work
# item, keeps it as FOLDER/{id}.json and answers it with its new id.
# Usage: python3 azure_devops_service.py PORT FOLDER
import http.server
import json
import os
import socket
import re
import sys
import threading
import urllib.parse

port, folder = int(sys.argv[1]), sys.argv[2]
os.makedirs(folder, exist_ok=True)


class Handler(http.server.BaseHTTPRequestHandler):
    def answer(self, status, item):
        body = json.dumps(item).encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', 'application/json; charset=utf-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        path = urllib.parse.unquote(urllib.parse.urlparse(self.path).path)
        match = re.fullmatch(r'/([^/]+)/([^/]+)/_apis/wit/workitems/\$([^/]+)', path)
        if not match:
            return self.answer(404, {'message': 'No route for ' + path})
        if not self.headers.get('Authorization', '').startswith('Basic '):
            return self.answer(401, {'message': 'Access denied'})
        if not self.headers.get('Content-Type', '').startswith('application/json-patch+json'):
            return self.answer(415, {'message': 'Expected application/json-patch+json'})
        fields = {'System.TeamProject': match.group(2), 'System.WorkItemType': match.group(3)}
        for op in json.loads(body):
            if op.get('op') != 'add' or not op.get('path', '').startswith('/fields/'):
                return self.answer(400, {'message': 'Unsupported operation %r' % op})
            fields[op['path'][len('/fields/'):]] = op.get('value')
        if not fields.get('System.Title'):
            return self.answer(400, {'message': 'TF401320: Rule Error for field Title. Error code: Required.'})
        item = {'id': len(os.listdir(folder)) + 1, 'rev': 1, 'fields': fields}
        with open(os.path.join(folder, '%d.json' % item['id']), 'w') as f:
            json.dump(item, f)
        self.answer(200, item)


# Listen on every address of localhost (IPv4 and IPv6).
for family, _, _, _, address in socket.getaddrinfo('localhost', port, type=socket.SOCK_STREAM):
    server_class = type('Server', (http.server.ThreadingHTTPServer,), {'address_family': family})
    threading.Thread(target=server_class(address, Handler).serve_forever, daemon=True).start()
threading.Event().wait()
