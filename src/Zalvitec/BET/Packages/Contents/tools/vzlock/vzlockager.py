#!/usr/bin/env python3
# ixleVan stand-in for the host tool vzlockager.py (vzlock package): takes the lock <name> for <owner> with vzlock.py,
# as its own marker <name>.ager beside the lock file <name> that vzlock.py open/read/write/close keeps (waiting up to
# <timeout> seconds, taking over a lock older than <force> seconds), then every <speed> seconds asks "Command: " and refreshes
# the lock until the service answers Exit; errors are "vzlockager: <message>".
#   vzlockager.py <name> <speed> <force> <timeout> <owner> <path of vzlock.py>
import importlib.util, sys, time

name, speed, force, timeout, me, lib = sys.argv[1], int(sys.argv[2]), int(sys.argv[3]), int(sys.argv[4]), sys.argv[5], sys.argv[6]
spec = importlib.util.spec_from_file_location("vzlock", lib)
vzlock = importlib.util.module_from_spec(spec)
spec.loader.exec_module(vzlock)
name += ".ager"
if not vzlock.acquire(name, me, force, timeout):
    print("vzlockager: timed out waiting for the lock %s (held by %s)" % (name, vzlock.owner(name)), flush=True)
    sys.exit(1)
try:
    while True:
        print("Command: ", flush=True)
        reply = sys.stdin.readline().strip()
        if reply in ("Exit", ""):
            break
        if not vzlock.refresh(name, me):
            print("vzlockager: the lock %s was lost" % name, flush=True)
            sys.exit(1)
        time.sleep(speed)
finally:
    vzlock.release(name, me)
