#!/bin/sh
# ixleVan stand-in (cygwin-ixlevan and linux24 packages): the repository access the repository and host tools share,
# sourced by them. A
# repository target is osftp:host:port:timeout:/folder (OSFTP_USERNAME, OSFTP_PASSWORD; reached with sshpass and sftp)
# or a local folder (a CIFS share, cifs:domain;user@host/share/folder, only as its folder /share/folder on this machine,
# 127.0.0.1 or localhost, where /share exists); the callers escape its colons (\:) and may pass the variables' names in lower case.
OSFTP_USERNAME=${OSFTP_USERNAME:-$osftp_username}
OSFTP_PASSWORD=${OSFTP_PASSWORD:-$osftp_password}
target() { # the -o value: sets REPO (folder) and SFTP (user@host and port, empty for a local folder)
	t=$(printf '%s' "$1" | sed 's/\\:/:/g')
	case "$t" in
	osftp:*) SFTP_HOST=$(echo "$t" | cut -d: -f2); SFTP_PORT=$(echo "$t" | cut -d: -f3); REPO=$(echo "$t" | cut -d: -f5-) ;;
	cifs:*@127.0.0.1/*|cifs:*@localhost/*) SFTP_HOST=; REPO=/${t#*@*/}
		[ -d "/$(echo "${t#*@*/}" | cut -d/ -f1)" ] || { echo "FATAL cifs_cant_connect: no such share on this machine ($t)"; exit 1; } ;;
	cifs:*) echo "FATAL cifs_cant_connect: no CIFS share can be reached here ($t)"; exit 1 ;;
	*) SFTP_HOST=; REPO=$t ;;
	esac
	REPO=${REPO%/}
}
sftp_batch() { # the sftp commands on stdin; their output on stdout
	SSHPASS=$OSFTP_PASSWORD sshpass -e sftp -q -P "$SFTP_PORT" -oBatchMode=no -oStrictHostKeyChecking=no \
		-oUserKnownHostsFile=/dev/null -oLogLevel=ERROR -b - "$OSFTP_USERNAME@$SFTP_HOST"
}
r_mkdir() { # folder (and its parents)
	if [ -z "$SFTP_HOST" ]; then mkdir -p "$1"; return; fi
	p=; for d in $(echo "$1" | tr '/' ' '); do p="$p/$d"; echo "-mkdir \"$p\""; done | sftp_batch >/dev/null 2>&1
}
r_put() { # local file, repository file
	if [ -z "$SFTP_HOST" ]; then mkdir -p "$(dirname "$2")" && cp "$1" "$2"; return; fi
	r_mkdir "$(dirname "$2")" && echo "put \"$1\" \"$2\"" | sftp_batch >/dev/null 2>&1
}
r_get() { # repository file, local file
	if [ -z "$SFTP_HOST" ]; then cp "$1" "$2"; return; fi
	echo "get \"$1\" \"$2\"" | sftp_batch >/dev/null 2>&1
}
r_rm() { # repository files or folders (recursively)
	if [ -z "$SFTP_HOST" ]; then rm -rf "$@"; return; fi
	for f in "$@"; do
		r_ls "$f" 2>/dev/null | while read -r n; do r_rm "$f/$n"; done
		printf -- '-rm "%s"\n-rmdir "%s"\n' "$f" "$f"
	done | sftp_batch >/dev/null 2>&1
}
r_ls() { # the names in a repository folder; fails if it is none (or a file)
	if [ -z "$SFTP_HOST" ]; then [ -d "$1" ] && ls -A "$1"; return; fi
	echo "@ls -1a \"$1/\"" | sftp_batch 2>/dev/null | sed -n '/^sftp>/d; s|.*/||p' | grep -v '^\.\.\?$'
}
r_exists() { # repository file
	if [ -z "$SFTP_HOST" ]; then [ -e "$1" ]; return; fi
	echo "ls \"$1\"" | sftp_batch >/dev/null 2>&1
}
r_free() { # free bytes of the repository's file system
	if [ -z "$SFTP_HOST" ]; then df -k -P "$1" | awk 'NR==2 { print $4 * 1024 }'; return; fi
	echo "df \"$1\"" | sftp_batch | awk '$1 ~ /^[0-9]+$/ { print $3 * 1024; exit }'
}
r_mv() { # repository file, new name
	if [ -z "$SFTP_HOST" ]; then mv "$1" "$2"; return; fi
	echo "rename \"$1\" \"$2\"" | sftp_batch >/dev/null 2>&1
}
