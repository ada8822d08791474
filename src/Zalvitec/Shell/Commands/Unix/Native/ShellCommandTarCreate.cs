/*
 * Builds a tar create command by appending "-c" and each enabled item, escaped through
 * UnixPath.Prepare, to the base command text; the item array can be swapped through Items before
 * Build runs.
 */
using System;
using System.Text;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	class ShellCommandTarCreate : ShellCommandTar
	{
        TarItem[] _Items;

        public ShellCommandTarCreate(params TarItem[] items)
            : this(string.Empty, items)
        {
		}

        public ShellCommandTarCreate(string tarPath, params TarItem[] items)
            : base(tarPath)
        {
            _Items = items;
		}

		public override string Build(IShellEscaper escaper)
		{
			StringBuilder builder = new StringBuilder(base.Build(escaper));
            builder.Append(" -c");
            foreach (TarItem item in _Items)
            {
                if (item.Enabled)
                {
                    // An item with an empty directory adds only its name; otherwise it adds " -C
                    // dir name", so tar changes into dir before adding name, and disabled items
                    // add nothing.
                    if (item.Directory == string.Empty) builder.AppendFormat(" {0}", UnixPath.Prepare(item.Name, escaper));
                    else builder.AppendFormat(" -C {0} {1}", UnixPath.Prepare(item.Directory, escaper), UnixPath.Prepare(item.Name, escaper));
                }
            }
			return builder.ToString();
		}

		#region Properties
        public TarItem[] Items { get { return _Items; } set { _Items = value; } }
		#endregion
	}
}
