/*
 * Represents the user triplet of a Unix mode together with its set-user-ID flag. The flag is read
 * from an 's' or 'S' third character or from bit 0x4 of the special digit, shown again by
 * ToString, and reported through AdditionalBit for UnixFileSecurityInfo to sum.
 */
using System;

namespace Zalvitec.Common.FileSystem.Unix
{
	[Serializable]
	public class UserPermissionsClass : AbstractPermissionsClass
	{
		#region Private variables

		private bool _SetUserId;

		#endregion

		#region Constructors

		public UserPermissionsClass()
		{
			_SetUserId = false;
		}

		public UserPermissionsClass(string mode)
			: base(mode)
		{
			_SetUserId = false;
		}

		public UserPermissionsClass(int mode)
			: base(mode)
		{
			_SetUserId = false;
		}

		#endregion

		#region AbstractPermissionsClass Members

		public override void Parse(string mode)
		{
			base.Parse(mode);
			char c = mode[2];
			// 's' means set-user-ID plus execute and 'S' means set-user-ID without it; any other
			// character leaves Execute as base.Parse set it.
			if ((_SetUserId = ((c == 's') || (c == 'S'))))
			{
				Execute = (c == 's');
			}
		}

		public override void Parse(int classMode, int additionalMode)
		{
			Parse(classMode);
			// Special digit 6 gives (6>>2)&1 = 1, so set-user-ID is on.
			_SetUserId = (((additionalMode >> 2) & 0x1) == 1);
		}

		public override string ToString()
		{
			string res = base.ToString();
			if (_SetUserId)
			{
				res = res.Substring(0, 2) + (Execute ? "s" : "S");
			}
			return res;
		}

		#endregion

		#region Properties

		public bool SetUserId
		{
			get { return _SetUserId; }
			set { _SetUserId = value; }
		}

		#endregion

		#region Adiditonal properties

		public override int AdditionalBit
		{
			get
			{
				return _SetUserId ? 0x4 : 0;
			}
		}

		#endregion

		#region ICloneable Members

		public override object Clone()
		{
			UserPermissionsClass gpc = new UserPermissionsClass();
			gpc._SetUserId = _SetUserId;
			CopyTo(gpc);
			return gpc;
		}

		#endregion
	}
}
