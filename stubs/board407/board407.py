#!/usr/bin/env python3
"""Stand-in for the Bratetec 407 board (STM32F407, UART6 behind a CH340) on a virtual serial port.

Usage: board407.py [--bad-cell OFFSET] FOLDER [LINK ...]
Makes a pty pair and links FOLDER/ttyBoard and every LINK (e.g. /dev/ttyUSB90, COM90) to the end the
program opens. FOLDER also holds the board's SD card (FOLDER/sd/) and its SOAP settings (soap.txt).
It answers from what it receives, with the state it keeps:
- three modules T0 (this board), T2 and T4 (on CAN), each with a bootloader, a 256 KiB APP flash,
  size/CRC stamps and a mode (AP or BL); M860 identify, M859/M868 jumps, M858 erase, M862 writes,
  M867/M865 stamps, M762 settings, SDNEW/SDHEX to the card; one 0x06 after each command line;
- while T0 runs its APP: the display stream (rows L0-4, keys B/b, status s/R/P, the DIAG dump L10*,
  the tune sweep A T254 / r / A T255) driven by G6 keys, M801, M623 and the DIAG bytes; 0x04 0x04
  stops the stream and the next display command restarts it.
Bytes sent while no program has the port open are lost, as on a real UART. --bad-cell makes one
APP flash byte of every module a worn cell that always reads 00 once programmed.
The amplifier's simple-serial side (CALLANOR's RSS02) shares the port: CR-ended command lines, see
class Amplifier.
"""
import os, select, signal, sys, time, tty, zlib
import re

FLASH = 0x40000
RUN, PROG = 0x00FF00, 0xFFFF00
KEY_IDLE, KEY_GO, KEY_HALT = 0x404040, 0x00A000, 0xC00000
PARAMS = ['POWER', 'TIME', 'DUTY', 'MODE']


class Module:
    def __init__(self, t):
        app = bytes((i * 7 + t) & 255 for i in range(2048))
        self.t, self.mode = t, 'AP'
        self.flash = bytearray(app + b'\xff' * (FLASH - len(app)))
        self.size, self.crc = len(app), zlib.crc32(app)

    def computed(self):
        return zlib.crc32(self.flash[:self.size]) if 0 < self.size <= FLASH else 0

    def valid(self):
        return 0 < self.size <= FLASH - 8 and self.computed() == self.crc


