#!/bin/bash
# Stands in for the ixleVan virtual appliance (the Linux VM that the deploy wizard creates): this machine's
# sshd on 127.0.0.3 port 22 (the port the service takes for an appliance), in a mount namespace of its own whose /etc
# is this machine's with the appliance's own files laid over it (overlayfs): /etc/vzvaversion (the appliance's version,
# which the service reads to know an appliance) and root's password, which is the appliance's (ixlevan). This
# machine's /etc is not written. The stand-in vCenter gives this address as the guest address of the VMs it imports
# (the deployed appliance). Its data disk (the scratch disk the service and the replication engine look for): a disk
# image formatted ext4 and mounted at /scratch/sdb in that namespace, its loop device seen there as /dev/sdb (this
# machine's /dev is laid over; only the empty mount point /scratch is made on this machine).
set -euo pipefail
(exec 3<>/dev/tcp/127.0.0.3/22) 2>/dev/null && exit 0
va=${TMPDIR:-/tmp}/ixlevan-va
rm -rf "$va"; mkdir -p "$va/etc/ssh" "$va/work" "$va/dev" "$va/devwork" "$va/pts" /scratch
truncate -s 256M "$va/sdb.img"; mkfs.ext4 -q -F "$va/sdb.img"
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
unshare -m sh -c "mount -t overlay overlay -o lowerdir=/etc,upperdir=$va/etc,workdir=$va/work /etc &&
  mount -t tmpfs scratch /scratch && mkdir /scratch/sdb && mount -o loop $va/sdb.img /scratch/sdb &&
  cp -a \$(findmnt -no SOURCE /scratch/sdb) $va/dev/sdb && mount --bind /dev/pts $va/pts &&
  mount -t overlay overlay -o lowerdir=/dev,upperdir=$va/dev,workdir=$va/devwork /dev && mount --move $va/pts /dev/pts &&
  exec /usr/sbin/sshd -f /etc/ssh/ixlevan-va_config"
