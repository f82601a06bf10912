#!/usr/bin/env python3
"""Stand-in for the radio, a device these machines lack.

Opens a pseudo-terminal, links its device at the path it is given, prints that path once it is
ready and answers the frames that src/WriFreq1.cs sends: handshake, key check, reads and writes of
the four 8-byte blocks 0x3E0 to 0x3F8 of its 32-byte memory, and END. Frames whose XOR is wrong are
ignored. With --echo every reply follows a copy of the frame it answers, less its XOR byte, as a
link that echoes gives it. Ends on SIGTERM or SIGINT and removes the link.

    python3 stubs/radio.py /tmp/ttyRADIO [--model NAME] [--band N] [--key HEX]
                                         [--serial TEXT] [--text TEXT] [--hopping N] [--echo]
"""
import argparse
import os
import pty
import signal
import sys
import tty

BASE = 0x3E0
ACK, NAK = 0x06, 0x15


def xor(data):
    value = 0
    for byte in data:
        value ^= byte
    return value


def frame(body):
    """A reply laid out as WriFreq1 lays out its own frames: 0x24, length - 2, 0x81, body, XOR."""
    return bytes([0x24, len(body) + 2, 0x81]) + bytes(body) + bytes([xor(body)])


def padded(text, size):
    data = text.encode('ascii')[:size]
    return data + bytes(size - len(data))


class Radio:
    def __init__(self, args):
        self.model = padded(args.model, 12)
        self.band = args.band
        self.key = bytes.fromhex(args.key)
        self.echo = args.echo
        self.memory = bytearray(b'\xff' * 32)
        if args.serial is not None:
            self.memory[0:12] = padded(args.serial, 12)
        if args.hopping is not None:
            self.memory[13] = args.hopping
        if args.text is not None:
            self.memory[16:32] = padded(args.text, 16)

    def answer(self, data):
        """The reply to one whole frame, or None when the frame is to be ignored."""
        if xor(data[3:-1]) != data[-1]:
            return None
        command, body = data[3], bytes(data[4:-1])
        if command == 0x02 and body == b'CONNECT\x02':
            return bytes([0x24, 0x0E, 0x81]) + self.model + bytes([self.band])
        if command not in (0x52, 0x57):
            return None
        if body == b'END':
            return frame([ACK])
        if len(body) == 6:
            return frame([ACK if body == self.key else NAK])
        if len(body) < 3:
            return None
        address = (body[0] << 8) | body[1]
        if address not in range(BASE, BASE + 32, 8):
            return frame([NAK])
        start = address - BASE
        if command == 0x52 and len(body) == 3:
            return frame(bytes([command]) + body + self.memory[start:start + 8])
        if command == 0x57 and len(body) == 11:
            self.memory[start:start + 8] = body[3:]
            return frame([ACK])
        return None

    def serve(self, master):
        pending = b''
        while True:
            pending += os.read(master, 256)
            while pending:
                if pending[0] != 0x24:
                    pending = pending[1:]
                    continue
                if len(pending) < 2 or len(pending) < pending[1] + 2:
                    break
                length = pending[1] + 2
                data, pending = pending[:length], pending[length:]
                if length >= 5:
                    reply = self.answer(data)
                    if reply:
                        os.write(master, (data[:-1] if self.echo else b'') + reply)


def main():
    parser = argparse.ArgumentParser(description='Stand-in radio on a pseudo-terminal.')
    parser.add_argument('path', help='where to link the pseudo-terminal, e.g. /tmp/ttyRADIO')
    parser.add_argument('--model', default='CALDEVEX-390', help='12-character model name')
    parser.add_argument('--band', type=int, default=0, help='band byte sent in the handshake')
    parser.add_argument('--key', default='585940313600', help='the 6 key bytes, in hex')
    parser.add_argument('--serial', help='serial number the memory starts with')
    parser.add_argument('--text', help='embedded text the memory starts with')
    parser.add_argument('--hopping', type=int, help='hopping flag the memory starts with')
    parser.add_argument('--echo', action='store_true', help='echo each frame before its reply')
    args = parser.parse_args()
    radio = Radio(args)

    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(args.path):
        os.remove(args.path)
    os.symlink(os.ttyname(slave), args.path)
    signal.signal(signal.SIGTERM, lambda signum, stack: sys.exit(0))
    try:
        print(args.path, flush=True)
        radio.serve(master)
    except KeyboardInterrupt:
        pass
    finally:
        os.remove(args.path)


if __name__ == '__main__':
    main()
