#!/usr/bin/env python3
# ixleVan stand-in for the host tool vzlock.py (vzlock package): a lock shared by all ixleVan services on a host, kept
# as a file <name> holding its owner; a lock not refreshed for <force> seconds may be taken over.
#   vzlock.py acquire <name> <owner> <force> <timeout>   |   vzlock.py refresh|release <name> <owner>
import os, sys, time

def owner(name):
    try:
        with open(name) as f:
            return f.read().strip()
    except OSError:
        return None

def acquire(name, me, force, timeout):
    until = time.time() + timeout
    while True:
        try:
            fd = os.open(name, os.O_CREAT | os.O_EXCL | os.O_WRONLY, 0o644)
            os.write(fd, me.encode()); os.close(fd)
            return True
        except FileExistsError:
            if owner(name) == me:
                return True
            try:
                if time.time() - os.path.getmtime(name) > force:
                    os.remove(name)
                    continue
            except OSError:
                continue
        if time.time() > until:
            return False
        time.sleep(1)

def refresh(name, me):
    if owner(name) != me:
        return False
    os.utime(name)
    return True

def release(name, me):
    if owner(name) == me:
        os.remove(name)
    return True

if __name__ == "__main__":
    op, name, me = sys.argv[1], sys.argv[2], sys.argv[3]
    ok = acquire(name, me, int(sys.argv[4]), int(sys.argv[5])) if op == "acquire" else refresh(name, me) if op == "refresh" else release(name, me)
    print("OK" if ok else "FAILED")
    sys.exit(0 if ok else 1)
