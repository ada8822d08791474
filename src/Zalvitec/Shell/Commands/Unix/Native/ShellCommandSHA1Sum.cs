/*
 * Hashes every regular file under `Path` with `find | xargs sha1sum` and parses the output into
 * `SHAMessageDigest` items kept in the object. `Result` exposes that list only after a successful
 * `Parse`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.Common.FileSystem;
using System.Text.RegularExpressions;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    [Serializable]
    public class ShellCommandSHA1Sum : ShellCommand
    {
        private readonly List<SHAMessageDigest> _resultSet;

        public ShellCommandSHA1Sum(string path)
        {
            Path = path;
            _resultSet = new List<SHAMessageDigest>();
        }

        public string Path { get; set; }
        public bool Success { get; private set; }
        public IEnumerable<SHAMessageDigest> Result
        {
            // Stays null until a `Parse` call succeeds, and after a failed one.
            get { return Success ? _resultSet : null; }
        }

        public override object Parse(string output)
        {
            // Cleared first so repeated parses do not accumulate digests.
            _resultSet.Clear();
            // The message anywhere in the output marks the whole run as failed, even if other
            // files were hashed.
            if (output.Contains("No such file or directory"))
            {
                Success = false;
                return null;
            }
            Success = true;
            // Matches 40 lowercase hex digits, a space, a space or `*` (binary mode), then the
            // name up to the line end.
            var r = new Regex(@"(?<digest>[0-9a-f]{40}) [ *](?<filename>[^\r\n]*)");
            MatchCollection matches = r.Matches(output);
            foreach (Match match in matches)
            {
                _resultSet.Add(new SHAMessageDigest(match.Groups["digest"].Value, match.Groups["filename"].Value));
            }
            return _resultSet.AsReadOnly();
        }

        public override string Build(IShellEscaper escaper)
        {
            // `base.Build` is not called here. `Path` is single-quoted with `'\''` escaping, and
            // `-print0` with `xargs -0` keeps names containing spaces in one piece across the
            // pipe.
            return String.Format("find '{0}' -type f -name '*' -print0|xargs -0 sha1sum", Path == null ? null : Path.Replace("'", "'\\''"));
        }

        [Serializable]
        public class SHAMessageDigest
        {
            public SHAMessageDigest(string digest, string filename)
            {
                Digest = digest;
                Filename = filename;
            }

            public string Digest { get; private set; }
            public string Filename { get; set; }
        }
    }
}
