"""Stands in for the backend operatorrr.py, which turns a face into a playlist through a music
service and is not part of this project. It trades the same messages with the app: it reads the
frame's path from the pipe DebugCS and answers one playlist line on the pipe DebugPY. The playlist
is made from the frame alone: named after its capture time, with a copy of it as the cover and no
music service behind it (URL and preview 'None'). Python 3 standard library only, for Windows.
"""
import ctypes
import datetime
import os
import shutil
import time
from pathlib import Path

FRAME_PIPE = r'\\.\pipe\DebugCS'
REPLY_PIPE = r'\\.\pipe\DebugPY'
# The app deletes Screenshot/ at exit, so covers are kept beside this script.
COVERS_DIR = Path(__file__).resolve().parent / 'covers'
PIPE_WAIT_SECONDS = 60
ERROR_PIPE_CONNECTED = 535


def read_exactly(stream, count):
    data = b''
    while len(data) < count:
        chunk = stream.read(count - len(data))
        if not chunk:
            raise EOFError('the pipe closed before the whole message came')
        data += chunk
    return data


def read_dotnet_string(stream):
    """Reads a string as .NET's BinaryWriter writes it: a 7-bit encoded length, then UTF-8 bytes."""
    length = shift = 0
    while True:
        byte = read_exactly(stream, 1)[0]
        length |= (byte & 0x7F) << shift
        shift += 7
        if not byte & 0x80:
            break
    return read_exactly(stream, length).decode('utf-8')


def build_playlist_line(frame_path, covers_dir=COVERS_DIR):
    """The reply in the form PlaylistClass parses: 'URL'@'NAME'@[['song', 'artist', 'picture', 'preview']]."""
    captured = datetime.datetime.fromtimestamp(os.path.getmtime(frame_path))
    covers_dir.mkdir(parents=True, exist_ok=True)
    cover = covers_dir / (captured.strftime('%Y%m%d-%H%M%S') + Path(frame_path).suffix)
    shutil.copyfile(frame_path, cover)
    songs = [['Frame of ' + captured.strftime('%H:%M:%S'), 'Camera', cover.resolve().as_uri(), 'None']]
    return '{!r}@{!r}@{!r}'.format('None', captured.strftime('%Y-%m-%d %H:%M:%S'), songs)


def open_frame_pipe():
    """The app creates DebugCS only after starting this script, so it is tried until it opens."""
    deadline = time.monotonic() + PIPE_WAIT_SECONDS
    while True:
        try:
            return open(FRAME_PIPE, 'rb', buffering=0)
        except OSError:
            if time.monotonic() > deadline:
                raise
            time.sleep(0.05)


def send_reply(line):
    """Serves DebugPY to one reader. No first-instance flag and no instance limit, since the app may
    still hold its end of the last run's pipe."""
    import _winapi
    pipe = _winapi.CreateNamedPipe(REPLY_PIPE, _winapi.PIPE_ACCESS_DUPLEX, _winapi.PIPE_WAIT,
                                   _winapi.PIPE_UNLIMITED_INSTANCES, 4096, 4096,
                                   _winapi.NMPWAIT_WAIT_FOREVER, _winapi.NULL)
    try:
        try:
            _winapi.ConnectNamedPipe(pipe)
        except OSError as error:  # the app may connect between the two calls
            if error.winerror != ERROR_PIPE_CONNECTED:
                raise
        _winapi.WriteFile(pipe, (line + '\n').encode('utf-8'))
        # Returns once the app has read the line, so closing loses none of it.
        ctypes.windll.kernel32.FlushFileBuffers(ctypes.c_void_p(pipe))
    finally:
        _winapi.CloseHandle(pipe)


def main():
    with open_frame_pipe() as pipe:
        frame_path = read_dotnet_string(pipe)
    send_reply(build_playlist_line(frame_path))


if __name__ == '__main__':
    main()
