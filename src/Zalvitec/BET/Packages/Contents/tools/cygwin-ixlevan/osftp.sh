#!/bin/sh
# ixleVan stand-in (cygwin-ixlevan and linux24 packages): the repository access the repository and host tools share,
# sourced by them. A
# repository target is osftp:host:port:timeout:/folder (OSFTP_USERNAME, OSFTP_PASSWORD; reached with sshpass and sftp)
# or ftp:host:port:/folder: (FTP_USERNAME, FTP_PASSWORD; reached with curl)
# or a local folder (a CIFS share, cifs:domain;user@host/share/folder, only as its folder /share/folder on this machine,
# 127.0.0.1 or localhost, where /share exists; an NFS, DD Boost or NVSD server, nfs:..., ddb:..., http:..., can't be
# reached); the callers escape its colons (\:) and may pass the variables' names in lower case.
OSFTP_USERNAME=${OSFTP_USERNAME:-$osftp_username}
OSFTP_PASSWORD=${OSFTP_PASSWORD:-$osftp_password}
FTP_USERNAME=${FTP_USERNAME:-$ftp_username}
FTP_PASSWORD=${FTP_PASSWORD:-$ftp_password}
target() { # the -o value: sets REPO (folder) and SFTP (user@host and port, empty for a local folder)
	t=$(printf '%s' "$1" | sed 's/\\:/:/g')
	case "$t" in
	osftp:*) SFTP_HOST=$(echo "$t" | cut -d: -f2); SFTP_PORT=$(echo "$t" | cut -d: -f3); REPO=$(echo "$t" | cut -d: -f5-) ;;
	ftp:*) SFTP_HOST=; FTP_HOST=$(echo "$t" | cut -d: -f2); FTP_PORT=$(echo "$t" | cut -d: -f3); REPO=$(echo "$t" | cut -d: -f4) ;;
	cifs:*@127.0.0.1/*|cifs:*@localhost/*) SFTP_HOST=; REPO=/${t#*@*/}
		[ -d "/$(echo "${t#*@*/}" | cut -d/ -f1)" ] || { echo "FATAL cifs_cant_connect: no such share on this machine ($t)"; exit 1; } ;;
	cifs:*) echo "FATAL cifs_cant_connect: no CIFS share can be reached here ($t)"; exit 1 ;;
	nfs:*) echo "FATAL nfs_mountd_connect: no NFS server can be reached here ($t)"; exit 1 ;;
	ddb:*) echo "FATAL ddb_error: no DD Boost server can be reached here ($t)"; exit 1 ;;
	http:*) echo "FATAL http_conn: no NVSD server can be reached here ($t)"; exit 1 ;;
	*) SFTP_HOST=; REPO=$t ;;
	esac
	REPO=${REPO%/}
}
ftp() { # the path (an absolute one), then curl's arguments after the FTP login
	p=$1; shift
	curl -s -S --user "$FTP_USERNAME:$FTP_PASSWORD" "$@" "ftp://$FTP_HOST:${FTP_PORT:-21}/$p"
}
sftp_batch() { # the sftp commands on stdin; their output on stdout
	SSHPASS=$OSFTP_PASSWORD sshpass -e sftp -q -P "$SFTP_PORT" -oBatchMode=no -oStrictHostKeyChecking=no \
		-oUserKnownHostsFile=/dev/null -oLogLevel=ERROR -b - "$OSFTP_USERNAME@$SFTP_HOST"
}
r_mkdir() { # folder (and its parents)
	if [ -n "$FTP_HOST" ]; then ftp "$1/" --ftp-create-dirs -o /dev/null 2>/dev/null; return; fi
	if [ -z "$SFTP_HOST" ]; then mkdir -p "$1"; return; fi
	p=; for d in $(echo "$1" | tr '/' ' '); do p="$p/$d"; echo "-mkdir \"$p\""; done | sftp_batch >/dev/null 2>&1
}
r_put() { # local file, repository file
	if [ -n "$FTP_HOST" ]; then ftp "$2" --ftp-create-dirs -T "$1" 2>/dev/null; return; fi
	if [ -z "$SFTP_HOST" ]; then mkdir -p "$(dirname "$2")" && cp "$1" "$2"; return; fi
	r_mkdir "$(dirname "$2")" && echo "put \"$1\" \"$2\"" | sftp_batch >/dev/null 2>&1
}
r_get() { # repository file, local file
	if [ -n "$FTP_HOST" ]; then ftp "$1" -o "$2" 2>/dev/null; return; fi
	if [ -z "$SFTP_HOST" ]; then cp "$1" "$2"; return; fi
	echo "get \"$1\" \"$2\"" | sftp_batch >/dev/null 2>&1
}
r_rm() { # repository files or folders (recursively)
	if [ -n "$FTP_HOST" ]; then
		for f in "$@"; do
			r_ls "$f" 2>/dev/null | while read -r n; do r_rm "$f/$n"; done
			ftp / -o /dev/null -Q "*DELE $f" -Q "*RMD $f" 2>/dev/null
		done; return 0
	fi
	if [ -z "$SFTP_HOST" ]; then rm -rf "$@"; return; fi
	for f in "$@"; do
		r_ls "$f" 2>/dev/null | while read -r n; do r_rm "$f/$n"; done
		printf -- '-rm "%s"\n-rmdir "%s"\n' "$f" "$f"
	done | sftp_batch >/dev/null 2>&1
}
r_ls() { # the names in a repository folder; fails if it is none (or a file)
	if [ -n "$FTP_HOST" ]; then ftp "$1/" --list-only 2>/dev/null | tr -d '\r' | grep -v '^\.\.\?$'; return; fi
	if [ -z "$SFTP_HOST" ]; then [ -d "$1" ] && ls -A "$1"; return; fi
	echo "@ls -1a \"$1/\"" | sftp_batch 2>/dev/null | sed -n '/^sftp>/d; s|.*/||p' | grep -v '^\.\.\?$'
}
r_exists() { # repository file
	if [ -n "$FTP_HOST" ]; then ftp "$1/" --list-only >/dev/null 2>&1 || ftp "$1" -I >/dev/null 2>&1; return; fi
	if [ -z "$SFTP_HOST" ]; then [ -e "$1" ]; return; fi
	echo "ls \"$1\"" | sftp_batch >/dev/null 2>&1
}
r_free() { # free bytes of the repository's file system (FTP tells none)
	if [ -n "$FTP_HOST" ]; then return 1; fi
	if [ -z "$SFTP_HOST" ]; then df -k -P "$1" | awk 'NR==2 { print $4 * 1024 }'; return; fi
	echo "df \"$1\"" | sftp_batch | awk '$1 ~ /^[0-9]+$/ { print $3 * 1024; exit }'
}
r_mv() { # repository file, new name
	if [ -n "$FTP_HOST" ]; then ftp / -o /dev/null -Q "RNFR $1" -Q "RNTO $2" 2>/dev/null; return; fi
	if [ -z "$SFTP_HOST" ]; then mv "$1" "$2"; return; fi
	echo "rename \"$1\" \"$2\"" | sftp_batch >/dev/null 2>&1
}
