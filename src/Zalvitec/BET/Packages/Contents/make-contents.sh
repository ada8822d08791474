#!/bin/sh
# Builds the embedded package payloads (Packages.Contents.*) as plain stand-ins: each package carries one
# small shell script, vzversion, in the layout its package class installs, and the stand-in tools in tools/<package>/
# (one file a tool, each saying at its top what it stands in for). The real host-side tools replace them.
# Run from this folder: sh make-contents.sh
set -e
RELEASE=202612100000
WORK=$(mktemp -d)
trap 'rm -rf "$WORK"' EXIT

script() { # name
	printf '#!/bin/sh\n# ixleVan stand-in tool (%s package)\necho "ixleVan %s tools release %s"\n' "$1" "$1" "$RELEASE"
}

metadata() { # out, then each file's relative name and path
	out=$1; shift
	printf 'Release:  %s\r\nSourceURL:  stand-in\r\n' "$RELEASE" > "$out"
	while [ $# -gt 1 ]; do printf '%s\t%s\r\n' "$(sha1sum "$2" | cut -c1-40)" "$1" >> "$out"; shift 2; done
}

le32() { # the 4 bytes of a little-endian Int32
	n=$1
	printf "\\$(printf %o $((n & 255)))\\$(printf %o $(((n >> 8) & 255)))\\$(printf %o $(((n >> 16) & 255)))\\$(printf %o $(((n >> 24) & 255)))"
}

# ZipPackage: gzip of [length][relative path][length][content] entries, paths as Windows paths
for pkg in cygwin cygwin-ixlevan; do
	script "$pkg" > "$WORK/vzversion"
	rel='vzbin\vzversion'
	{ le32 ${#rel}; printf '%s' "$rel"; le32 $(wc -c < "$WORK/vzversion"); cat "$WORK/vzversion"
	  for f in tools/$pkg/*; do [ -f "$f" ] || continue; r="vzbin\\${f##*/}"; le32 ${#r}; printf '%s' "$r"; le32 $(wc -c < "$f"); cat "$f"; done
	} | gzip -n9 > "$pkg.zip"
	set -- "$rel" "$WORK/vzversion"
	for f in tools/$pkg/*; do [ -f "$f" ] && set -- "$@" "vzbin\\${f##*/}" "$f"; done
	metadata "$pkg.zip.metadata" "$@"
done

# TarGzippedPackage: extracted in RemoteBasePath, files under RemoteInstalledPath (release folder, or vzlr1 for vzlock;
# vautil, the appliance utilities VzvaPackage extracts in /root/vautil, in the top folder)
for pkg in linux24 linux26-64 vzva vautil vzlock restoreos; do
	dir=$RELEASE; [ "$pkg" = vzlock ] && dir=vzlr1; [ "$pkg" = vautil ] && dir=.  # vautil: the tools at /root/vautil itself
	rm -rf "$WORK/t"; mkdir -p "$WORK/t/$dir"
	script "$pkg" > "$WORK/t/$dir/vzversion"; chmod 755 "$WORK/t/$dir/vzversion"
	for f in tools/$pkg/*; do [ -f "$f" ] && cp "$f" "$WORK/t/$dir/" && chmod 755 "$WORK/t/$dir/${f##*/}"; done
	tar -C "$WORK/t" --owner=0 --group=0 --mtime=@0 -cf - "$dir" | gzip -n9 > "$pkg.tar.gz"
	set -- vzversion "$WORK/t/$dir/vzversion"
	for f in tools/$pkg/*; do [ -f "$f" ] && set -- "$@" "${f##*/}" "$f"; done
	metadata "$pkg.tar.gz.metadata" "$@"
done
