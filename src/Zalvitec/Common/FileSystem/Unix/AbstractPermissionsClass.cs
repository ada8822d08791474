using System;

namespace Zalvitec.Common.FileSystem.Unix
{
	[Serializable]
	public abstract class AbstractPermissionsClass : ICloneable
	{
		#region Private variables

		private bool _Read;
		private bool _Write;
		private bool _Execute;

		#endregion

		#region Constructors

		protected AbstractPermissionsClass()
		{
		}

		protected AbstractPermissionsClass(string mode)
		{
			Parse(mode);
		}

		protected AbstractPermissionsClass(int mode)
		{
			Parse(mode);
		}

		#endregion

		#region Parsing

		/// <summary>
		/// Parses a symbolic class mode. Ex : "rwx", "r-x"
		/// </summary>
		public virtual void Parse(string mode)
		{
			_Read = (mode[0] == 'r');
			_Write = (mode[1] == 'w');
			_Execute = (mode[2] == 'x');
		}

		/// <summary>
		/// Parses an octal class mode. range : 0 - 7
		/// </summary>
		public void Parse(int classMode)
		{
			_Read = ((classMode >> 2) & 0x1) == 1;
			_Write = ((classMode >> 1) & 0x1) == 1;
			_Execute = (classMode & 0x1) == 1;
		}

		public abstract void Parse(int classMode, int additionalMode);

		public override string ToString()
		{
			return (_Read ? "r" : "-") + (_Write ? "w" : "-") + (_Execute ? "x" : "-");
		}

		protected void CopyTo(AbstractPermissionsClass target)
		{
			target._Read = _Read;
			target._Write = _Write;
			target._Execute = _Execute;
		}

		#endregion

		#region Properties

		public bool Read
		{
			get { return _Read; }
			set { _Read = value; }
		}

		public bool Write
		{
			get { return _Write; }
			set { _Write = value; }
		}

		public bool Execute
		{
			get { return _Execute; }
			set { _Execute = value; }
		}

		public int OctalMode
		{
			get { return (_Read ? 4 : 0) + (_Write ? 2 : 0) + (_Execute ? 1 : 0); }
		}

		public abstract int AdditionalBit { get; }

		#endregion

		#region ICloneable Members

		public abstract object Clone();

		#endregion
	}
}
