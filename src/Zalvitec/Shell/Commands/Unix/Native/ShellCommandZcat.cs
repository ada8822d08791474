/*
 * Builds a zcat command on top of ShellCommandGunzip's options and files, with StdOut forced on so
 * the decompressed data goes to standard output.
 */
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    internal class ShellCommandZcat : ShellCommandGunzip
    {
        #region Constructors

        public ShellCommandZcat(params string[] files) : base(files)
        {
            StdOut = true;
        }

        #endregion
        #region Overrides

        public override bool StdOut
        {
            get { return base.StdOut; }
            // The assigned value is ignored, so StdOut stays true.
            set { base.StdOut = true; }
        }

        public override string Build(IShellEscaper escaper)
        {
            return base.Build(escaper) + "zcat";
        }

        #endregion
    }
}
