#!/usr/bin/env python3
"""Writes the silent XACT placeholders that Game1.Initialize() opens: audio.xgs (categories
Global, Default and Music), "Wave Bank.xwb" (one short silent 16-bit PCM wave) and
"Sound Bank.xsb" (one simple cue for every name the game plays, each playing that wave),
laid out as MonoGame's XACT readers (MonoGame.Framework/Audio/Xact) parse them.
Run it from this folder; the files it writes are committed."""
import struct

CATEGORIES = ["Global", "Default", "Music"]
MUSIC_CUES = ["ambient"]
CUES = MUSIC_CUES + ["vo (intro)"] + ["vo (%d)" % i for i in range(13)] + [
    "dalsaza", "click", "nav", "scream", "door", "buy", "laugh", "explosion",
    "death0", "death1", "death2", "hit", "shield", "shoot_one", "shoot_many"]
WAVE_BANK = b"Wave Bank"
RATE = 22050
SILENCE = bytes(RATE // 10 * 2)  # a tenth of a second, mono, 16-bit
VOLUME_0DB = 0xB4


def name64(name):
    return name.ljust(64, b"\0")


def settings():
    header_size = 4 + 2 * 3 + 4 * 2 + 1 + 2 * 7 + 4 * 11
    cats_offset = header_size
    names_offset = cats_offset + 10 * len(CATEGORIES)
    names = b"".join(c.encode() + b"\0" for c in CATEGORIES)
    end = names_offset + len(names)
    header = b"XGSF" + struct.pack("<HHHIIB", 46, 42, 0, 0, 0, 3)
    header += struct.pack("<HHHHHHH", len(CATEGORIES), 0, 0, 0, 0, 0, 0)
    header += struct.pack("<11I", cats_offset, end, 0, 0, 0, 0, names_offset, end, 0, 0, 0)
    # max instances (none), fade in, fade out, instance flags, unknown, volume, visibility
    cats = b"".join(struct.pack("<BHHBHBB", 0xFF, 0, 0, 0, 0xFFFF, VOLUME_0DB, 2) for _ in CATEGORIES)
    return header + cats + names


def wave_bank():
    header_size = 4 + 4 * 2 + 8 * 5
    data_offset = header_size
    data = struct.pack("<ii", 0, 1) + name64(WAVE_BANK) + struct.pack("<iiiq", 24, 64, 4, 0)
    meta_offset = data_offset + len(data)
    # PCM, 1 channel, RATE Hz, block align 2, 16 bits
    wave_format = 0 | (1 << 2) | (RATE << 5) | (2 << 23) | (1 << 31)
    meta = struct.pack("<IIiiii", 0, wave_format, 0, len(SILENCE), 0, 0)
    wave_offset = meta_offset + len(meta)
    segments = [(data_offset, len(data)), (meta_offset, len(meta)), (0, 0), (0, 0), (wave_offset, len(SILENCE))]
    header = b"WBND" + struct.pack("<ii", 46, 44) + b"".join(struct.pack("<ii", o, n) for o, n in segments)
    return header + data + meta + SILENCE


def sound_bank():
    header_size = 4 + 2 * 3 + 4 * 2 + 1 + 2 * 4 + 1 + 2 * 3 + 4 * 10
    names = b"".join(c.encode() + b"\0" for c in CUES)
    bank_names_offset = header_size
    cues_offset = bank_names_offset + 64
    sounds_offset = cues_offset + 5 * len(CUES)
    sound_size = 1 + 2 + 1 + 2 + 1 + 2 + 2 + 1
    names_offset = sounds_offset + sound_size * len(CUES)
    header = b"SDBK" + struct.pack("<HHHIIB", 46, 43, 0, 0, 0, 3)
    header += struct.pack("<HHHHBHHH", len(CUES), 0, 0, len(CUES), 1, len(CUES), len(names), 0)
    header += struct.pack("<10I", cues_offset, 0, names_offset, 0, 0, 0, bank_names_offset, 0, 0, sounds_offset)
    cues = b"".join(struct.pack("<BI", 0, sounds_offset + sound_size * i) for i in range(len(CUES)))
    # simple sound: flags, category, volume, pitch, priority, filter, wave index, wave bank index
    sounds = b"".join(struct.pack("<BHBhBHHB", 0, CATEGORIES.index("Music" if c in MUSIC_CUES else "Default"), VOLUME_0DB, 0, 0, 0, 0, 0) for c in CUES)
    return header + name64(WAVE_BANK) + cues + sounds + names


for file_name, content in (("audio.xgs", settings()), ("Wave Bank.xwb", wave_bank()), ("Sound Bank.xsb", sound_bank())):
    with open(file_name, "wb") as f:
        f.write(content)
