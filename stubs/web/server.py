# Stand-in for the web sites the program names: answers proxy and plain HTTP requests from sites/<host>/<path>.
# Usage: python3 server.py [port]   (default 8808, 127.0.0.1 only). Paths match case-insensitively, a
# directory serves index.html, queries are ignored except by the SEARCH pages, which echo them.
import html, os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, unquote, unquote_to_bytes

SITES = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'sites')
TYPES = {'.html': 'text/html', '.aspx': 'text/html', '.xml': 'text/xml', '.ico': 'image/x-icon', '.js': 'text/javascript'}
SEARCH = {('www.google.cn', '/complete/search'): 'q', ('www.baidu.com', '/s'): 'wd',
          ('www.google.com.hk', '/search'): 'q', ('www.gougou.com', '/search'): 'search'}


def arg(query, name):
    # Percent-decoding only ('+' stays '+'), UTF-8 first, else GBK bytes.
    for part in query.split('&'):
        k, _, v = part.partition('=')
        if k == name:
            b = unquote_to_bytes(v)
            try:
                return b.decode('utf-8')
            except UnicodeDecodeError:
                return b.decode('gb18030', 'replace')
    return ''


def find(host, path):
    cur = SITES
    for seg in [host] + unquote(path).split('/'):
        if seg:
            names = {n.lower(): n for n in os.listdir(cur)} if os.path.isdir(cur) else {}
            if seg.lower() not in names:
                return None
            cur = os.path.join(cur, names[seg.lower()])
    if os.path.isdir(cur):
        cur = os.path.join(cur, 'index.html')
    return cur if os.path.isfile(cur) else None


class Handler(BaseHTTPRequestHandler):
    def do_GET(self, head=False):
        u = urlsplit(self.path)
        host = (u.hostname or self.headers.get('Host', '').split(':')[0]).lower()
        field = SEARCH.get((host, u.path))
        if field:
            q = arg(u.query, field)
            if host == 'www.google.cn':
                # about_blank.cs _T_Tick2 strips 'window.google.ac.h(["<q>",[' and every '],', then splits on ' , '.
                body = 'window.google.ac.h(["%s",[%s],' % (q, ' , '.join((q + '1', q + ' 教程', q + '2')))
                ctype = 'text/javascript; charset=utf-8'
            else:
                e = html.escape(q)
                body = '<html><head><title>%s - 搜索结果</title></head><body>本地测试搜索结果：%s</body></html>' % (e, e)
                ctype = 'text/html; charset=utf-8'
            data = body.encode('utf-8')
        else:
            f = find(host, u.path)
            if not f:
                return self.send_error(404)
            with open(f, 'rb') as fh:
                data = fh.read()
            ctype = TYPES.get(os.path.splitext(f)[1].lower(), 'application/octet-stream')
            if ctype.startswith('text/'):
                try:
                    data.decode('utf-8')
                    ctype += '; charset=utf-8'
                except UnicodeDecodeError:
                    ctype += '; charset=gb2312'
        self.send_response(200)
        self.send_header('Content-Type', ctype)
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        if not head:
            self.wfile.write(data)

    def do_HEAD(self):
        self.do_GET(True)

    def log_message(self, *args):
        pass


if __name__ == '__main__':
    server = ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1]) if len(sys.argv) > 1 else 8808), Handler)
    server.handle_error = lambda *args: None
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
