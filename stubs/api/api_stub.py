#!/usr/bin/env python3
"""Stand-in for the web API that WelneVel posts to (Api_URL); the real one can't be had here.

A small HTTP server on 127.0.0.1. Every request is a form POST with `token`, one flag
field set to "1" that names the request, and `data` (JSON). The answer is
{"data":...,"status":200,"message":""}, or, for a wrong token, an unknown request or bad
data, a status other than 200 with a message (the HTTP status itself is always 200).

Its records live in a data file of its own (JSON, read on every request, so it may be
edited while the server runs):
  {"ubicaciones": [...], "unidades_funcionales": [...], "personas": [...],
   "lockers": [...], "lockers_modulos": [...], "lockers_modulos_boxs": [...],
   "mails": [...]}
Each record holds its fields as the API sends them, plus "pc_locker" (the locker PC it
belongs to) and "modificado" ("yyyy-MM-ddTHH:mm:ss", when it last changed), which are
not sent.
- smb_ubicaciones, smb_unidades_funcionales, smb_personas, smb_lockers,
  smb_lockers_modulos, smb_lockers_modulos_boxs, data {"pPC_Locker", "pFecha_Modif_Desde"}:
  the records of that locker changed after that time.
- smb_enviarmailretiro, data {"id_entrega", "clave", "fecha", "fecha_venc", "id_cliente",
  "productos"}: records in "mails" the pickup e-mail it would send, under a new id_trans,
  and answers {"data":[{"id_trans":N}],...}.
- smb_remito_retirado, data {"pPC_Locker", "pId_Trans", "pFecha_Retiro"}: marks the e-mail
  of that id_trans collected and answers {"data":{"id_trans":N},...}; an id_trans it never
  gave answers a status other than 200.

Usage: api_stub.py --data FILE [--port 8089] [--token token-local]
"""
import argparse
import json
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs

TABLES = ('ubicaciones', 'unidades_funcionales', 'personas', 'lockers',
          'lockers_modulos', 'lockers_modulos_boxs')
HIDDEN = ('pc_locker', 'modificado')


class Api:
    def __init__(self, path, token):
        self.path = path
        self.token = token
        self.lock = threading.Lock()

    def load(self):
        with open(self.path, encoding='utf-8') as f:
            return json.load(f)

    def save(self, store):
        with open(self.path, 'w', encoding='utf-8') as f:
            json.dump(store, f, ensure_ascii=False, indent=1)

    def answer(self, form):
        """Returns (status, message, data) for one request's form fields."""
        if form.get('token') != self.token:
            return 401, 'Token invalido', []
        try:
            data = json.loads(form.get('data', ''))
        except ValueError:
            return 400, 'data no es JSON', []
        with self.lock:
            store = self.load()
            for table in TABLES:
                if form.get('smb_' + table) == '1':
                    return 200, '', self.changed(store.get(table, []), data)
            if form.get('smb_enviarmailretiro') == '1':
                return self.send_mail(store, data)
            if form.get('smb_remito_retirado') == '1':
                return self.collected(store, data)
        return 404, 'Pedido desconocido', []

    @staticmethod
    def changed(records, data):
        since = data.get('pFecha_Modif_Desde', '')
        return [{k: v for k, v in r.items() if k not in HIDDEN} for r in records
                if r.get('pc_locker') == data.get('pPC_Locker') and r.get('modificado', '') > since]

    def send_mail(self, store, data):
        mails = store.setdefault('mails', [])
        id_trans = max([m['id_trans'] for m in mails] or [0]) + 1
        mails.append(dict(data, id_trans=id_trans, retirado=None))
        self.save(store)
        return 200, '', [{'id_trans': id_trans}]

    def collected(self, store, data):
        for mail in store.get('mails', []):
            if str(mail['id_trans']) == str(data.get('pId_Trans')):
                mail['retirado'] = data.get('pFecha_Retiro')
                self.save(store)
                return 200, '', {'id_trans': mail['id_trans']}
        return 404, 'Transaccion %s inexistente' % data.get('pId_Trans'), []


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length', 0))).decode('utf-8')
        form = {k: v[0] for k, v in parse_qs(body, keep_blank_values=True).items()}
        status, message, data = self.server.api.answer(form)
        reply = json.dumps({'data': data, 'status': status, 'message': message},
                           ensure_ascii=False, separators=(',', ':')).encode('utf-8')
        self.log_message('%s -> %s', ','.join(k for k in form if k.startswith('smb_')), reply.decode('utf-8'))
        self.send_response(200)
        self.send_header('Content-Type', 'application/json; charset=utf-8')
        self.send_header('Content-Length', str(len(reply)))
        self.end_headers()
        self.wfile.write(reply)


def main():
    parser = argparse.ArgumentParser(description='Stand-in for the web API of WelneVel.')
    parser.add_argument('--data', required=True, help='the data file (JSON)')
    parser.add_argument('--port', type=int, default=8089)
    parser.add_argument('--token', default='token-local')
    args = parser.parse_args()
    server = ThreadingHTTPServer(('127.0.0.1', args.port), Handler)
    server.api = Api(args.data, args.token)
    print('API stand-in on http://127.0.0.1:%d/ with %s' % (args.port, args.data), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