class Board:
    def __init__(self, folder, fd, bad_cell=-1):
        self.bad_cell = bad_cell
        self.folder, self.fd, self.inbuf, self.last, self.connected = folder, fd, bytearray(), 0, False
        self.modules = {t: Module(t) for t in (0, 2, 4)}
        self.stream, self.sd = True, None
        self.values = {'POWER': 120, 'TIME': 30, 'DUTY': 50, 'MODE': 1}
        self.param, self.entry, self.running, self.left = None, '', False, 0
        self.drive, self.resonance = [0] * 6, [9380 + 70 * r for r in range(6)]
        self.sweep, self.range = None, (9500, 9300, 9800)
        self.diag, self.latched, self.diag_count, self.page = [], False, 20, 0
        self.next_second = self.next_sweep = time.time()

    # ---- output ----
    def send(self, *lines, ack=False, abort=False):
        data = b''.join(l.encode('latin-1') + b'\n' for l in lines) + (b'\x08' if abort else b'') + (b'\x06' if ack else b'')
        if not self.connected:
            return
        try:
            os.write(self.fd, data)
        except OSError:
            pass

    def show(self, *lines):
        if self.stream and self.modules[0].mode == 'AP':
            self.send(*lines)

    def refresh(self):
        v = self.values
        rows = ['BRATETEC 407   MODE %d' % v['MODE'], 'POWER %d W   TIME %d s' % (v['POWER'], v['TIME']),
                'DUTY %d %%   LEFT %d s' % (v['DUTY'], self.left),
                'RUNNING' if self.running else ('SET ' + self.param if self.param else 'READY'), self.entry]
        ink = RUN if self.running else PROG if self.param else 0xFFFFFF
        self.show(*['L%d*%s' % (i, r) for i, r in enumerate(rows)], 'l3*%d' % ink,
                  'B13*%s' % (self.param or 'PROG'), 'b13*%d' % (PROG if self.param else KEY_IDLE),
                  'b15*%d' % (KEY_IDLE if self.running else KEY_GO), 'b16*%d' % (KEY_HALT if self.running else KEY_IDLE))
        if self.latched:
            end = max(0, len(self.diag) - self.page)
            shown = self.diag[max(0, end - self.diag_count):end]
            self.show('L10*' + ','.join(shown + [''] * (20 - len(shown))))

    def note(self, text):
        self.diag.append('%s %s' % (time.strftime('%H:%M:%S'), text.replace(',', ';')))
        del self.diag[:-200]

    # ---- input ----
    def receive(self, data):
        for b in data:
            if b == 4 and self.last == 4:
                self.stream = False
            elif b == 10:
                line, self.inbuf = self.inbuf.decode('latin-1'), bytearray()
                if line:
                    self.command(line)
            elif b not in (4, 6, 13):
                self.inbuf.append(b)
            self.last = b

    def handle(self, line):
        head, _, data = line.partition(';')
        words = head.split()
        arg = {w[0]: w[1:] for w in words[1:] if w[1:].isdigit()}
        name = words[0] if words else line
        if name in ('\x0b', '\x0c', '\x0f', '\x10', 'G6', 'M801', 'M623'):
            if self.modules[0].mode == 'AP':
                self.stream = True
                self.note('RX ' + (line if len(line) > 1 else 'byte %d' % ord(line)))
                self.display(name, arg)
            return self.send(ack=True)
        if name in ('M860', 'M859', 'M868', 'M858', 'M862', 'M867', 'M865'):
            out = self.flash(name, arg, data.strip())
            return self.send(*out, ack=True, abort=name == 'M862' and any('FAIL' in l for l in out))
        if name == 'M762':
            return self.send(self.soap(arg, data), ack=True)
        if name in ('SDNEW', 'SDHEX'):
            return self.send(self.card(name, line[len(name):].strip()), ack=True)
        self.send('Unknown command: ' + line, ack=True)

    def command(self, line):
        try:
            self.handle(line)
        except ValueError as error:
            self.send('Invalid argument: %s (%s)' % (line, error), ack=True)

    def display(self, name, arg):
        if name == 'G6' and 'B' in arg:
            self.key(int(arg['B']))
        elif name == 'M801':
            self.tune(arg)
        elif name == 'M623' and 'I' in arg:
            self.diag_count = max(1, min(20, int(arg['I'])))
        elif name in ('\x0b', '\x0c', '\x0f', '\x10'):
            if name == '\x0b':
                self.latched = not self.latched
            elif name == '\x0c':
                self.diag, self.page = [], 0
            else:
                self.page = max(0, min(len(self.diag) - 1, self.page + (self.diag_count if name == '\x10' else -self.diag_count)))
        self.refresh()

    def key(self, k):
        if k <= 9 and len(self.entry) < 6:
            self.entry += str(k)
        elif k == 10 or k == 20:
            self.entry = ''
            self.param = None if k == 20 else self.param
        elif k == 11:
            self.entry = self.entry[:-1]
        elif k == 12 and '.' not in self.entry:
            self.entry += '.'
        elif k == 13:
            cycle = [None] + PARAMS + [None]
            self.param = cycle[cycle.index(self.param) + 1]
        elif k == 14 and self.param and self.entry.strip('.'):
            self.values[self.param] = int(float(self.entry))
            self.show('s*%s set to %d' % (self.param, self.values[self.param]))
            self.entry = ''
        elif k == 15 and not self.running:
            self.running, self.left = True, self.values['TIME']
            self.show('s*Process started')
        elif k == 16 and self.running:
            self.running = False
            self.show('s*Process stopped')
        elif k == 17:
            self.latched = not self.latched

    def tune(self, arg):
        i, t = arg.get('I'), int(arg.get('T', 0))
        if i == '666':
            target, start, stop = self.range
            self.sweep = start
            self.show('A T254 %d %d %d' % self.range)
        elif i == '661':
            self.sweep = None
            self.show('A T255')
        elif i == '665':
            self.show('s*Saved RF ' + ' '.join(map(str, self.drive)))
        elif i == '0' and t < 6 and 'A' in arg:
            self.drive[t] = int(arg['A'])
            self.show('s*RF%d set to %d' % (t, self.drive[t]))

    def tick(self, now):
        if self.sweep is not None and now >= self.next_sweep:
            f, self.next_sweep = self.sweep, now + 0.015
            pairs = ['%d %d' % (f, max(1, int((600 + 80 * r) / (1 + ((f - self.resonance[r]) / 25.0) ** 2))))
                     for r in range(6)]
            self.show('r*T0 ' + ' '.join(pairs))
            self.sweep = f + 5 if f + 5 <= self.range[2] else None
            if self.sweep is None:
                self.show('A T255')
        if now >= self.next_second:
            self.next_second = now + 1
            v = self.values
            if self.running:
                self.left -= 1
                self.running = self.left > 0
                self.show('P*1 %d %d %d %d %d' % (v['POWER'], v['TIME'], v['DUTY'], self.left, v['MODE']))
            else:
                self.show('R*' + ' '.join(map(str, self.drive)))
            self.refresh()

    # ---- flash protocol ----
    def flash(self, name, arg, data):
        t = int(arg.get('T', 0))
        targets = [self.modules[m] for m in sorted(self.modules)] if t == 255 else [self.modules[t]] if t in self.modules else []
        if name != 'M860' and arg.get('P', '666') != '666':
            return ['APPFLASH FAIL T%d password' % t]
        out = []
        for m in targets:
            tag = 'T%d' % m.t
            if name == 'M860':
                banner = '%s_Bratetec407 V2.064' % ('AP' if m.mode == 'AP' else 'BL')
                stamp = 'APPFLASH SIZE %d CRC %08X COMPUTED %08X %s' % (m.size, m.crc, m.computed(), 'VALID' if m.valid() else 'INVALID')
                out += [banner, stamp] if m.t == 0 else [tag + ' ' + banner, tag + ' ' + stamp]
            elif name == 'M859':
                m.mode = 'BL'
                out.append('APPFLASH STAY BL %s%s' % (tag, ' local' if m.t == 0 else ''))
            elif name == 'M868':
                if not m.valid():
                    out.append('APPFLASH JUMP APP FAIL %s no valid APP' % tag)
                    continue
                m.mode, self.stream = 'AP', True
                out.append('APPFLASH JUMP APP ' + tag)
            elif m.mode != 'BL':
                out.append('APPFLASH %s FAIL %s not in BL' % (name, tag))
            elif name == 'M858':
                m.flash[:] = b'\xff' * FLASH
                m.size, m.crc = 0, 0xFFFFFFFF
                out.append('APPFLASH ERASE OK ' + tag)
            elif name == 'M862':
                off = int(arg.get('A', -1))
                try:
                    chunk = bytes.fromhex(data)
                except ValueError:
                    chunk = b''
                if off < 0 or not chunk or off + len(chunk) > FLASH:
                    out.append('APPFLASH WRITE FAIL %s A%d' % (tag, off))
                    continue
                m.flash[off:off + len(chunk)] = bytes(a & b for a, b in zip(m.flash[off:off + len(chunk)], chunk))
                if off <= self.bad_cell < off + len(chunk):
                    m.flash[self.bad_cell] = 0
                out.append('APPFLASH WRITE OK %s %d' % (tag, off))
            elif name == 'M867':
                m.size = int(arg.get('S', 0))
                out.append('APPFLASH SIZE %s %d' % (tag, m.size))
            elif name == 'M865':
                m.crc = int(data, 16)
                out.append('APPFLASH CRC %s %08X' % (tag, m.crc))
        return out

    def soap(self, arg, data):
        if arg.get('P') != '666':
            return 'SOAP FAIL password'
        path = os.path.join(self.folder, 'soap.txt')
        if arg.get('S') == '40' and arg.get('A') in ('0', '1'):
            with open(path, 'w' if arg['A'] == '0' else 'a') as f:
                f.write(data + '\n' if arg['A'] == '1' else '')
        lines = sum(1 for _ in open(path)) if os.path.exists(path) else 0
        return 'SOAP OK S%s lines %d' % (arg.get('S'), lines)

    def card(self, name, text):
        folder = os.path.join(self.folder, 'sd')
        if name == 'SDNEW':
            if not text or '/' in text:
                return '>SDNEW FAIL name'
            os.makedirs(folder, exist_ok=True)
            self.sd = os.path.join(folder, text)
            open(self.sd, 'wb').close()
            return '>SDNEW OK ' + text
        try:
            chunk = bytes.fromhex(text)
        except ValueError:
            return '>SDHEX FAIL hex'
        if self.sd is None:
            return '>SDHEX FAIL no file'
        with open(self.sd, 'ab') as f:
            f.write(chunk)
        return '>SDHEX OK %d' % os.path.getsize(self.sd)


