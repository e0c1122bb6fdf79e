#!/usr/bin/env python3
"""Stand-in for the SC01 display board (a 480x320 touch screen with a serial port and a BLE radio).

Usage: sc01.py [--tty LINK] [--ble PORT] [--frames DIR] [--damage N] [--gap]
--tty makes a pty pair and links LINK to the end the program opens (/dev/ttyUSB<n> shows in its
COM list; any path serves a program that is given the name).
--ble serves the BLE peripheral on 127.0.0.1:PORT (0 picks a free port) in the wire protocol of
stubs/WinRT/Radio.cs; the program finds it through SC01_BLE_PERIPHERAL=127.0.0.1:PORT.
Prints "ble 127.0.0.1:PORT" and then "ready" once both are up.
It answers from what it receives, with the state it keeps:
- 0x07 is answered by 0x06; each other command line is shown on the screen and kept in its log;
- R starts a capture of the screen: DS, DN <n>, n bytes of runs (colour word as the screen's
  byte-swapped RGB565 frame buffer holds it, then a pixel count, both little-endian), DC; r stops
  it with DU. --frames writes each captured screen to DIR/capture.ppm as well.
- the rest is used over BLE (both links take it): D0* sends the log, D1* clears it; X0*3 shows the
  startup BRATETEC screen; SDLIST N<folder> lists the card; SDSTORE N<name> S<len> C<crc> stores a
  file (READY, an offset ack per 4096 bytes, the BRATETEC beacon, OK with the CRC-32 computed over
  what arrived); OTASTAYBL, OTABEGIN, OTAPOLL, OTADIAG, OTASLOT update the APP slot.
--damage N flips byte N of every stored or flashed file as it arrives (a weak link: CRC mismatch).
--gap lists the GAP service (device name, writable) and the GATT service (service changed,
indicate) before 0xABF0, as a full GATT table does; only writes to 0xABF1 reach the board.
"""
import argparse, os, socket, threading, time, tty, zlib

W, H = 480, 320
ADDRESS = '24A1607BC3D2'
NAME = 'SC01_BRATETEC'
# 3x5 glyphs for ' ' to '_', one digit per row, bit 4 the left column.
GLYPHS = ('00000 22202 55000 57575 36736 51245 25257 22000 12221 42224 05250 02720 00024 00700 00002 11244 '
          '75557 26227 71747 71717 55711 74717 74757 71111 75757 75717 02020 02024 12421 07070 42124 71202 '
          '25743 25755 65656 34443 65556 74647 74644 34553 55755 72227 11152 55655 44447 57555 65555 25552 '
          '65644 25573 65655 34716 72222 55557 55552 55575 55255 55222 71247 64446 44211 31113 25000 00007').split()
BLACK, WHITE, LIME, NAVY = 0x0000, 0xFFFF, 0x07E0, 0x0010
STRIP = [0xF800, 0x07E0, 0x001F, 0xFFE0, 0xF81F, 0x07FF]
FOLDERS = ('/sd-card/Firmware/Bratetec407', '/sd-card/Firmware/SC01')


def folder_of(name):
    for folder in FOLDERS:
        if folder.rsplit('/', 1)[1].lower() in name.lower():
            return folder
    return '/sd-card'


