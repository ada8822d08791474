using System;
using System.Runtime.Serialization;

namespace Zalvitec.Common.DTO.Authorization
{
	[Serializable]
    public class SshCredentialsDTO : CredentialsDTO, IComparable< SshCredentialsDTO >
    {
		private string _rootPassword;
		private byte[] _encryptedRootPassword;

		protected SshCredentialsDTO( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
			_rootPassword = info.GetString( "_RootPassword" );
		}


		/// <summary>
        /// Initializes a new instance of the <see cref="SshCredentialsDTO"/> class.
        /// </summary>
        /// <param name="user">User.</param>
        /// <param name="password">Password.</param>
        /// <param name="port">The port.</param>
        /// <param name="priority">Priority.</param>
		public SshCredentialsDTO(string user, string password, int priority, int port) : base(user, password, priority, port)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SshCredentialsDTO"/> class.
        /// </summary>
        /// <param name="user">User.</param>
        /// <param name="password">Password.</param>
        /// <param name="priority">Priority.</param>
        public SshCredentialsDTO(string user, string password, int priority) : base(user, password, priority, 22)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SshCredentialsDTO"/> class.
        /// </summary>
        /// <param name="user">User.</param>
        /// <param name="password">Password.</param>
        /// <param name="rootPassword">Password for root access commands.</param>
        /// <param name="priority">Priority.</param>
        /// <param name="port">The port.</param>
        public SshCredentialsDTO(string user, string password, string rootPassword, int priority, int port)
            : base(user, password, priority, port)
        {
			RootPassword = rootPassword;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="SshCredentialsDTO"/> class.
        /// </summary>
        /// <param name="user">User.</param>
        /// <param name="password">Password.</param>
        /// <param name="rootPassword">Password for root access commands.</param>
        /// <param name="priority">Priority.</param>
        public SshCredentialsDTO(string user, string password, string rootPassword, int priority) : base(user, password, priority, 22)
        {
			RootPassword = rootPassword;
		}

		public SshCredentialsDTO(string user, byte[] password, byte[] rootPassword, int priority, int port)
			: base( user, password, priority, port )
		{
			EncryptedRootPassword = rootPassword;
		}

		public SshCredentialsDTO(string user, byte[] password, int priority, int port)
			: base( user, password, priority, port )
		{}

		public override string Protocol
		{
			get { return "ssh"; }
		}

		public string RootPassword
		{
			get { return _rootPassword; }
			set { _rootPassword = value; }
		}

		public byte[] EncryptedRootPassword
		{
			get { return _encryptedRootPassword; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException( "EncryptedRootPassword" );
				}

				if (value.Length == 0)
				{
					throw new ArgumentException( "Cannot be a zero length.", "EncryptedRootPassword" );
				}

				_encryptedRootPassword = value;
			}
		}


		public bool HasRootPassword
		{
			get { return !string.IsNullOrEmpty( _rootPassword ); }
		}

		public bool HasEncryptedRootPassword
		{
			get { return !(_encryptedRootPassword == null); }
		}

		public override string ToString()
		{
			return string.Format( "[SshCredentials: User:{0}, Port:{1}, Protocol:{2}]", User, Port, Protocol );
		}

		public override object Clone()
		{
			return MemberwiseClone();
		}

		#region Implementation of ISerializable
		/// <summary>
		/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"></see>) for this serialization.</param>
		/// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission. </exception>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
			info.AddValue( "_RootPassword", _rootPassword );
		}
		#endregion

		#region Overrides of CredentialsDTO
		public override int CompareTo( CredentialsDTO other )
		{
			if (other is SshCredentialsDTO)
			{
				return CompareTo( other as SshCredentialsDTO );
			}
			return base.CompareTo( other );	
		}
		#endregion

		#region Implementation of IComparable<SshCredentialsDTO>
		public int CompareTo( SshCredentialsDTO other )
		{
			bool this_isRootUser = User == "root";
			bool other_isRootUser = other.User == "root";

			if (this_isRootUser && !other_isRootUser)
				return -1;
			
			if (other_isRootUser && !this_isRootUser)
				return 1;

			bool this_hasRootPassword = HasRootPassword;
			bool other_hasRootPassword = other.HasRootPassword;

			if (this_hasRootPassword && !other_hasRootPassword)
				return -1;

			if (other_hasRootPassword && !this_hasRootPassword)
				return 1;
			
			return	Priority.CompareTo(other.Priority);
		}
		#endregion
    }
}
