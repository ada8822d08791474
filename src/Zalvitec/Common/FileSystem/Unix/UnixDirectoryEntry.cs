/*
 * Describes one directory listing entry with its inode, link count, optional child entries and
 * parent directory. Setting FileName to a path splits it: the directory part goes to
 * ParentDirectory and the base keeps the last segment. ToString joins the two back together.
 */
using System;

namespace Zalvitec.Common.FileSystem.Unix
{
	[Serializable]
	public class UnixDirectoryEntry : UnixFileInfo
	{
		private int _INode;
		private int _LinkCount;
		private UnixDirectoryEntry[] _Entries;
		private string _ParentDirectory;

		public UnixDirectoryEntry()
		{
			_INode = -1;
			_LinkCount = -1;
			_ParentDirectory = string.Empty;
		}

		public int LinkCount
		{
			get { return _LinkCount; }
			set { _LinkCount = value; }
		}

		public int INode
		{
			get { return _INode; }
			set { _INode = value; }
		}

		public UnixDirectoryEntry[] Entries
		{
			get { return _Entries; }
			set { _Entries = value; }
		}

		public string ParentDirectory
		{
			get { return _ParentDirectory; }
			set { _ParentDirectory = (value == null) ? string.Empty : value; }
		}

		public override string ToString()
		{
			if (ParentDirectory == string.Empty)
				return FileName;
			return UnixPath.Combine(ParentDirectory, FileName);
		}

		#region UnixFileInfo Members

		public override string FileName
		{
			get
			{
				return base.FileName;
			}
			set
			{
				// For example, "/var/log/syslog" gives "/var/log". A name with no slash, or
				// "/syslog" whose directory part is empty, leaves ParentDirectory unchanged.
				string s = UnixPath.GetDirectoryName(value);
				if(s != string.Empty)
					ParentDirectory = s;
				base.FileName = value;
			}
		}

		#endregion
		#region ICloneable Members

		public override object Clone()
		{
			UnixDirectoryEntry entry = new UnixDirectoryEntry();
			CopyTo(entry);
			return entry;
		}

		protected virtual void CopyTo(UnixDirectoryEntry target)
		{
			base.CopyTo(target);
			if (_Entries != null)
			{
				// Array.Clone copies only the array, so the child entries are shared with the
				// source.
				target._Entries = _Entries.Clone() as UnixDirectoryEntry[];
			}
			target._INode = _INode;
			target._LinkCount = _LinkCount;
			target._ParentDirectory = _ParentDirectory;
		}

		#endregion
	}
}
