#!/usr/bin/env python3
# ixleVan stand-in for the host tool vzlock.py (vzlock package): a lock shared by all ixleVan services on a host, kept
# as a file <name> holding its contents (the lock's XML), opened by one holder at a time through the marker
# <name>.metalock; a marker older than --force seconds may be taken over. Replies as the service reads them:
#   vzlock.py open <name> [--force N]   "vzlock: new" | "vzlock: exists" | "vzlock: busy for N seconds"
#   vzlock.py read|write|close|delete <name>   (write: the contents on stdin; "vzlock: not open" unless open)
# acquire/refresh/release below keep a file holding its owner, for vzlockager.py (its own marker <name>.ager).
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

def lock_open(name, force):
    meta = name + ".metalock"
    while True:
        try:
            os.close(os.open(meta, os.O_CREAT | os.O_EXCL | os.O_WRONLY, 0o644))
            break
        except FileExistsError:
            try:
                age = int(time.time() - os.path.getmtime(meta))
            except OSError:
                continue
            if force <= 0 or age <= force:
                return "vzlock: busy for %d seconds" % age
            os.remove(meta)
    if os.path.exists(name):
        return "vzlock: exists"
    open(name, "w").close()
    return "vzlock: new"

if __name__ == "__main__":
    op, name = sys.argv[1], sys.argv[2]
    if op == "open":
        print(lock_open(name, int(float(sys.argv[4])) if sys.argv[3:4] == ["--force"] else 0))
    elif not os.path.exists(name + ".metalock"):
        print("vzlock: not open")
    elif op == "read":
        with open(name) as f:
            sys.stdout.write(f.read())
    elif op == "write":
        with open(name, "w") as f:
            f.write(sys.stdin.read())
    elif op == "close":
        os.remove(name + ".metalock")
    elif op == "delete":
        os.remove(name); os.remove(name + ".metalock")
