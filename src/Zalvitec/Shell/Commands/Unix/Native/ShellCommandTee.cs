/*
 * Builds a tee command that copies piped input to the given files while still passing it to
 * standard output. The constructors chain down to the files-only one, which turns StdOut on. The
 * Append and IgnoreInterrupts flags add -a and -i before the prepared file paths.
 */
using System.Text;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    internal class ShellCommandTee : ShellCommand
    {
        #region Constructors

        /// <summary>
        /// Chains through the two-argument constructor, so Append is assigned twice with the same
        /// value.
        /// </summary>
        public ShellCommandTee(bool append, bool ignoreInterrupts, params string[] files) : this(append, files)
        {
            Append = append;
            IgnoreInterrupts = ignoreInterrupts;
        }

        public ShellCommandTee(bool append, params string[] files) : this(files)
        {
            Append = append;
        }

        public ShellCommandTee(params string[] files)
        {
            StdOut = true;
            Files = files;
        }

        #endregion
        #region Overrides

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder sb = new StringBuilder(base.Build(escaper));
            sb.Append("tee");

            if (Append)
                sb.Append(" -a");

            if (IgnoreInterrupts)
                sb.Append(" -i");

            foreach (string file in Files)
                sb.AppendFormat(" {0}", UnixPath.Prepare(file, escaper));

            return sb.ToString();
        }

        #endregion
        #region Properties

        public override bool StdOut
        {
            get { return base.StdOut; }
            // The assigned value is ignored, so StdOut stays true.
            set { base.StdOut = true; }
        }

        public string[] Files { get; set; }
        public bool Append { get; set; }
        public bool IgnoreInterrupts { get; set; }

        #endregion
    }
}