class Amplifier(Board):
    """The simple-serial commands, CR-ended, each answered with a CR-ended line (none while T0 is in
    its bootloader): PING 0x07 -> ACK 0x06; Q1 -> Q status line (unit, channels, frequency 1, TC6,
    frequency 2, power 1, power 2, bath, TC1, TC2, running); U1 -> U recipe line (index, time, power,
    temperature, minimum, maximum); D<index>,time,power[,temperature],minimum,maximum stores the
    recipe (time and power are the display's TIME and POWER); O1 / o1 / X1 start, stop and cancel
    the process; L1 / l1 turn a Q line every second on and off. D, O, o, X, L, l are answered with
    their letter and index."""
    SIMPLE = re.compile(r'(Q1|U1|L1|l1|O1|o1|X1|D\d+(,-?\d+){4,5})$')

    def __init__(self, *args):
        super().__init__(*args)
        self.recipe, self.logging, self.next_log = [1, 25, 0, 60], False, 0  # index, temperature, minimum, maximum

    def receive(self, data):
        for b in data:
            line = self.inbuf.decode('latin-1')
            if b == 7:
                self.answer('\x06')
            elif b == 13 and self.SIMPLE.match(line):
                self.inbuf = bytearray()
                self.simple(line)
            else:
                super().receive(bytes([b]))

    def answer(self, text):
        if self.connected and self.modules[0].mode == 'AP':
            try:
                os.write(self.fd, text.encode('latin-1'))
            except OSError:
                pass

    def simple(self, line):
        v, r = self.values, self.recipe
        if self.modules[0].mode != 'AP':
            return
        if line[0] == 'D':
            f = [int(x) for x in line[1:].split(',')]
            r[0], v['TIME'], v['POWER'] = f[:3]
            r[1:] = f[3:] if len(f) == 6 else [r[1]] + f[3:]
        elif line[0] in 'OoX':
            self.key(15 if line[0] == 'O' else 16)
            self.left = 0 if line[0] == 'X' else self.left
            self.refresh()
        elif line[0] in 'Ll':
            self.logging = line[0] == 'L'
        p = v['POWER'] if self.running else 0
        if line[0] == 'Q':
            line = 'Q1,%d,%d,25,%d,%d,0,%d,%d,25,%d' % (len(self.drive), self.resonance[0], self.resonance[1], p, 25 + p // 10, 25 + p // 10, self.running)
        elif line[0] == 'U':
            line = 'U%d,%d,%d,%d,%d,%d' % (r[0], v['TIME'], v['POWER'], r[1], r[2], r[3])
        self.answer(line.split(',')[0] if line[0] == 'D' else line)
        self.answer('\r')

    def tick(self, now):
        super().tick(now)
        if self.logging and now >= self.next_log:
            self.next_log = now + 1
            self.simple('Q1')


def main():
    args, bad_cell = sys.argv[1:], -1
    if args[0] == '--bad-cell':
        bad_cell, args = int(args[1]), args[2:]
    folder, links = args[0], [os.path.join(args[0], 'ttyBoard')] + args[1:]
    os.makedirs(folder, exist_ok=True)
    master, slave = os.openpty()
    tty.setraw(slave)
    name = os.ttyname(slave)
    os.close(slave)
    for link in links:
        if os.path.islink(link):
            os.remove(link)
        os.symlink(name, link)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    board, poll, open_ = Amplifier(folder, master, bad_cell), select.poll(), False
    poll.register(master, select.POLLIN)
    print('board407 on', name, flush=True)
    try:
        while True:
            events = dict(poll.poll(10))
            hung = bool(events.get(master, 0) & select.POLLHUP)
            if hung and open_:
                # The program closed the port: what it left unread is dropped, as on a real UART.
                drain = os.open(name, os.O_RDWR | os.O_NOCTTY | os.O_NONBLOCK)
                try:
                    while os.read(drain, 4096):
                        pass
                except OSError:
                    pass
                os.close(drain)
            open_ = board.connected = not hung
            if hung:
                time.sleep(0.01)
            elif events.get(master, 0) & select.POLLIN:
                board.receive(os.read(master, 4096))
            board.tick(time.time())
    except KeyboardInterrupt:
        pass
    finally:
        for link in links:
            if os.path.islink(link):
                os.remove(link)


if __name__ == '__main__':
    main()
