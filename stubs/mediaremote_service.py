#!/usr/bin/env python3
"""Stand-in for the MediaRemote service that runs on the media PC.

The real service, and the media player it drives, are not part of this code and
can't be had here. This one answers the client's protocol (one line a command:
the command's name, then "?argument" for each argument) over the LAN, on
127.0.0.1 port 6541, and over a pseudo-terminal that stands in for the Bluetooth
serial link. The player is only its state (playlist, current item, playing,
paused or stopped, position and volume); nothing is played. After each command
it prints the command and the resulting state.

Start: python3 stubs/mediaremote_service.py MEDIA_FOLDER
"""
import os
import socketserver
import sys
import threading
import tty
from xml.sax.saxutils import escape

PORT = 6541
SEEK_STEP = 10
VOLUME_STEP = 10


def as_dataset(rows):
    """The service's answer shape: one Table1 a row, Name and Value its columns."""
    tables = "".join("<Table1><Name>%s</Name><Value>%s</Value></Table1>" % (escape(str(name)), escape(str(value)))
                     for name, value in rows)
    return "<NewDataSet>%s</NewDataSet>" % tables if tables else "<NewDataSet />"


class Player:
    def __init__(self, folder):
        self.folder = folder
        self.playlist = []
        self.current = -1
        self.state = "stopped"
        self.position = 0
        self.volume = 50
        self.lock = threading.Lock()

    def start(self, index):
        if 0 <= index < len(self.playlist):
            self.current, self.state, self.position = index, "playing", 0

    def search(self, text):
        found = []
        for folder, _, names in os.walk(self.folder):
            found += [(name, os.path.join(folder, name)) for name in sorted(names) if text.lower() in name.lower()]
        return found

    def execute(self, line):
        """Runs one command line; gives the answer line, or None for a command that answers nothing."""
        name, *args = line.split("?")
        arg = args[0] if args else ""
        answer = None
        with self.lock:
            if name == "TestConnection":
                answer = "OK"
            elif name == "SearchForFile":
                answer = as_dataset(self.search(arg))
            elif name == "GetPlaylist":
                answer = as_dataset((os.path.basename(f), i) for i, f in enumerate(self.playlist))
            elif name in ("ClearPlaylist", "ClearPlaylistAndPlay"):
                self.playlist, self.current, self.state, self.position = [], -1, "stopped", 0
            if name in ("EnqueInPlaylist", "EnqueInPlaylistAndPlay", "ClearPlaylistAndPlay"):
                self.playlist.append(arg)
                if name != "EnqueInPlaylist":
                    self.start(len(self.playlist) - 1)
            elif name == "PlayItem" and arg.isdigit():
                self.start(int(arg))
            elif name == "Play":
                self.start(max(self.current, 0))
            elif name == "Pause" and self.state == "playing":
                self.state = "paused"
            elif name == "Stop":
                self.state, self.position = "stopped", 0
            elif name == "Rewind":
                self.position = max(self.position - SEEK_STEP, 0)
            elif name == "Forward" and self.current >= 0:
                self.position += SEEK_STEP
            elif name == "PreviousTrack":
                self.start(self.current - 1)
            elif name == "NextTrack":
                self.start(self.current + 1)
            elif name == "IncreaseVolume":
                self.volume = min(self.volume + VOLUME_STEP, 100)
            elif name == "DecreaseVolume":
                self.volume = max(self.volume - VOLUME_STEP, 0)
            current = self.playlist[self.current] if self.current >= 0 else None
            print("%s -> playlist=%s current=%s state=%s position=%ds volume=%d"
                  % (line, [os.path.basename(f) for f in self.playlist], current and os.path.basename(current),
                     self.state, self.position, self.volume), flush=True)
        return answer


def serve_lan(player):
    class Handler(socketserver.StreamRequestHandler):
        def handle(self):
            line = self.rfile.readline().decode("utf-8").rstrip("\r\n")
            answer = player.execute(line)
            if answer is not None:
                self.wfile.write((answer + "\n").encode("utf-8"))

    socketserver.ThreadingTCPServer.allow_reuse_address = True
    with socketserver.ThreadingTCPServer(("127.0.0.1", PORT), Handler) as server:
        server.serve_forever()


def serve_serial(player, master):
    """Reads the pseudo-terminal across the client's reopens: the stand-in keeps its own end open."""
    pending = b""
    while True:
        pending += os.read(master, 4096)
        while b"\n" in pending:
            line, pending = pending.split(b"\n", 1)
            answer = player.execute(line.decode("utf-8").rstrip("\r"))
            if answer is not None:
                os.write(master, (answer + "\n").encode("utf-8"))


def main():
    if len(sys.argv) != 2 or not os.path.isdir(sys.argv[1]):
        sys.exit("usage: python3 stubs/mediaremote_service.py MEDIA_FOLDER")
    player = Player(os.path.abspath(sys.argv[1]))
    master, slave = os.openpty()
    tty.setraw(slave)
    print("LAN: 127.0.0.1 port %d" % PORT, flush=True)
    print("Bluetooth serial port: %s" % os.ttyname(slave), flush=True)
    threading.Thread(target=serve_serial, args=(player, master), daemon=True).start()
    serve_lan(player)


if __name__ == "__main__":
    main()
