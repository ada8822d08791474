#!/bin/bash
# This machine as the ESX host and the SFTP repository server (../shared/BUILD.md, "The hosts"): Debian's sshd on
# 127.0.0.1:2222 (and 127.0.0.2:2222, the address of a second host) with password login for the user that the host connections and the SFTP repositories carry
# (ixlevan / ixlevan, made here with root's rights; root's own password is left alone), bash as its shell, the sftp subsystem.
# The stand-in vCenter's datastores are folders under /vmfs/volumes/<uuid> (VimStandInInventory.xml), the SFTP
# repository's folder is /srv/ixlevan-repo.
set -euo pipefail
# as an ESX login is, the host connection's user acts as root (installing the host tools chowns them to root)
if [ "$(id -u ixlevan 2>/dev/null)" != 0 ]; then
  userdel -f ixlevan >/dev/null 2>&1 || true
  useradd -o -u 0 -g 0 -M -d /home/ixlevan -s /bin/bash ixlevan
fi
mkdir -p /home/ixlevan
echo 'ixlevan:ixlevan' | chpasswd
# the second host's name, as the stand-in inventory gives it (the service looks it up)
grep -q '^127.0.0.2 ' /etc/hosts || echo '127.0.0.2 esx2.localdomain esx2' >> /etc/hosts
mkdir -p /run/sshd /vmfs/volumes/4e6f8a2b1c3d5e7f90a1b2c3 /vmfs/volumes/4e6f8a2b1c3d5e7f90a1b2c4 /vmfs/volumes/4e6f8a2b-1c3d5e7f-90a1-00000000b2c5 /srv/ixlevan-repo
ln -sfn 4e6f8a2b1c3d5e7f90a1b2c3 /vmfs/volumes/datastore1
ln -sfn 4e6f8a2b1c3d5e7f90a1b2c4 /vmfs/volumes/datastore2
ln -sfn 4e6f8a2b-1c3d5e7f-90a1-00000000b2c5 /vmfs/volumes/datastore3
chown -R ixlevan /vmfs/volumes /srv/ixlevan-repo
ls /etc/ssh/ssh_host_*_key >/dev/null 2>&1 || ssh-keygen -A
run=${TMPDIR:-/tmp}
cat > $run/ixlevan-sshd_config <<CONF
Port 2222
ListenAddress 127.0.0.1
ListenAddress 127.0.0.2
PasswordAuthentication yes
PermitRootLogin yes
KbdInteractiveAuthentication yes
UsePAM yes
PidFile $run/ixlevan-sshd.pid
Subsystem sftp internal-sftp
CONF
(exec 3<>/dev/tcp/127.0.0.1/2222) 2>/dev/null || /usr/sbin/sshd -f $run/ixlevan-sshd_config
# the FTP repository server: Debian's vsftpd on 127.0.0.2:21, local users (ixlevan / ixlevan) with write access
mkdir -p /var/run/vsftpd/empty
cat > $run/ixlevan-vsftpd.conf <<CONF
listen=YES
listen_address=127.0.0.2
listen_port=21
background=YES
anonymous_enable=NO
local_enable=YES
write_enable=YES
pam_service_name=vsftpd
secure_chroot_dir=/var/run/vsftpd/empty
seccomp_sandbox=NO
CONF
(exec 3<>/dev/tcp/127.0.0.2/21) 2>/dev/null || /usr/sbin/vsftpd $run/ixlevan-vsftpd.conf
