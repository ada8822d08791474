/*
 * Holds one file system's usage figures (total, available and used amounts, use percentage, device
 * name and mount point) as plain values that callers set. Nothing here computes or cross-checks
 * them, so Used and UsePercent need not agree with Total.
 */
using System;

namespace Zalvitec.Common.FileSystem.Unix
{
	[Serializable]
	public class FileSystemUsage : ICloneable
	{
		private long _Total;
		private long _Available;
		private long _Used;
		private double _UsePercent;
		private string _FileSystem;
		private string _MountedOn;

		/// <summary>
		/// Every numeric figure starts at -1, which marks it as not yet filled and keeps it
		/// distinct from a real zero reading; the two strings start empty rather than null.
		/// </summary>
		public FileSystemUsage()
		{
			_Total = -1;
			_Available = -1;
			_Used = -1;
			_UsePercent = -1;
			_MountedOn = string.Empty;
			_FileSystem = string.Empty;
		}

		/// <summary>
		/// Only the file system name is taken; the figures keep the -1 defaults from the chained
		/// constructor.
		/// </summary>
		public FileSystemUsage(string fileSystem)
			: this()
		{
			_FileSystem = fileSystem;
		}

		public long Total
		{
			get { return _Total; }
			set { _Total = value; }
		}

		public long Available
		{
			get { return _Available; }
			set { _Available = value; }
		}

		public long Used
		{
			get { return _Used; }
			set { _Used = value; }
		}

		public double UsePercent
		{
			get { return _UsePercent; }
			set { _UsePercent = value; }
		}

		public string FileSystem
		{
			get { return _FileSystem; }
			set { _FileSystem = value; }
		}

		public string MountedOn
		{
			get { return _MountedOn; }
			set { _MountedOn = value; }
		}

		#region ICloneable Members

		/// <summary>
		/// Returns a separate instance with all six fields copied; the strings are shared
		/// references to immutable values.
		/// </summary>
		public object Clone()
		{
			FileSystemUsage usage = new FileSystemUsage();
			usage._Available = _Available;
			usage._FileSystem = _FileSystem;
			usage._MountedOn = _MountedOn;
			usage._Total = _Total;
			usage._Used = _Used;
			usage._UsePercent = _UsePercent;
			return usage;
		}

		#endregion
	}
}
