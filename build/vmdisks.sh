#!/bin/bash
# The disks of the stand-in vCenter's VMs (stubs/Zalvitec.Vmware.Vim/VimStandInInventory.xml) on this machine as the
# ESX host (build/host.sh): /vmfs/volumes/<datastore uuid>/<vm>/<vm>-flat.vmdk, each a small raw disk image holding an
# ext4 file system with a few files (e2fsprogs' mke2fs -d), so that a save point's disk can be read file by file.
set -euo pipefail
vol=/vmfs/volumes
disk() { # datastore uuid, vm, file name, size in MB
	local dir=$vol/$1/$2 files
	mkdir -p "$dir"
	[ -s "$dir/$3" ] && return 0
	files=$(mktemp -d)
	mkdir -p "$files/etc" "$files/home/$2"
	echo "$2" > "$files/etc/hostname"
	printf 'disk %s of %s\n' "$3" "$2" > "$files/home/$2/readme.txt"
	seq 1 2000 > "$files/home/$2/numbers.txt"
	mke2fs -q -t ext4 -L "$2" -d "$files" "$dir/$3" "$4M" >/dev/null
	rm -rf "$files"
	chown -R ixlevan "$dir"
}
disk 4e6f8a2b1c3d5e7f90a1b2c3 web01 web01-flat.vmdk 8
disk 4e6f8a2b1c3d5e7f90a1b2c3 web01 web01_1-flat.vmdk 4
disk 4e6f8a2b1c3d5e7f90a1b2c4 db01 db01-flat.vmdk 8
disk 4e6f8a2b-1c3d5e7f-90a1-00000000b2c5 app01 app01-flat.vmdk 8
