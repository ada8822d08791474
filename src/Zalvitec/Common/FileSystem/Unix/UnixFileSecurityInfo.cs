/*
 * Combines a file's owner, group and numeric IDs with the three permission triplets. It converts
 * the triplets to and from a nine-character symbolic mode and a four-digit mode number. Both
 * conversions only split or join the work of the user, group and others objects, each of which
 * carries its own special bit. Clone replaces all three permission objects with copies, so a copy
 * does not share them with its source.
 */
using System;

namespace Zalvitec.Common.FileSystem.Unix
{
	[Serializable]
	public class UnixFileSecurityInfo : ICloneable
	{
		private string _Owner;
		private string _Group;
		private int _Uid;
		private int _Gid;
		private UserPermissionsClass _UserPermissions;
		private GroupPermissionsClass _GroupPermissions;
		private OthersPermissionsClass _OthersPermissions;

		/// <summary>
		/// Names start empty and IDs start at -1 to mark them as unset; all three permission
		/// objects exist once construction finishes.
		/// </summary>
		public UnixFileSecurityInfo()
		{
			_UserPermissions = new UserPermissionsClass();
			_GroupPermissions = new GroupPermissionsClass();
			_OthersPermissions = new OthersPermissionsClass();
			_Owner = string.Empty;
			_Group = string.Empty;
			_Uid = -1;
			_Gid = -1;
		}

		public UnixFileSecurityInfo(string owner, string group) : this()
		{
			_Owner = owner;
			_Group = group;
		}
		
		public UnixFileSecurityInfo(int uid, int gid) : this()
		{
			_Uid = uid;
			_Gid = gid;
		}

		public UnixFileSecurityInfo(string permissions, int uid, int gid)
			: this(uid, gid)
		{
			SymbolicMode = permissions;
		}

		public UnixFileSecurityInfo(string permissions, string owner, string group)
			: this(owner, group)
		{
			SymbolicMode = permissions;
		}

		public UnixFileSecurityInfo(int permissions, string owner, string group)
			: this(owner, group)
		{
			OctalMode = permissions;
		}

		/// <summary>
		/// Octal representation of permissions. range : 0000 - 7777
		/// </summary>
		public int OctalMode
		{
			get
			{
				// The number is built from decimal digits, not octal: special bits 4+1 with
				// triplets 7, 5 and 5 give 5755.
				return 1000 * (_UserPermissions.AdditionalBit + _GroupPermissions.AdditionalBit + _OthersPermissions.AdditionalBit) +
					100 * _UserPermissions.OctalMode +
					10 * _GroupPermissions.OctalMode +
					_OthersPermissions.OctalMode;
			}
			set
			{
				// For 4755, mm is 4. Each class takes its own digit and reads its own bit from mm,
				// so only the user class turns on set-user-ID.
				int mm = value / 1000;
				_UserPermissions.Parse(((value / 100) % 10), mm);
				_GroupPermissions.Parse(((value / 10) % 10), mm);
				_OthersPermissions.Parse((value % 10), mm);
			}
		}

		/// <summary>
		/// Symbolic mode. Ex : "rwxrwxrwx"
		/// </summary>
		public string SymbolicMode
		{
			get
			{
				return _UserPermissions.ToString() + _GroupPermissions.ToString() + _OthersPermissions.ToString();
			}
			set
			{
				// After trimming, the string needs at least nine characters, split into user,
				// group and others triplets. Shorter input throws, and characters past the ninth
				// are ignored.
				value = value.Trim();
				_UserPermissions.Parse(value.Substring(0, 3));
				_GroupPermissions.Parse(value.Substring(3, 3));
				_OthersPermissions.Parse(value.Substring(6, 3));
			}
		}

		public string Owner
		{
			get { return _Owner; }
			set { _Owner = value; }
		}

		public string Group
		{
			get { return _Group; }
			set { _Group = value; }
		}

		public GroupPermissionsClass GroupPermissions
		{
			get { return _GroupPermissions; }
			set { _GroupPermissions = value; }
		}

		public UserPermissionsClass UserPermissions
		{
			get { return _UserPermissions; }
			set { _UserPermissions = value; }
		}

		public OthersPermissionsClass OtherPermissions
		{
			get { return _OthersPermissions; }
			set { _OthersPermissions = value; }
		}

		public int Uid
		{
			get { return _Uid; }
			set { _Uid = value; }
		}

		public int Gid
		{
			get { return _Gid; }
			set { _Gid = value; }
		}

		public override string ToString()
		{
			return string.Format("mode={0}{1}{2}, owner={3}, group={4}",
				UserPermissions.ToString(), GroupPermissions.ToString(), OtherPermissions.ToString(), Owner, Group);
		}

		#region ICloneable Members
		public object Clone()
		{
			// Starts from a default instance whose fresh permission objects CopyTo then replaces
			// with clones; null permission objects make CopyTo throw.
			UnixFileSecurityInfo securityInfo = new UnixFileSecurityInfo();
			CopyTo(securityInfo);
			return securityInfo;
		}

		public virtual void CopyTo(UnixFileSecurityInfo target)
		{
			target._Uid = _Uid;
			target._Gid = _Gid;
			target._Owner = _Owner;
			target._Group = _Group;
			target._GroupPermissions = _GroupPermissions.Clone() as GroupPermissionsClass;
			target._UserPermissions = _UserPermissions.Clone() as UserPermissionsClass;
			target._OthersPermissions = _OthersPermissions.Clone() as OthersPermissionsClass;
		}

		#endregion
	}
}
