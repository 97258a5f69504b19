#!/usr/bin/env python3
# Stand-in for the companion program that hands the mailer a list of addresses over TCP
# port 1980. Frames are a 4-byte little-endian length followed by that many bytes of text.
# Sends each FILE as one frame and waits for "Done"; answers "close" with "close" and exits.
import argparse
import ipaddress
import socket
import struct
import sys


def is_loopback(host):
    if host == "localhost":
        return True
    try:
        return ipaddress.ip_address(host).is_loopback
    except ValueError:
        return False


def send_frame(sock, data):
    sock.sendall(struct.pack("<i", len(data)) + data)


def recv_exact(sock, count):
    data = b""
    while len(data) < count:
        chunk = sock.recv(count - len(data))
        if not chunk:
            return None
        data += chunk
    return data


def recv_frame(sock):
    header = recv_exact(sock, 4)
    if header is None:
        return None
    body = recv_exact(sock, struct.unpack("<i", header)[0])
    return None if body is None else body.decode("utf-8", "replace")


def wait_for(sock, wanted):
    """Reads frames until `wanted`; exits on "close" (after answering it) or when the peer closes."""
    while True:
        message = recv_frame(sock)
        if message is None:
            print("peer closed the connection")
            sys.exit(0)
        print("received: %s" % message, flush=True)
        if message == "close":
            send_frame(sock, b"close")
            print("sent: close")
            sys.exit(0)
        if message == wanted:
            return


def main():
    parser = argparse.ArgumentParser(description="companion program stand-in (loopback only)")
    parser.add_argument("--host", default="127.0.0.1")
    parser.add_argument("--port", type=int, default=1980)
    parser.add_argument("files", nargs="+", metavar="FILE")
    args = parser.parse_args()
    if not is_loopback(args.host):
        sys.exit("refusing non-loopback host %s" % args.host)
    with socket.create_connection((args.host, args.port)) as sock:
        for path in args.files:
            with open(path, "rb") as f:
                send_frame(sock, f.read())
            print("sent: %s" % path, flush=True)
            wait_for(sock, "Done")
        wait_for(sock, None)


if __name__ == "__main__":
    main()
