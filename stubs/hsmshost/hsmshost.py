#!/usr/bin/env python3
"""Stand-in for an HSMS host: an active HSMS-SS connection to CALLANOR's passive server (HSMS START).

Usage: hsmshost.py IP [PORT [SECONDS]]      (PORT 5000, as CALLANOR listens; SECONDS: until Ctrl-C)
Connects, selects, sends a linktest and a data message of its own (S10F3 terminal text, no reply
expected), then answers each primary the equipment sends with W (the manual send buttons) with
its secondary, SxF(y+1) <B 0x00> and the same system bytes, sends a linktest every 5 s and, at
the end, separate. Prints every message in and out: 'in S1F1 W 00000001 -' (body as SML-ish text).
"""
import signal, socket, struct, sys, time

FORMATS = {0o10: 'B', 0o11: 'BOOLEAN', 0o20: 'A', 0o30: 'I8', 0o31: 'I1', 0o32: 'I2', 0o34: 'I4', 0o40: 'F8',
           0o44: 'F4', 0o50: 'U8', 0o51: 'U1', 0o52: 'U2', 0o54: 'U4'}
CODES = {'B': 'B', 'BOOLEAN': '?', 'I8': 'q', 'I1': 'b', 'I2': 'h', 'I4': 'i', 'F8': 'd', 'F4': 'f',
         'U8': 'Q', 'U1': 'B', 'U2': 'H', 'U4': 'I'}


def item(data, pos=0):
    """One SECS-II item from data[pos:] as text; returns (text, next position)."""
    fmt, n = data[pos] >> 2, data[pos] & 3
    length = int.from_bytes(data[pos + 1:pos + 1 + n], 'big')
    pos += 1 + n
    if fmt == 0:
        parts = []
        for _ in range(length):
            text, pos = item(data, pos)
            parts.append(text)
        return '<L %s>' % ' '.join(parts), pos
    name, raw = FORMATS.get(fmt, '?%o' % fmt), data[pos:pos + length]
    if name == 'A':
        return '<A "%s">' % raw.decode('latin-1'), pos + length
    code = CODES.get(name, 'B')
    values = struct.unpack('>%d%s' % (length // struct.calcsize(code), code), raw)
    return '<%s %s>' % (name, ' '.join(('0x%02X' % v) if name == 'B' else str(v) for v in values)), pos + length


def ascii_item(text):
    return bytes([0o20 << 2 | 1, len(text)]) + text.encode()


class Host:
    def __init__(self, ip, port):
        self.sock = socket.create_connection((ip, port), timeout=10)
        self.system = 0

    def send(self, stype, sb=None, s=0, f=0, w=False, body=b'', session=0xFFFF):
        if sb is None:
            self.system += 1
            sb = self.system
        header = struct.pack('>HBBBBI', session, s | (0x80 if w else 0), f, 0, stype, sb)
        self.sock.sendall(struct.pack('>I', 10 + len(body)) + header + body)
        if stype == 0:
            print('out S%dF%d%s %08X %s' % (s, f, ' W' if w else '', sb, item(body)[0] if body else '-'), flush=True)
        return sb

    def receive(self, timeout):
        """One frame (header, body), or None when nothing comes in time; EOFError when the link closes."""
        self.sock.settimeout(timeout)
        try:
            length = struct.unpack('>I', self.exactly(4))[0]
        except socket.timeout:
            return None
        self.sock.settimeout(10)
        frame = self.exactly(length)
        return struct.unpack('>HBBBBI', frame[:10]), frame[10:]

    def exactly(self, n):
        data = b''
        while len(data) < n:
            chunk = self.sock.recv(n - len(data))
            if not chunk:
                raise EOFError('link closed by the equipment')
            data += chunk
        return data

    def control(self, stype, expect):
        sb = self.send(stype)
        while True:
            got = self.receive(10)
            if got is None:
                sys.exit('no reply to control message %d' % stype)
            (session, b2, b3, ptype, rtype, rsb), body = got
            if rtype == expect and rsb == sb:
                return b3
            self.handle(got)

    def handle(self, got):
        (session, b2, b3, ptype, stype, sb), body = got
        if stype == 5:
            self.send(6, sb)
            print('linktest from the equipment answered', flush=True)
        elif stype == 9:
            raise EOFError('separate from the equipment')
        elif stype == 0:
            s, f, w = b2 & 0x7F, b3, bool(b2 & 0x80)
            print('in S%dF%d%s %08X %s' % (s, f, ' W' if w else '', sb, item(body)[0] if body else '-'), flush=True)
            if w and f % 2 == 1:
                self.send(0, sb, s, f + 1, body=bytes([0o10 << 2 | 1, 1, 0]), session=session)


def main():
    ip = sys.argv[1]
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 5000
    end = time.time() + float(sys.argv[3]) if len(sys.argv) > 3 else None
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    host = Host(ip, port)
    print('connected to %s:%d' % (ip, port), flush=True)
    status = host.control(1, 2)
    print('select %s' % ('accepted' if status == 0 else 'refused (%d)' % status), flush=True)
    host.control(5, 6)
    print('linktest answered', flush=True)
    text = 'hello from hsmshost'
    host.send(0, None, 10, 3, body=bytes([1, 2, 0o10 << 2 | 1, 1, 0]) + ascii_item(text), session=0)
    next_linktest = time.time() + 5
    try:
        while end is None or time.time() < end:
            got = host.receive(0.2)
            if got:
                host.handle(got)
            if time.time() >= next_linktest:
                host.control(5, 6)
                next_linktest = time.time() + 5
        host.send(9)
        print('separated', flush=True)
    except EOFError as error:
        print(error, flush=True)
    except (KeyboardInterrupt, SystemExit):
        host.send(9)
        print('separated', flush=True)
    host.sock.close()


if __name__ == '__main__':
    main()
