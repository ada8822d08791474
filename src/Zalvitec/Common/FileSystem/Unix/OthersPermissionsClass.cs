/*
 * Represents the others triplet of a Unix mode together with its sticky flag. The flag is read
 * from a 't' or 'T' third character or from bit 0x1 of the special digit, shown again by ToString,
 * and reported through AdditionalBit for UnixFileSecurityInfo to sum.
 */
using System;

namespace Zalvitec.Common.FileSystem.Unix
{
	[Serializable]
	public class OthersPermissionsClass : AbstractPermissionsClass
	{
		#region Private variables

		private bool _Sticky;

		#endregion

		#region Constructors
		public OthersPermissionsClass()
		{
			_Sticky = false;
		}

		public OthersPermissionsClass(string mode)
			: base(mode)
		{
			_Sticky = false;
		}

		public OthersPermissionsClass(int mode)
			: base(mode)
		{
			_Sticky = false;
		}

		#endregion

		#region AbstractPermissionsClass Members

		public override void Parse(string mode)
		{
			base.Parse(mode);
			char c = mode[2];
			// 't' means sticky plus execute and 'T' means sticky without it; any other character
			// leaves Execute as base.Parse set it.
			if ((_Sticky = ((c == 't') || (c == 'T'))))
			{
				Execute = (c == 't');
			}
		}

		public override void Parse(int classMode, int additionalMode)
		{
			Parse(classMode);
			_Sticky = ((additionalMode & 1) == 1);
		}

		public override string ToString()
		{
			string res = base.ToString();
			if (_Sticky)
			{
				// For example, "r-x" becomes "r-t" and "r--" becomes "r-T".
				res = res.Substring(0, 2) + (Execute ? "t" : "T");
			}
			return res;
		}

		#endregion

		#region Properties

		public bool Sticky
		{
			get { return _Sticky; }
			set { _Sticky = value; }
		}

		#endregion

		#region Additional properties
		public override int AdditionalBit
		{
			get
			{
				return _Sticky ? 0x1 : 0;
			}
		}

		#endregion

		#region ICloneable Members

		public override object Clone()
		{
			OthersPermissionsClass opc = new OthersPermissionsClass();
			opc._Sticky = _Sticky;
			CopyTo(opc);
			return opc;
		}

		#endregion
	}
}
