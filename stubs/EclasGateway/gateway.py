#!/usr/bin/env python3
"""Stands in for the tax system's gateway (a server that commands other machines, not rebuilt).

Usage: gateway.py PORT CLIENT_ID CLIENT_SECRET DATA_DIR

Listens on 127.0.0.1:PORT and answers two calls, whatever their path:
  - a form POST with grant_type=client_credentials: a token for the client id and secret it was
    started with (JSON {"access_token": ...}); other credentials get 401;
  - a JSON POST with a Payload.RawRequestString and that token as its bearer token: the account text
    of the file in DATA_DIR named by the request without its "MFUIRN A " wrapper, as
    {"RecordMap": {"RawStringResponseRecord": [{"RawString": ...}]}}, with an empty RawString when
    there is no such file; a call without the token gets 401.
"""
import json, os, secrets, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs

port, client_id, client_secret, data_dir = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
token = secrets.token_hex(16)


class Handler(BaseHTTPRequestHandler):
    def answer(self, status, body):
        data = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode()
        if self.headers.get("Content-Type", "").startswith("application/x-www-form-urlencoded"):
            form = {k: v[0] for k, v in parse_qs(body).items()}
            if (form.get("grant_type") == "client_credentials" and form.get("client_id") == client_id
                    and form.get("client_secret") == client_secret):
                return self.answer(200, {"access_token": token, "token_type": "Bearer"})
            return self.answer(401, {"error": "invalid_client"})
        if self.headers.get("Authorization") != "Bearer " + token:
            return self.answer(401, {"error": "invalid_token"})
        request = json.loads(body)["Payload"]["RawRequestString"]
        path = os.path.join(data_dir, request.replace("MFUIRN A ", "").strip())
        text = ""
        if os.path.isfile(path):
            with open(path, newline="") as f:
                text = f.read()
        self.answer(200, {"RecordMap": {"RawStringResponseRecord": [{"RawString": text}]}})

    def log_message(self, *args):
        pass


HTTPServer(("127.0.0.1", port), Handler).serve_forever()
