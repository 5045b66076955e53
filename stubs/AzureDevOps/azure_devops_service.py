# Stand-in for the Azure DevOps work item service, on loopback: POST
# /{organisation}/{project}/_apis/wit/workitems/${type} with a JSON patch document creates the work
# item, keeps it as FOLDER/{id}.json and answers it with its new id.
# Usage: python3 azure_devops_service.py PORT FOLDER
import http.server
import json
import os
import socket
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
        parts = urllib.parse.unquote(urllib.parse.urlparse(self.path).path).split('/')
        fields = {'System.TeamProject': parts[2], 'System.WorkItemType': parts[-1].lstrip('$')}
        for op in json.loads(body):
            fields[op['path'][len('/fields/'):]] = op.get('value')
        if not fields.get('System.Title'):
            return self.answer(400, {'message': 'System.Title is required'})
        item = {'id': len(os.listdir(folder)) + 1, 'rev': 1, 'fields': fields}
        with open(os.path.join(folder, '%d.json' % item['id']), 'w') as f:
            json.dump(item, f)
        self.answer(200, item)


# Listen on every address of localhost (IPv4 and IPv6).
for family, _, _, _, address in socket.getaddrinfo('localhost', port, type=socket.SOCK_STREAM):
    server_class = type('Server', (http.server.ThreadingHTTPServer,), {'address_family': family})
    threading.Thread(target=server_class(address, Handler).serve_forever, daemon=True).start()
threading.Event().wait()
