/*
 * Wraps a FileInfo as a tree node. Path and Key are the full file name and Caption the bare name.
 * GetParent builds a directory node only when the containing directory exists.
 */
using System.IO;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
	public class FSFileNode : FSNode
	{
		public FSFileNode(FileInfo source)
			: base(source)
		{
			Path = source.FullName;
			Caption = source.Name;
			Key = source.FullName;
		}

		public FSFileNode(string path)
			: this(new FileInfo(path))
		{
		}

		/// <inheritdoc/>
		public override FSNode GetParent()
		{
			var source = SourceFromBase as FileInfo;

			if (source != null && source.Directory != null && source.Directory.Exists)
			{
				return new FSDirectoryNode(source.Directory);
			}
			return null;
		}
	}
}
