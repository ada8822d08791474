/*
 * Describes one entry of a tar listing: its position, an enabled flag, its directory and its name,
 * on top of the inherited file information. Path joins Directory with FileName, falling back to
 * the raw Name, and PositionSorter orders items by Position.
 */
using System;
using System.Collections;

namespace Zalvitec.Common.FileSystem.Unix
{
	[Serializable]
	public class TarItem : UnixFileInfo
	{
		private int _Position;
		private bool _Enabled;
		private string _Directory;
		private string _Name;

		public TarItem()
			: base (string.Empty)
		{
			_Directory = string.Empty;
			_Name = string.Empty;
			_Enabled = false;
			_Position = -1;
		}

		public int Position
		{
			get { return _Position; }
			set { _Position = value; }
		}

		public string Directory
		{
			get { return _Directory; }
			set { _Directory = (value == null) ? string.Empty : value; }
		}

		public string Path
		{
			get
			{
				// FileName holds only the last path segment, so Name "a/b.txt" with Directory "d"
				// yields "d/b.txt".
				string fileName = (FileName == string.Empty) ? _Name : FileName;
				if (_Directory == string.Empty)
					return fileName;
				return UnixPath.Combine(_Directory, fileName);
			}
		}

		public bool Enabled
		{
			get { return _Enabled; }
			set { _Enabled = value; }
		}

		public string Name
		{
			get { return _Name; }
			set
			{
				_Name = (value == null) ? string.Empty : value;
				// FileName is filled only while it is still empty, so a later Name does not
				// replace an existing FileName.
				if (FileName == string.Empty)
					FileName = value;
			}
		}

		public override string ToString()
		{
			return string.Format("TarItem(Position = [{0}], Name = [{1}], Enabled = [{2}], Directory = [{3}], FileName = [{4}], Path = [{5}])",
				_Position, _Name, _Enabled, _Directory, FileName, Path);
		}

		public class PositionSorter : IComparer
		{
			public int Compare(object x, object y)
			{
				// Any argument that is not a TarItem, including null, throws.
				if (!(x is TarItem) || !(y is TarItem))
					throw new ArgumentException("Both parameters must be of type Zalvitec.Unix.FileSystem.TarItem");
				return ((TarItem)x)._Position.CompareTo(((TarItem)y)._Position);
			}
		}
	}
}
