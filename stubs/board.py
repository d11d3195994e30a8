#!/usr/bin/env python3
"""Plain stand-in for the board at the other end of the serial cable.

Opens a pseudo-terminal, prints the path of its port as the first line, and answers the boot and
frame protocol as BurnManager speaks it, saving each file it receives into the folder given as
its argument. A board given a CAPACITY in bytes answers a data frame that would take a file past
it with an error. Runs until it is stopped.

Usage: board.py FOLDER [CAPACITY]
"""
import os
import pty
import sys
import tty

BOOT_REPLIES = {b"AAAAA": b"L3BOOT START", b"00000": b"L2BOOT START"}


def checksum(data):
    """Byte sum, inverted, plus 0x33."""
    return ((~sum(data)) + 0x33) & 0xFF


def reply(opcode, status=0):
    body = bytes(opcode) + bytes([status])
    return b"\x02" + body + bytes([checksum(body), 0x03])


class Board:
    def __init__(self, folder, capacity):
        self.folder = folder
        self.capacity = capacity
        self.name = None
        self.size = 0
        self.data = bytearray()

    def frame(self, frame):
        """Handles one whole frame and returns the answer."""
        n = frame[3] | frame[4] << 8
        if frame[-1] != 0x03 or checksum(frame[1:n + 5]) != frame[n + 5]:
            return reply((0, 0))
        opcode = (frame[1], frame[2])
        if opcode == (0x31, 0x01):
            self.size = int.from_bytes(frame[5:9], "little")
            self.name = frame[11:11 + frame[10]].decode("ascii")
            self.data = bytearray()
        elif opcode == (0x32, 0x02):
            length = frame[10] | frame[11] << 8
            if len(self.data) + length > self.capacity:
                return reply((0, 0))
            self.data += frame[12:12 + length]
        elif opcode == (0x33, 0x03):
            with open(os.path.join(self.folder, self.name), "wb") as f:
                f.write(self.data)
            print("saved %s announced %d received %d" % (self.name, self.size, len(self.data)),
                  flush=True)
        return reply(opcode)

    def feed(self, buf):
        """Returns the answers to what buf holds, and the bytes still to be completed."""
        answers = []
        while buf:
            if buf[0] == 0x02:
                if len(buf) < 5:
                    break
                total = (buf[3] | buf[4] << 8) + 7
                if len(buf) < total:
                    break
                answers.append(self.frame(buf[:total]))
                buf = buf[total:]
            elif buf[:5] in BOOT_REPLIES:
                answers.append(BOOT_REPLIES[buf[:5]])
                buf = buf[5:]
            elif len(buf) < 5 and any(word.startswith(buf) for word in BOOT_REPLIES):
                break
            else:
                buf = buf[1:]
        return answers, buf


def main():
    folder = sys.argv[1]
    os.makedirs(folder, exist_ok=True)
    master, slave = pty.openpty()
    tty.setraw(master)
    tty.setraw(slave)
    print(os.ttyname(slave), flush=True)
    board = Board(folder, int(sys.argv[2]) if len(sys.argv) > 2 else sys.maxsize)
    buf = b""
    while True:
        answers, buf = board.feed(buf + os.read(master, 65536))
        for answer in answers:
            os.write(master, answer)


if __name__ == "__main__":
    main()