class Board:
    def __init__(self, frames, damage):
        self.lock = threading.RLock()
        self.frames, self.damage = frames, damage
        self.title, self.shown, self.log = 'SC01', [], []
        self.card = {}                       # folder -> {name: size}
        self.slot, self.reboot_to_app = 'AP', None
        self.note('boot ' + NAME)

    def note(self, text):
        with self.lock:
            self.log.append(time.strftime('%H:%M:%S ') + text)

    def show(self, text):
        with self.lock:
            self.shown = (self.shown + [text])[-14:]
        self.note(text)

    def screen(self):
        px = [BLACK] * (W * H)

        def fill(x, y, w, h, c):
            for row in range(y, min(y + h, H)):
                px[row * W + x:row * W + min(x + w, W)] = [c] * (min(x + w, W) - x)

        def text(x, y, s, c):
            for ch in s.upper():
                g = GLYPHS[ord(ch) - 32] if 32 <= ord(ch) < 96 else GLYPHS[31]
                for r, bits in enumerate(g):
                    for b in range(3):
                        if int(bits) >> (2 - b) & 1:
                            fill(x + b * 3, y + r * 3, 3, 3, c)
                x += 12
        with self.lock:
            fill(0, 0, W, 30, NAVY)
            text(8, 8, self.title, WHITE)
            for i, c in enumerate(STRIP):
                fill(300 + i * 30, 5, 20, 20, c)
            for i, line in enumerate(self.shown):
                text(8, 40 + i * 20, line[:39], WHITE if i == len(self.shown) - 1 else LIME)
        return px

    def capture(self):
        px = self.screen()
        if self.frames:
            rgb = bytearray()
            for p in px:
                rgb += bytes(((p >> 11) * 255 // 31, (p >> 5 & 63) * 255 // 63, (p & 31) * 255 // 31))
            with open(os.path.join(self.frames, 'capture.ppm'), 'wb') as f:
                f.write(b'P6 %d %d 255\n' % (W, H) + rgb)
        runs, i = bytearray(), 0
        while i < len(px):
            n = 1
            while i + n < len(px) and px[i + n] == px[i] and n < 65535:
                n += 1
            runs += bytes((px[i] >> 8, px[i] & 255, n & 255, n >> 8))
            i += n
        return bytes(runs)


class Link:
    """One command stream (the serial port or one BLE connection): lines, the ping byte, and the
    raw bytes of an open SDSTORE or OTABEGIN transfer."""

    def __init__(self, board, send):
        self.board, self.send = board, send
        self.line, self.xfer, self.stop = bytearray(), None, threading.Event()
        self.last = 'OTA WAIT'

    def say(self, text):
        self.send(text.encode() + b'\n')

    def feed(self, data):
        i = 0
        while i < len(data):
            x = self.xfer
            if x:
                take = data[i:i + x['size'] - len(x['data'])]
                i += len(take)
                self.receive(x, take)
                continue
            b = data[i]
            i += 1
            if b == 7:
                self.send(b'\x06')
            elif b == 10:
                text, self.line = self.line.decode('latin-1').strip(), bytearray()
                if text:
                    self.command(text)
            elif b != 13:
                self.line.append(b)

    def command(self, text):
        board, word = self.board, text.split(' ')
        if text == 'R':
            self.stop.clear()
            threading.Thread(target=self.stream, daemon=True).start()
            return
        if text == 'r':
            self.stop.set()
            self.say('DU')
            return
        if text == 'OTAPOLL':
            self.say(self.last)
            return
        board.show(text)
        if text == 'D0*':
            with board.lock:
                lines = list(board.log)
            for line in lines:
                self.say(line)
        elif text == 'D1*':
            with board.lock:
                board.log = []
            self.say('LOG CLEARED')
        elif text == 'X0*3':
            board.title = 'BRATETEC'
        elif word[0] == 'SDLIST':
            folder = text[len('SDLIST N'):]
            with board.lock:
                files = board.card.get(folder)
                files = None if files is None else dict(files)
            if files is None:
                self.say('SDLIST FAIL OPEN ' + folder)
                return
            for name, size in sorted(files.items()):
                self.say('SDLIST F %s S%d' % (name, size))
            self.say('SDLIST END')
        elif word[0] in ('SDSTORE', 'OTABEGIN') and len(word) >= 4:
            name, size, crc = word[1][1:], int(word[2][1:]), int(word[3][1:], 16)
            self.xfer = {'kind': word[0], 'name': name, 'size': size, 'crc': crc, 'data': bytearray(), 'acked': 0}
            self.last = 'OTA READY'
            self.say('SDSTORE READY' if word[0] == 'SDSTORE' else 'OTA READY')
            if size == 0:
                self.receive(self.xfer, b'')
        elif text == 'OTASTAYBL':
            board.slot = 'BL'
            self.say('OTA STAYBL')
        elif text == 'OTASLOT':
            self.say('OTA SLOT ' + board.slot)
        elif text == 'OTADIAG':
            x = self.xfer
            self.say('OTA DIAG slot=%s last=%s got=%d' % (board.slot, self.last, len(x['data']) if x else 0))

    def receive(self, x, data):
        start = len(x['data'])
        x['data'] += data
        d = self.board.damage
        if d is not None and start <= d < len(x['data']):
            x['data'][d] ^= 0xFF
        got, tag = len(x['data']), 'SDSTORE ' if x['kind'] == 'SDSTORE' else 'OTA '
        while x['acked'] + 4096 <= got or (got == x['size'] and x['acked'] < got):
            x['acked'] = min(x['acked'] + 4096, got)
            self.last = tag + str(x['acked'])
            self.say(self.last)
        if got < x['size']:
            return
        self.xfer, crc = None, zlib.crc32(x['data'])
        board = self.board
        if x['kind'] == 'OTABEGIN':
            if crc != x['crc']:
                self.last = 'OTA FAIL CRC %08X' % crc
            else:
                self.last = 'OTA FLASH'
                board.reboot_to_app = self
            board.note('%s %s S%d C%08X' % (self.last, x['name'], got, crc))
            self.say(self.last)
            return
        with board.lock:
            board.card.setdefault(folder_of(x['name']), {})[x['name']] = got
            board.title = 'BRATETEC'
        board.show('STORED %s S%d C%08X' % (x['name'], got, crc))
        self.say('SDSTORE BRATETEC ' + x['name'])
        time.sleep(0.2)  # the card's sync and read-back
        self.say('SDSTORE OK N%s S%d C%08X' % (x['name'], got, crc))

    def closed(self):
        if self.board.reboot_to_app is self:
            self.board.slot, self.board.reboot_to_app = 'AP', None

    def stream(self):
        runs = self.board.capture()
        self.board.note('capture DN %d' % len(runs))
        self.say('DS')
        time.sleep(0.1)
        self.send(b'DN %d\n' % len(runs) + runs[:4096])
        for at in range(4096, len(runs), 4096):
            time.sleep(0.005)
            if self.stop.is_set():
                return
            self.send(runs[at:at + 4096])
        time.sleep(0.2)
        if not self.stop.is_set():
            self.say('DC')


def serve_tty(board, link_path):
    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(link_path):
        os.unlink(link_path)
    os.symlink(os.ttyname(slave), link_path)
    lock = threading.Lock()

    def send(data):
        with lock:
            os.write(master, data)
    link = Link(board, send)

    def run():
        while True:
            link.feed(os.read(master, 4096))
    threading.Thread(target=run, daemon=True).start()


def serve_ble(board, port, gap=False):
    server = socket.socket()
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind(('127.0.0.1', port))
    server.listen(8)
    links = []

    def notify(data):
        for conn, lock, link in list(links):
            if link.cccd:
                for at in range(0, len(data), 244):
                    with lock:
                        conn.sendall(b'N abf2 ' + data[at:at + 244].hex().upper().encode() + b'\n')

    def client(conn):
        lock, entry = threading.Lock(), None
        reader = conn.makefile('rb')
        try:
            for raw in reader:
                word = raw.decode().split()
                if not word:
                    continue
                reply = 'OK'
                if word[0] == 'SCAN':
                    conn.sendall(('ADV %s %s abf0\n' % (ADDRESS, NAME)).encode())
                    break
                elif word[0] == 'CONNECT':
                    reply = 'OK' if word[1].upper() == ADDRESS else 'NO'
                    link = Link(board, notify)
                    link.cccd = False
                    entry = (conn, lock, link)
                    links.append(entry)
                elif word[0] == 'PAIR':
                    reply = 'PAIRED'
                elif word[0] == 'SERVICES':
                    reply = 'SERVICES ' + ('1800 2a00:10 1801 2a05:32 ' if gap else '') + 'abf0 abf1:12 abf2:16'
                elif word[0] == 'MTU':
                    reply = 'MTU 247'
                elif word[0] == 'CCCD':
                    entry[2].cccd = word[2] != '0'
                elif word[0] in ('W', 'WR'):
                    if word[1] == 'abf1':
                        entry[2].feed(bytes.fromhex(word[2]) if len(word) > 2 else b'')
                    if word[0] == 'W':
                        continue
                with lock:
                    conn.sendall(reply.encode() + b'\n')
        except (OSError, ValueError, TypeError, IndexError):
            pass
        if entry:
            links.remove(entry)
            entry[2].stop.set()
            entry[2].closed()
        conn.close()

    def accept():
        while True:
            conn, _ = server.accept()
            threading.Thread(target=client, args=(conn,), daemon=True).start()
    threading.Thread(target=accept, daemon=True).start()
    return server.getsockname()[1]


def main():
    ap = argparse.ArgumentParser(description='SC01 display board stand-in')
    ap.add_argument('--tty')
    ap.add_argument('--ble', type=int)
    ap.add_argument('--frames')
    ap.add_argument('--damage', type=int)
    ap.add_argument('--gap', action='store_true')
    args = ap.parse_args()
    board = Board(args.frames, args.damage)
    if args.tty:
        serve_tty(board, args.tty)
    if args.ble is not None:
        print('ble 127.0.0.1:%d' % serve_ble(board, args.ble, args.gap), flush=True)
    print('ready', flush=True)
    try:
        while True:
            time.sleep(3600)
    except KeyboardInterrupt:
        pass


if __name__ == '__main__':
    main()
