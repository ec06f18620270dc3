#!/usr/bin/env python3
"""Stand-in for the GSM router on the configurator's COM port (the device itself can't be had).

Runs on the device end of a socat pty pair. Logs each command line it receives, one a line.
After AT+MFUPL=<name> it receives the file as an XMODEM-CRC receiver: sends 'C' until the first
block, checks block number, its complement and the CRC, ACKs a good block and NAKs a bad one,
keeps the received bytes (written to <log>.<name>), and ACKs EOT.
Usage: python3 stubs/gsm_router.py <pty> <log> [--nak N] [--noise N]
  (--nak N: NAK block N once; --noise N: send a stray byte before the answer to block N)
"""
import os
import select
import sys

SOH, EOT, ACK, NAK = 0x01, 0x04, 0x06, 0x15


def crc16(data):
    crc = 0
    for byte in data:
        crc ^= byte << 8
        for _ in range(8):
            crc = ((crc << 1) ^ 0x1021) if crc & 0x8000 else crc << 1
            crc &= 0xFFFF
    return crc


def read(fd, count, timeout=None):
    data = b""
    while len(data) < count:
        if not select.select([fd], [], [], timeout)[0]:
            return data
        data += os.read(fd, count - len(data))
    return data


def log(path, line):
    with open(path, "a") as out:
        out.write(line + "\n")


def receive(fd, path, name, nak_block, noise_block):
    received = bytearray()
    expected = 1
    while True:
        first = read(fd, 1, 0.2)
        if not first:
            if expected == 1:
                os.write(fd, b"C")
            continue
        if first[0] == EOT:
            os.write(fd, bytes([ACK]))
            break
        if first[0] != SOH:
            continue
        block = read(fd, 132, 2)
        good = (len(block) == 132 and block[0] == expected & 0xFF and block[1] == 0xFF - block[0]
                and crc16(block[2:130]) == (block[130] << 8 | block[131]))
        if good and block[0] == nak_block:
            nak_block = None
            good = False
        log(path, "block %d %s" % (block[0] if block else -1, "ACK" if good else "NAK"))
        if good:
            received += block[2:130]
            expected += 1
        if block and block[0] == noise_block:
            os.write(fd, b"?")
        os.write(fd, bytes([ACK if good else NAK]))
    with open(path + "." + name, "wb") as out:
        out.write(received)
    log(path, "EOT %d bytes" % len(received))


def main():
    pty, path = sys.argv[1], sys.argv[2]
    options = dict(zip(sys.argv[3::2], map(int, sys.argv[4::2])))
    nak_block, noise_block = options.get("--nak"), options.get("--noise")
    fd = os.open(pty, os.O_RDWR | os.O_NOCTTY)
    line = b""
    while True:
        line += read(fd, 1)
        if not line.endswith(b"\n"):
            continue
        text = line.decode("latin-1").strip()
        line = b""
        log(path, text)
        if text.startswith("AT+MFUPL="):
            receive(fd, path, text[len("AT+MFUPL="):], nak_block, noise_block)


main()
