#!/bin/bash
# Stands in for the ixleVan virtual appliance (the Linux VM that the deploy wizard creates, issue 27): this machine's
# sshd on 127.0.0.3 port 22 (the port the service takes for an appliance), in a mount namespace of its own whose /etc
# is this machine's with the appliance's own files laid over it (overlayfs): /etc/vzvaversion (the appliance's version,
# which the service reads to know an appliance) and root's password, which is the appliance's (ixlevan). This
# machine's /etc is not written. The stand-in vCenter gives this address as the guest address of the VMs it imports
# (the deployed appliance).
set -euo pipefail
(exec 3<>/dev/tcp/127.0.0.3/22) 2>/dev/null && exit 0
va=${TMPDIR:-/tmp}/ixlevan-va
rm -rf "$va"; mkdir -p "$va/etc/ssh" "$va/work"
echo 1.5.0 > "$va/etc/vzvaversion"
sed "s|^root:[^:]*:|root:$(openssl passwd -6 ixlevan):|" /etc/shadow > "$va/etc/shadow"
chmod 640 "$va/etc/shadow"
ls /etc/ssh/ssh_host_*_key >/dev/null 2>&1 || ssh-keygen -A
cat > "$va/etc/ssh/ixlevan-va_config" <<CONF
Port 22
ListenAddress 127.0.0.3
PasswordAuthentication yes
PermitRootLogin yes
KbdInteractiveAuthentication yes
UsePAM yes
PidFile $va/sshd.pid
Subsystem sftp internal-sftp
CONF
unshare -m sh -c "mount -t overlay overlay -o lowerdir=/etc,upperdir=$va/etc,workdir=$va/work /etc && exec /usr/sbin/sshd -f /etc/ssh/ixlevan-va_config"
