# Stand-in for the log server that Melrefen.Common's SendLog posts to (/v1/error, /v1/sessions):
# keeps each posted JSON body as a file in the given folder and answers 200.
# Usage: python3 log_server.py PORT FOLDER
import http.server
import os
import socket
import sys
import threading

port, folder = int(sys.argv[1]), sys.argv[2]
os.makedirs(folder, exist_ok=True)


class Handler(http.server.BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        name = '%03d-%s.json' % (len(os.listdir(folder)) + 1, self.path.rstrip('/').split('/')[-1])
        with open(os.path.join(folder, name), 'wb') as f:
            f.write(body)
        self.send_response(200)
        self.send_header('Content-Type', 'application/json')
        self.end_headers()
        self.wfile.write(b'{}')


# Listen on every address of localhost (IPv4 and IPv6).
for family, _, _, _, address in socket.getaddrinfo('localhost', port, type=socket.SOCK_STREAM):
    server_class = type('Server', (http.server.ThreadingHTTPServer,), {'address_family': family})
    threading.Thread(target=server_class(address, Handler).serve_forever, daemon=True).start()
threading.Event().wait()
