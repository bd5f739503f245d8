#!/usr/bin/env python3
"""Stand-in for the central admin server that the agent reports to and takes its tasks from
(FMServer through the client AMServer.AMService, UploadFiCollectInfo).

    python3 amserver.py PORT RECEIVED_DIR [TASKS_FILE]

Listens on http://127.0.0.1:PORT and serves
  /AmService/AmService.asmx   SOAP 1.1: InformInventory, NotifyScannerStatus, FindAllTask,
                              GetServerInfo, NotifyResult (answer: a return code and a message)
  /AmService/Download.aspx?mac=&type=&id=            the package of that task (GET)
  /AmService/FiCollectInfoUpload.aspx?uniqueid=&md5= a collected-info file (multipart POST)
Each call is kept in RECEIVED_DIR, one file per call (an upload as the bytes received).
TASKS_FILE (default tasks.txt next to this file, read anew on every call) gives the state, the
server information and the tasks; it describes its own format.
Return codes are read as AMUtil.ServiceCode does: the low 16 bits signed are the code, the top
bit says the agent may retry. The pages answer an error with the header
X-iScannerCentricManager: "<hex return code> <message>".
"""
import email.parser, email.policy, hashlib, os, sys, threading
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs
from xml.sax.saxutils import escape

NS = 'urn:CentralAdminAgent:AmService'
SOAP = 'http://schemas.xmlsoap.org/soap/envelope/'
RETRY = 0x80000000
CODE_NOT_REGISTERED = 0x0001FFFF  # -1: pages: the agent is not registered (authentication)
CODE_INVALID = 0x0001FFFE         # -2: what was sent is not what the call takes
CODE_NOT_FOUND = 0x0001FFFC       # -4: no such task or package
CODE_UNMANAGED = 0x0001FFF8       # -8: service: the agent is not registered (unmanaged)
CODE_BUSY = RETRY | 0x0001FFF7    # -9, retryable: the server is busy
CODE_MAINTENANCE = 0x0001FFF6     # -10: the server is in maintenance
# state in the tasks file: (service code, page code, message, page HTTP status)
STATE_CODES = {'unregistered': (CODE_UNMANAGED, CODE_NOT_REGISTERED, 'Not registered', 403),
               'busy': (CODE_BUSY, CODE_BUSY, 'Server busy', 503),
               'maintenance': (CODE_MAINTENANCE, CODE_MAINTENANCE, 'In maintenance', 503)}

port, received = int(sys.argv[1]), sys.argv[2]
tasks_file = os.path.abspath(sys.argv[3] if len(sys.argv) > 3 else os.path.join(os.path.dirname(__file__), 'tasks.txt'))
seq, seq_lock = [0], threading.Lock()


def signed(rc):
    return rc - (1 << 32) if rc & RETRY else rc


def md5_of(path):
    with open(path, 'rb') as f:
        return hashlib.md5(f.read()).hexdigest()


def read_tasks():
    """state, server information lines and tasks (type, id, idString, package path, options)."""
    state, info, tasks = 'ok', [], []
    with open(tasks_file, encoding='utf-8') as f:
        for line in f:
            word = line.split('#', 1)[0].split(None, 1)
            if not word:
                continue
            if word[0] == 'state':
                state = word[1].strip()
            elif word[0] == 'info':
                info.append(word[1].strip())
            elif word[0] == 'task':
                t = word[1].split(None, 4)
                tasks.append((int(t[0]), int(t[1]), t[2], os.path.join(os.path.dirname(tasks_file), t[3]),
                              t[4].strip() if len(t) > 4 else ''))
    return state, info, tasks


def keep(call, text=None, data=None, name=''):
    """Writes one received call into RECEIVED_DIR as NNNN-<call>[-name] (.txt for text)."""
    with seq_lock:
        seq[0] += 1
        n = seq[0]
    os.makedirs(received, exist_ok=True)
    path = os.path.join(received, '%04d-%s%s' % (n, call, '-' + name.replace('/', '_') if name else ''))
    with open(path + ('.txt' if data is None else ''), 'wb') as f:
        f.write(text.encode('utf-8') if data is None else data)


def key_values(lines, key):
    """The lines are Key=Value lines and one of them is key=: else the code for invalid data."""
    return 0 if lines and all('=' in s for s in lines) and any(s.startswith(key + '=') for s in lines) else CODE_INVALID


