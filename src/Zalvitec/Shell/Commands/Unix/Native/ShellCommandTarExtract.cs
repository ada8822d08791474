/*
 * Extracts selected members of a tar archive after changing into a destination directory, with an
 * optional decompression flag. Items are sorted by `TarItem.PositionSorter` in the constructor,
 * and only `Enabled` items are named on the command line, each with its own `-C` directory when
 * one is set and output is not going to standard output.
 */
using System;
using System.Collections;
using System.Text;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    [Serializable]
	public class ShellCommandTarExtract : ShellCommandTar
	{
		#region CommandMembers
        TarItem[] _Items;
		CompressionTypes _Uncompress;

        private readonly string _destinationPath;

        public ShellCommandTarExtract(params TarItem[] items)
            : this(string.Empty, string.Empty, items)
        {
		}

        public ShellCommandTarExtract(string destinationDirectory, string tarPath, params TarItem[] items)
            : base(tarPath)
        {
            _destinationPath = destinationDirectory;
            _Items = items;
            // `Array.Sort` reorders the array passed in, so a caller's array is reordered as well.
            // Arrays assigned later through `Items` are not sorted.
            if (_Items.Length > 0) Array.Sort(_Items, new TarItem.PositionSorter());
		}

		public override string Build(IShellEscaper escaper)
		{
            // The `cd` runs before `tar`. The destination goes through `escaper.Escape` rather
            // than `UnixPath.Prepare`.
            var builder = new StringBuilder(string.Format("cd {0}; ", escaper.Escape(_destinationPath)));
			builder.Append(base.Build(escaper));
			builder.Append(" -x");
			// Values without a case, such as no compression, add no flag. `Zip` is rejected by the
			// `Uncompress` setter.
			switch (_Uncompress)
			{
				case CompressionTypes.Bzip: builder.Append(" -j"); break;
				case CompressionTypes.Gzip: builder.Append(" -z"); break;
				case CompressionTypes.Compress: builder.Append(" -Z"); break;
			}
            foreach (TarItem item in ItemsToExtract)
            {
                // With `StdOut` set or no directory, only the member name is added. Otherwise `-C
                // dir` precedes the name so `tar` uses that directory for this member.
                if (StdOut || item.Directory == string.Empty) builder.AppendFormat(" {0}", UnixPath.Prepare(item.Name, escaper));
                else builder.AppendFormat(" -C {0} {1}", UnixPath.Prepare(item.Directory, escaper), UnixPath.Prepare(item.Name, escaper));
            }
			return builder.ToString();
		}
		#endregion

		#region Properties
        public string TarDirectory
        {
            get { return UnixPath.GetDirectoryName(TarPath); }
        }

        public TarItem[] Items { get { return _Items; } set { _Items = value; } }

        /// <summary>
        /// Builds a new array of enabled items on each access, keeping their sorted order.
        /// </summary>
        public TarItem[] ItemsToExtract
        {
            get
            {
                var items = new ArrayList();
                foreach (var item in _Items)
                    if (item.Enabled)
                        items.Add(item);
                return (TarItem[])items.ToArray(typeof(TarItem));
            }
        }

        public CompressionTypes Uncompress
        {
            get { return _Uncompress; }
            set
            {
                // `Zip` throws `ArgumentOutOfRangeException` because `Build` has no flag for it.
                if (value == CompressionTypes.Zip)
                    throw new ArgumentOutOfRangeException("value", value.ToString(), "This compression type is not supported");
                _Uncompress = value;
            }
        }
		#endregion
	}
}
