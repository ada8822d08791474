/*
 * Holds the attributes of one Unix file as a listing reports them: security, size, modification
 * time, name, link target and type. The FileName setter keeps only the last path segment.
 * ParseFileType maps a listing's type character to UnixFileTypes, and CopyTo lets subclasses
 * extend cloning.
 */
using System;

namespace Zalvitec.Common.FileSystem.Unix
{
	[Serializable]
	public class UnixFileInfo : ICloneable
	{
		private UnixFileSecurityInfo _Security;
		private long _Size;
		private DateTime _Time;
		private string _FileName;
		private string _LinkTo;
		private UnixFileTypes _Type;

		/// <summary>
		/// Default constructor
		/// </summary>
		public UnixFileInfo()
		{
			// -1 and DateTime.MinValue mark size and time as not yet known; Security stays null
			// until it is assigned.
			_Size = -1;
			_Time = DateTime.MinValue;
			_FileName = string.Empty;
			_LinkTo = string.Empty;
			_Type = UnixFileTypes.RegularFile;
		}

		/// <summary>
		/// Constructor with FileName
		/// </summary>
		/// <param name="fileName"></param>
		public UnixFileInfo(string fileName)
			: this()
		{
			// Stores the argument as given, without the setter's reduction to the last path
			// segment and without its null handling.
			_FileName = fileName;
		}

		/// <summary>
		/// Security info
		/// </summary>
		public virtual UnixFileSecurityInfo Security
		{
			get { return _Security; }
			set { _Security = value; }
		}

		/// <summary>
		/// File size (Bytes)
		/// </summary>
		public virtual long Size
		{
			get { return _Size; }
			set { _Size = value; }
		}

		/// <summary>
		/// File modification time
		/// </summary>
		public virtual DateTime Time
		{
			get { return _Time; }
			set { _Time = value; }
		}

		public virtual long EpochTime
		{
			get
			{
				// The epoch value has Unspecified kind, so only _Time is converted. A UTC time one
				// day after the epoch gives 86400, while a local or unspecified _Time is first
				// shifted by the machine's offset.
				TimeSpan diff = _Time.ToUniversalTime() - new DateTime(1970, 1, 1);
				return (long)diff.TotalSeconds;
			}
		}

		/// <summary>
		/// File name
		/// </summary>
		public virtual string FileName
		{
			get { return _FileName; }
			// For example, "/home/u/a.txt" is stored as "a.txt"; null becomes empty.
			set { _FileName = (value == null) ? string.Empty : UnixPath.GetFileName(value); }
		}

		/// <summary>
		/// Symbolic link To
		/// </summary>
		public virtual string LinkTo
		{
			get { return _LinkTo; }
			set { _LinkTo = (value == null) ? string.Empty : value; }
		}

		/// <summary>
		/// File type
		/// </summary>
		public virtual UnixFileTypes Type
		{
			get { return _Type; }
			set { _Type = value; }
		}

		public static UnixFileTypes ParseFileType(string fileType)
		{
			switch (fileType)
			{
				case "-": return UnixFileTypes.RegularFile;
				case "d": return UnixFileTypes.Directory;
				case "b": return UnixFileTypes.BlockSpecialFile;
				case "c": return UnixFileTypes.CharacterSpecialFile;
				case "l": return UnixFileTypes.SymbolicLink;
				case "p": return UnixFileTypes.NamedPipe;
				case "s": return UnixFileTypes.DomainSocket;
				default: return UnixFileTypes.Unknown;
			}
		}

		public override string ToString()
		{
			return FileName;
		}

		#region ICloneable Members

		public virtual object Clone()
		{
			UnixFileInfo newInfo = new UnixFileInfo();
			CopyTo(newInfo);
			return newInfo;
		}

		public virtual void CopyTo(UnixFileInfo target)
		{
			// Security is deep-copied through its Clone. When the source has no Security, the
			// target keeps its existing one rather than having it cleared.
			target._FileName = _FileName;
			target._LinkTo = _LinkTo;
			if (_Security != null)
			{
				target._Security = _Security.Clone() as UnixFileSecurityInfo;
			}
			target._Size = _Size;
			target._Time = _Time;
			target._Type = _Type;
		}

		#endregion
	}
}
