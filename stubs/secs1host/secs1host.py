#!/usr/bin/env python3
"""Stand-in for a SECS-I host (SEMI E4 block transfer over RS-232) on a virtual serial port pair.

Usage: secs1host.py LINK [LINK ...] [--device N]
Makes a pty pair and links every LINK (e.g. /dev/ttyUSB91) to the end the equipment (CALLANOR's
RSS01) opens. Each time the equipment opens its port, the host sends its primaries one by one
(ENQ, wait EOT, the block: length byte, 10-byte header, SECS-II body, 16-bit checksum; wait ACK)
and checks each reply block it then receives (EOT to the ENQ, checksum, ACK or NAK): the expected
stream and function, the R-bit, the device id's low byte and, for a reply, the primary's system bytes:
  S1F1 -> S1F2   S1F5 -> S1F6 (power, temperature)   S2F19 -> S2F20
  S2F21 <U1 1> -> S2F22 (process on)   S2F21 <U1 0> -> S2F22 (process off)
  S7F1 -> S7F2   S7F3 <L <B 1> <L <U2 time> <U2 power> <U2 temp> <U2 max>>> -> S7F4   S7F5 -> S7F6   S5F1 (unknown) -> S9F7
printing 'S1F1 -> S1F2 ok' or '... FAIL why' and 'done N ok M failed'. Between runs it receives
what the equipment sends and answers a primary with W with SxF(y+1) <B 0x00>.
"""
import os, select, signal, struct, sys, time, tty

ENQ, EOT, ACK, NAK = 5, 4, 6, 0x15
T1, T2, T3, RETRY = 0.5, 6.0, 10.0, 3


def u1(v): return bytes([0o51 << 2 | 1, 1, v])
def b1(v): return bytes([0o10 << 2 | 1, 1, v])
def u2(*vs): return bytes([0o52 << 2 | 1, 2 * len(vs)]) + struct.pack('>%dH' % len(vs), *vs)
def lst(*items): return bytes([1, len(items)]) + b''.join(items)


RECIPE = (45, 80, 30, 60)  # time, power, temperature, maximum
PRIMARIES = [
    ('S1F1', 1, 1, b'', 1, 2), ('S1F5', 1, 5, b1(1), 1, 6), ('S2F19', 2, 19, u2(0), 2, 20),
    ('S2F21 on', 2, 21, u1(1), 2, 22), ('S2F21 off', 2, 21, u1(0), 2, 22),
    ('S7F1', 7, 1, lst(b1(1), u2(0)), 7, 2), ('S7F3', 7, 3, lst(b1(1), lst(*map(u2, RECIPE))), 7, 4),
    ('S7F5', 7, 5, b1(1), 7, 6), ('S5F1', 5, 1, b1(0), 9, 7),
]


class Port:
    def __init__(self, links):
        self.master, slave = os.openpty()
        tty.setraw(slave)
        self.name = os.ttyname(slave)
        os.close(slave)
        self.links = links
        for link in links:
            if os.path.islink(link):
                os.remove(link)
            os.symlink(self.name, link)
        self.poll = select.poll()
        self.poll.register(self.master, select.POLLIN)
        self.buffer = b''

    def opened(self):
        return not any(e & select.POLLHUP for _, e in self.poll.poll(0))

    def read(self, timeout):
        """One byte, or None after timeout seconds (or when the equipment has closed the port)."""
        end = time.time() + timeout
        while not self.buffer:
            events = dict(self.poll.poll(max(0, int((end - time.time()) * 1000))))
            if events.get(self.master, 0) & select.POLLHUP:
                return None
            if events:
                self.buffer += os.read(self.master, 4096)
            elif time.time() >= end:
                return None
        byte, self.buffer = self.buffer[0], self.buffer[1:]
        return byte

    def write(self, data):
        os.write(self.master, bytes(data))


