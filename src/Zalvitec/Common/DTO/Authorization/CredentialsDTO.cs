/*
 * Holds one credential made of a user, a port, a plain or encrypted password and a non-negative
 * priority, and defines how credentials compare and sort. Equality looks only at runtime type,
 * port and user, so ConnectionDTO.Add treats a second credential with the same type, port and user
 * as a duplicate, and ConnectionDTO.Remove drops any such entry. Ordering groups credentials by
 * runtime type and then puts lower Priority first; ConnectionDTO.Add leaves its list in this order
 * after each Sort.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.Common.DTO.Authorization
{
	/// <summary>
	/// Base credentials class
	/// </summary>
	[Serializable]
	public abstract class CredentialsDTO : DTOBase, IComparable, IComparable<CredentialsDTO>, IEquatable<CredentialsDTO>, ICloneable, ISerializable
	{
		private int _Port;
		private string _User;
		private string _Password;
		private int _Priority;
		private byte[] _EncryptedPassword;

		/// <summary>
		/// Rebuilds the fields directly from the values GetObjectData wrote, without going through
		/// the property setters and their checks, so the key names here must stay identical to the
		/// ones written there.
		/// </summary>
		protected CredentialsDTO(SerializationInfo info, StreamingContext context)
		{
			_User = info.GetString("_User");
			_Password = info.GetString("_Password");
			_Port = info.GetInt32("_Port");
			_Priority = info.GetInt32("_Priority");
			_EncryptedPassword = (byte[])info.GetValue("_EncryptedPassword", typeof(byte[]));
			
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CredentialsDTO"/> class.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="password">Password.</param>
		/// <param name="priority">Priority.</param>
		/// <param name="port">Port.</param>
		protected CredentialsDTO(string user, string password, int priority, int port) : this(user, password, priority)
        {
            // Set after the chained constructor has checked user, password and priority; the
            // setter rejects negative ports.
            Port = port;
        }

        /// <summary>
        /// Port is not assigned here, so it stays 0 unless set later.
        /// </summary>
        protected CredentialsDTO(string user, string password, int priority)
        {
            User = user;
            Password = password;
            Priority = priority;
        }

        /// <summary>
        /// Password stays null here; the EncryptedPassword setter throws on a null or empty array.
        /// </summary>
        protected CredentialsDTO(string user, byte[] password, int priority, int port)
        {
        	User = user;
        	EncryptedPassword = password;
        	Priority = priority;
        	Port = port;
        }

		/// <summary>
		/// Lower values sort first among credentials of the same type: for priorities 1 and 3,
		/// 1.CompareTo(3) is -1, so the priority 1 entry comes first.
		/// </summary>
		public int Priority
		{
			get { return _Priority; }
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("Priority", "Must be greater or equal to 0");
				}
				_Priority = value;
			}
		}

		public byte[] EncryptedPassword
		{
			get { return _EncryptedPassword; }
			set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("EncryptedPassword");
                }

                if (value.Length == 0)
                {
                    throw new ArgumentException("Cannot be a zero length.", "EncryptedPassword");
                }

                _EncryptedPassword = value;
            }
		}

		/// <summary>
		/// Null is rejected but an empty string is accepted, unlike User.
		/// </summary>
		public string Password
        {
            get { return _Password; }
        	set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Password");
                }
                _Password = value;
            }
        }

		public string User
        {
            get { return _User; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("User");
                }

                if (value.Trim().Length == 0)
                {
                    throw new ArgumentException("Cannot be a blank string", "User");
                }

                _User = value;
            }
        }

        public string Scheme
        {
            get { return Protocol; }
        }

        public int Port
        {
            get { return _Port; }
            set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("Port", "Must be greater or equal to 0");
				}
				_Port = value;
			}
        }

        /// <summary>
        /// Password and priority are ignored. Two credentials of the same type, user and port are
        /// equal even if their passwords differ, while an SshCredentialsDTO and a
        /// WebServiceCredentialsDTO with the same user and port are not. User is compared ordinally
        /// and case-sensitively.
        /// </summary>
        public virtual bool Equals(CredentialsDTO other)
        {
            if (other != null)
            {
                return (other.GetType() == GetType() && other._Port == _Port && other._User == _User);
            }
            return false;
        }

        /// <summary>
        /// A null argument is not a CredentialsDTO, so it throws here and never reaches the -1
        /// branch of the typed overload.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!(obj is CredentialsDTO))
            {
                throw new ArgumentOutOfRangeException("obj", string.Format("Must be of type {0}", GetType()));
            }

            return CompareTo(obj as CredentialsDTO);
        }

        public virtual int CompareTo(CredentialsDTO other)
        {
            // Any non-null instance orders before null.
            if(other == null)
            {
                return -1;
            }

			// Credentials of different types are ordered by their type GUIDs, which keeps each
			// type together in a sorted list before priority is looked at.
			var thisType = GetType().GUID;
			var otherType = other.GetType().GUID;

			if (thisType == otherType)
			{
				return (_Priority.CompareTo(other._Priority));
			}
            
			return thisType.CompareTo(otherType);
        }

		public abstract string Protocol { get; }

		public abstract object Clone();


		#region Implementation of ISerializable
		/// <summary>
		/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"></see>) for this serialization.</param>
		/// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission. </exception>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_User", _User);
			info.AddValue("_Password", _Password);
			info.AddValue("_Port", _Port);
			info.AddValue("_Priority", _Priority);
			info.AddValue("_EncryptedPassword", _EncryptedPassword);
		}
		#endregion
	}
}
