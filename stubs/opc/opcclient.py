#!/usr/bin/env python3
"""A client of the OPC stand-in server (stubs/opc/VariableServer.cs, started by CALLANOR's OPC START).

Usage: opcclient.py HOST:PORT USER PASSWORD COMMAND ...
COMMAND is one of: browse | read NAME | write NAME VALUE (several may follow one another).
Prints each server answer, e.g. 'VALUE Power1 80'; exits 1 when any answer is an ERROR.
"""
import socket, sys

host, port = sys.argv[1].rsplit(':', 1)
words, failed = sys.argv[4:], False
with socket.create_connection((host, int(port)), timeout=5) as s:
    f = s.makefile('rw', newline='\n')

    def ask(line):
        global failed
        f.write(line + '\n')
        f.flush()
        answer = f.readline().strip()
        print(answer)
        failed |= answer.startswith('ERROR')

    ask('LOGIN %s %s' % (sys.argv[2], sys.argv[3]))
    while words:
        n = {'browse': 1, 'read': 2, 'write': 3}.get(words[0].lower(), 1)
        ask(' '.join([words[0].upper()] + words[1:n]))
        words = words[n:]
sys.exit(1 if failed else 0)