class Host:
    def __init__(self, port, device):
        self.port, self.device, self.system = port, device, 0x00010000

    def block(self, s, f, w, body, sb):
        header = struct.pack('>HBBBBI', self.device, (0x80 if w else 0) | s, f, 0x80, 1, sb)
        data = header + body
        return bytes([len(data)]) + data + struct.pack('>H', sum(data) & 0xFFFF)

    def send(self, block):
        """ENQ, EOT, block, ACK; receives first whatever the equipment starts meanwhile. True on ACK."""
        for _ in range(RETRY + 1):
            self.port.write([ENQ])
            end = time.time() + T2
            while time.time() < end:
                c = self.port.read(end - time.time())
                if c == ENQ:
                    self.receive_after_enq()
                    break
                if c == EOT:
                    self.port.write(block)
                    if self.port.read(T2) == ACK:
                        return True
                    break
        return False

    def receive_after_enq(self):
        """EOT, then one block; ACK and return it when its checksum is right, else NAK and None."""
        self.port.write([EOT])
        n = self.port.read(T2)
        if n is None:
            return None
        data = bytes([n])
        while len(data) < n + 3:
            c = self.port.read(T1)
            if c is None:
                self.port.write([NAK])
                return None
            data += bytes([c])
        if struct.unpack('>H', data[-2:])[0] != sum(data[1:-2]) & 0xFFFF or n < 10:
            self.port.write([NAK])
            print('block with a bad checksum refused (NAK)', flush=True)
            return None
        self.port.write([ACK])
        return data

    def receive(self, timeout):
        end = time.time() + timeout
        while time.time() < end:
            c = self.port.read(end - time.time())
            if c == ENQ:
                return self.receive_after_enq()
            if c is None and not self.port.opened():
                return None
        return None

    def answer(self, data):
        """A block the equipment sent on its own: answer a primary with W with its secondary."""
        s, f, sb = data[3] & 0x7F, data[4], data[7:11]
        print('in S%dF%d%s %s' % (s, f, ' W' if data[3] & 0x80 else '', data[11:-2].hex()), flush=True)
        if data[3] & 0x80 and f % 2 == 1:
            self.send(self.block(s, f + 1, False, b1(0), struct.unpack('>I', sb)[0]))

    def run(self):
        ok = failed = 0
        for name, s, f, body, rs, rf in PRIMARIES:
            self.system += 1
            why = None
            if not self.send(self.block(s, f, True, body, self.system)):
                why = 'no ACK to the block'
            else:
                reply = self.receive(T3)
                if reply is None:
                    why = 'no reply'
                elif (reply[3] & 0x7F, reply[4]) != (rs, rf):
                    why = 'got S%dF%d' % (reply[3] & 0x7F, reply[4])
                elif not reply[1] & 0x80:
                    why = 'R-bit not set'
                elif reply[2] != self.device & 0xFF:
                    why = 'device id %d' % reply[2]
                elif rs != 9 and struct.unpack('>I', reply[7:11])[0] != self.system:
                    why = 'system bytes %s, not %08X' % (reply[7:11].hex().upper(), self.system)
            extra = ''
            if why is None and (rs, rf) == (1, 6):
                extra = ' power %d temperature %d' % struct.unpack('>HH', reply[20:24])
            print('%s -> S%dF%d %s%s' % (name, rs, rf, 'ok' if why is None else 'FAIL ' + why, extra), flush=True)
            ok, failed = ok + (why is None), failed + (why is not None)
        print('done %d ok %d failed' % (ok, failed), flush=True)


def main():
    args, device = sys.argv[1:], 1
    if '--device' in args:
        i = args.index('--device')
        device = int(args[i + 1])
        del args[i:i + 2]
    port = Port(args)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    host = Host(port, device)
    print('secs1host on', port.name, flush=True)
    try:
        while True:
            if not port.opened():
                port.buffer = b''
                time.sleep(0.05)
                continue
            print('equipment opened the port', flush=True)
            time.sleep(0.5)
            host.run()
            while port.opened():
                data = host.receive(0.5)
                if data:
                    host.answer(data)
            print('equipment closed the port', flush=True)
    except KeyboardInterrupt:
        pass
    finally:
        for link in port.links:
            if os.path.islink(link) and os.readlink(link) == port.name:
                os.remove(link)


if __name__ == '__main__':
    main()
