/*
 * Builds an `rm` command for one path, adding `-r`, `-d` and `-f` in that order when set.
 * Recursive plus force gives "rm -r -f" followed by the prepared path.
 */
using System;
using System.Text;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    [Serializable]
    public class ShellCommandRm : ShellCommand
    {
        public override string Build(IShellEscaper escaper)
        {
            StringBuilder builder = new StringBuilder(base.Build(escaper));
            builder.Append("rm");
            if (_Recursive) builder.Append(" -r");
            if (_UnlinkDirectory) builder.Append(" -d");
            if (_Force) builder.Append(" -f");
            builder.Append(" ");
            builder.Append(UnixPath.Prepare(Path, escaper));
            return builder.ToString();
        }
        
        public string Path { get; set; }

        bool _UnlinkDirectory;
        public bool UnlinkDirectory { get { return _UnlinkDirectory; } set { _UnlinkDirectory = value; } }

        bool _Recursive;
        public bool Recursive { get { return _Recursive; } set { _Recursive = value; } }

        bool _Force;
        public bool Force { get { return _Force; } set { _Force = value; } }

        public ShellCommandRm(string path)
        {
            Path = path;
        }
    }
}
