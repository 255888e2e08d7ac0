#!/usr/bin/env python3
"""Stand-in for the locker board on the serial port (the device can't be had here).

It makes a pseudo-terminal, links it at the path given (the port that NroPuerto names),
and reads the frames written to it: 10 02, the body, 10 03, where a doubled 10 inside
stands for one 10 and the last byte of the body is the XOR of the bytes before it.
- An open frame (57 4F 02 00 module box) opens that door of that module.
- A status query (51 53 02 00 module 18) is answered with the module's doors, 19 bytes:
  10 02 | 51 53 02 00 00 00 00 | module | 00 00 00 | doors 1-8, 9-16, 17-24 | check | 10 03
  with bit i of a door byte set while door i+1 of that group is open. As in every frame,
  a 10 inside is doubled, so such a reply is longer.
Doors stay open. It prints what it received and what it did.
Mono needs pty_shim.so preloaded to open the terminal as a serial port (see start.sh).
"""
import argparse
import os
import sys
import tty

DLE, STX, ETX = 0x10, 0x02, 0x03


def hexa(data):
    return ' '.join('%02X' % b for b in data)


def xor(data):
    result = 0
    for b in data:
        result ^= b
    return result


def frame(body):
    """Frames a body: adds the check byte, doubles each 10, and adds 10 02 / 10 03."""
    body = bytes(body) + bytes([xor(body)])
    return bytes([DLE, STX]) + body.replace(bytes([DLE]), bytes([DLE, DLE])) + bytes([DLE, ETX])


class Board:
    def __init__(self, out):
        self.out = out
        self.doors = {}  # module -> set of open doors (1-24)
        self.body = None  # the frame being read, None between frames
        self.raw = bytearray()  # that frame as it came on the line
        self.dle = False

    def log(self, text):
        print(text, flush=True)

    def feed(self, data):
        """Reads bytes off the line; answers and acts on each whole frame."""
        for b in data:
            self.raw.append(b)
            if self.dle:
                self.dle = False
                if b == STX:
                    self.body = bytearray()
                    self.raw = bytearray([DLE, STX])
                elif b == ETX and self.body is not None:
                    self.log('received %s' % hexa(self.raw))
                    self.handle(bytes(self.body))
                    self.body = None
                elif b == DLE and self.body is not None:
                    self.body.append(DLE)
            elif b == DLE:
                self.dle = True
            elif self.body is not None:
                self.body.append(b)

    def handle(self, body):
        if len(body) < 2 or xor(body[:-1]) != body[-1]:
            self.log('check byte wrong, frame ignored')
            return
        data = body[:-1]
        if len(data) == 6 and data[:4] == b'\x57\x4F\x02\x00' and 1 <= data[5] <= 24:
            module, door = data[4], data[5]
            self.doors.setdefault(module, set()).add(door)
            self.log('open module %d box %d' % (module, door))
        elif len(data) == 6 and data[:4] == b'\x51\x53\x02\x00' and data[5] == 0x18:
            module = data[4]
            bits = sum(1 << (door - 1) for door in self.doors.get(module, ()))
            reply = frame(b'\x51\x53\x02\x00\x00\x00\x00' + bytes([module, 0, 0, 0,
                          bits & 0xFF, (bits >> 8) & 0xFF, (bits >> 16) & 0xFF]))
            os.write(self.out, reply)
            self.log('status module %d, open %s: replied %s'
                     % (module, sorted(self.doors.get(module, ())) or 'none', hexa(reply)))
        else:
            self.log('unknown frame, ignored')


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument('port', help='path to link the terminal at, e.g. /tmp/lockers/ttyLocker')
    port = parser.parse_args().port
    master, slave = os.openpty()
    tty.setraw(slave)
    os.makedirs(os.path.dirname(os.path.abspath(port)), exist_ok=True)
    if os.path.lexists(port):
        os.remove(port)
    os.symlink(os.ttyname(slave), port)
    board = Board(master)
    board.log('board ready at %s (%s)' % (port, os.ttyname(slave)))
    try:
        while True:
            board.feed(os.read(master, 256))
    except KeyboardInterrupt:
        pass
    finally:
        os.remove(port)


if __name__ == '__main__':
    sys.exit(main())
