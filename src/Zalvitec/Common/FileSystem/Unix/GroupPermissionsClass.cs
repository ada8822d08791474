/*
 * Represents the group triplet of a Unix mode together with its set-group-ID flag. The flag is
 * read from an 's' or 'S' third character or from bit 0x2 of the special digit, shown again by
 * ToString, and reported through AdditionalBit for UnixFileSecurityInfo to sum.
 */
using System;

namespace Zalvitec.Common.FileSystem.Unix
{
	[Serializable]
	public class GroupPermissionsClass : AbstractPermissionsClass
	{
		#region Private variables

		private bool _SetGroupId;

		#endregion

		#region Constructors

		public GroupPermissionsClass()
		{
			_SetGroupId = false;
		}

		public GroupPermissionsClass(string mode)
			: base(mode)
		{
			_SetGroupId = false;
		}

		public GroupPermissionsClass(int mode)
			: base(mode)
		{
			_SetGroupId = false;
		}

		#endregion

		#region AbstractPermissionsClass Members

		public override void Parse(string mode)
		{
			base.Parse(mode);
			char c = mode[2];
			// 's' means set-group-ID plus execute and 'S' means set-group-ID without it; any other
			// character leaves Execute as base.Parse set it.
			if ((_SetGroupId = ((c == 's') || (c == 'S'))))
			{
				Execute = (c == 's');
			}
		}

		public override void Parse(int classMode, int additionalMode)
		{
			Parse(classMode);
			_SetGroupId = (((additionalMode >> 1) & 0x1) == 1);
		}

		public override string ToString()
		{
			string res = base.ToString();
			if (_SetGroupId)
			{
				// For example, "r-x" becomes "r-s" and "r--" becomes "r-S".
				res = res.Substring(0, 2) + (Execute ? "s" : "S");
			}
			return res;
		}

		#endregion

		#region Properties

		public bool SetGroupId
		{
			get { return _SetGroupId; }
			set { _SetGroupId = value; }
		}

		#endregion

		#region Adiditonal properties

		public override int AdditionalBit
		{
			get
			{
				return _SetGroupId ? 0x2 : 0;
			}
		}

		#endregion

		#region ICloneable Members

		public override object Clone()
		{
			GroupPermissionsClass gpc = new GroupPermissionsClass();
			gpc._SetGroupId = _SetGroupId;
			CopyTo(gpc);
			return gpc;
		}

		#endregion
	}
}