def soap_call(name, args):
    """Answers one service call: (return code, message, out arrays in the order of the client)."""
    state, info, tasks = read_tasks()
    if state == 'busy' or (state in STATE_CODES and name != 'GetServerInfo'):
        return STATE_CODES[state][0], STATE_CODES[state][2], []
    if name == 'GetServerInfo':
        return 0, 'OK', [('serverInfo', 'string', info)]
    if name == 'FindAllTask':
        if not args.get('uniqueID'):
            return CODE_INVALID, 'uniqueID is missing', []
        return len(tasks), '%d task(s)' % len(tasks), [
            ('releaseType', 'int', [str(t[0]) for t in tasks]), ('releaseId', 'int', [str(t[1]) for t in tasks]),
            ('idString', 'string', [t[2] for t in tasks]), ('md5', 'string', [md5_of(t[3]) for t in tasks]),
            ('options', 'string', [t[4] for t in tasks])]
    if name == 'InformInventory':
        rc = key_values(args.get('inventory'), 'unique')
    elif name == 'NotifyScannerStatus':
        rc = key_values(args.get('scannerStatusInfo'), 'uniqueId')
    elif name == 'NotifyResult':
        rc = key_values(args.get('result'), 'result') if args.get('uniqueID') else CODE_INVALID
    else:
        raise ValueError('Unknown method ' + name)
    return rc, 'OK' if rc == 0 else 'Invalid data', []


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def answer(self, status, body=b'', ctype='text/plain', code=None, message=''):
        self.send_response(status)
        if code is not None:
            self.send_header('X-iScannerCentricManager', '%08X %s' % (code, message))
        self.send_header('Content-Type', ctype)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def page_error(self, call, text, code, message, status):
        keep(call, text + 'answer: %d %08X %s\n' % (status, code, message))
        self.answer(status, message.encode(), code=code, message=message)

    def do_GET(self):
        url = urlsplit(self.path)
        if url.path.lower() != '/amservice/download.aspx':
            return self.answer(404, b'Not found')
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        text = 'call: Download\nmac: %s\ntype: %s\nid: %s\n' % (q.get('mac'), q.get('type'), q.get('id'))
        state, info, tasks = read_tasks()
        if state in STATE_CODES:
            return self.page_error('Download', text, *STATE_CODES[state][1:])
        if not q.get('mac'):
            return self.page_error('Download', text, CODE_INVALID, 'mac is missing', 400)
        found = [t for t in tasks if (str(t[0]), str(t[1])) == (q.get('type'), q.get('id')) and os.path.isfile(t[3])]
        if not found:
            return self.page_error('Download', text, CODE_NOT_FOUND, 'No such package', 404)
        with open(found[0][3], 'rb') as f:
            data = f.read()
        keep('Download', text + 'answer: 200 %s (%d bytes, md5 %s)\n' % (found[0][3], len(data), hashlib.md5(data).hexdigest()))
        self.answer(200, data, 'application/octet-stream')

    def do_POST(self):
        url = urlsplit(self.path)
        body = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        if url.path.lower() == '/amservice/amservice.asmx':
            return self.soap(body)
        if url.path.lower() != '/amservice/ficollectinfoupload.aspx':
            return self.answer(404, b'Not found')
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        text = 'call: FiCollectInfoUpload\nuniqueid: %s\nmd5: %s\n' % (q.get('uniqueid'), q.get('md5'))
        state = read_tasks()[0]
        if state in STATE_CODES:
            return self.page_error('FiCollectInfoUpload', text, *STATE_CODES[state][1:])
        msg = email.parser.BytesParser(policy=email.policy.HTTP).parsebytes(
            b'Content-Type: ' + self.headers.get('Content-Type', '').encode() + b'\r\n\r\n' + body)
        files = [p for p in msg.iter_parts() if p.get_filename()] if msg.is_multipart() else []
        if not q.get('uniqueid') or not files:
            return self.page_error('FiCollectInfoUpload', text, CODE_INVALID, 'uniqueid or file is missing', 400)
        data = files[0].get_payload(decode=True)
        if hashlib.md5(data).hexdigest() != q.get('md5'):
            return self.page_error('FiCollectInfoUpload', text + 'received md5: %s\n' % hashlib.md5(data).hexdigest(),
                                   CODE_INVALID, 'MD5 differs', 400)
        keep('FiCollectInfoUpload', data=data, name=os.path.basename(q['uniqueid']) + '-' + os.path.basename(files[0].get_filename()))
        self.answer(200, b'OK')

    def soap(self, body):
        try:
            call = ET.fromstring(body).find('{%s}Body' % SOAP)[0]
            if not call.tag.startswith('{%s}' % NS):
                raise ValueError('Unknown namespace in ' + call.tag)
            name = call.tag[len(NS) + 2:]
            args = {a.tag[len(NS) + 2:]: ([s.text or '' for s in a] if len(a) else a.text or '') for a in call}
            text = 'call: %s\n' % name + ''.join(
                '%s:\n%s' % (k, ''.join('  %s\n' % s for s in v)) if isinstance(v, list) else '%s: %s\n' % (k, v)
                for k, v in args.items())
            rc, message, outs = soap_call(name, args)
        except Exception as e:
            keep('SoapFault', 'request:\n%s\nfault: %s\n' % (body.decode('utf-8', 'replace'), e))
            fault = '<soap:Fault><faultcode>soap:Client</faultcode><faultstring>%s</faultstring></soap:Fault>' % escape(str(e))
            return self.answer(500, self.envelope(fault), 'text/xml; charset=utf-8')
        keep(name, text + 'answer: %08X %s\n' % (rc, message) + ''.join('%s: %s\n' % (o[0], ', '.join(o[2])) for o in outs))
        xml = '<%sResponse xmlns="%s"><%sResult>%d</%sResult>' % (name, NS, name, signed(rc), name)
        xml += ''.join('<%s>%s</%s>' % (o[0], ''.join('<%s>%s</%s>' % (o[1], escape(v), o[1]) for v in o[2]), o[0]) for o in outs)
        xml += '<message>%s</message></%sResponse>' % (escape(message), name)
        self.answer(200, self.envelope(xml), 'text/xml; charset=utf-8')

    @staticmethod
    def envelope(content):
        return ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s"><soap:Body>%s'
                '</soap:Body></soap:Envelope>' % (SOAP, content)).encode('utf-8')


server = ThreadingHTTPServer(('127.0.0.1', port), Handler)
print('amserver: listening on http://127.0.0.1:%d, tasks %s, received %s' % (port, tasks_file, received), flush=True)
server.serve_forever()
