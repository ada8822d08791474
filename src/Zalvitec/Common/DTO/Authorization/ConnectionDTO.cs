using System;
using System.Collections.Generic;
using System.Net;

namespace Zalvitec.Common.DTO.Authorization
{
	/// <summary>
	/// A connection used to connect to remote resources.  The remote resources can 
	/// have multiple credentials to access them.
	/// </summary>
	/// <typeparam name="T"><see cref="CredentialsDTO"/> type used to access the resource</typeparam>
	[Serializable]
	public abstract class ConnectionDTO<T> : DTOBase, ICloneable, IEquatable<ConnectionDTO<T>> where T : CredentialsDTO
	{
		private readonly List<T> _credentials;
		private string _host;
		private bool _isDeleted;

		public abstract void UpdateCredentials(CredentialsDTO[] credentials);

		public abstract ConnectionDTO CreateInstance();

		/// <summary>
		/// Empty constructor for serialization
		/// </summary>
		protected ConnectionDTO()
		{
			_host = String.Empty;
			_credentials = new List<T>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConnectionDTO"/> class.
		/// </summary>
		/// <param name="host">Host.</param>
		protected ConnectionDTO(string host) : this()
		{
			if (host == null)
			{
				throw new ArgumentNullException("host");
			}

			if (host.Trim().Length == 0)
			{
				throw new ArgumentException("Cannot be a blank string", "host");
			}

			_host = host;
		}

		public virtual string Host
		{
			get
			{
				return _host;
			}
			set
			{
				_host = value;
			}
		}

		public bool IsDeleted
		{
			get
			{
				return _isDeleted;
			}
			set
			{
				_isDeleted = value;
			}
		}

		/// <summary>
		/// Gets all credentials with a specific port
		/// </summary>
		/// <param name="port">Where the credentials are to be found.</param>
		public virtual IEnumerable<T> Get(int port)
		{
			lock (InternalCredentials)
			{
				return InternalCredentials.FindAll(delegate(T c) { return c.Port.Equals(port); });
			}
		}


		/// <summary>
		/// Gets the credentials.
		/// </summary>
		/// <param name="port">Where the credentials are to be found.</param>
		/// <param name="user">Credentials user.</param>
		public virtual T Get(int port, string user)
		{
			lock (InternalCredentials)
			{
				return InternalCredentials.Find(delegate(T c) { return c.Port.Equals(port) && c.User == user; });
			}
		}

		/// <summary>
		/// Gets the credentials
		/// </summary>
		public virtual IList<T> Credentials
		{
			get { return _credentials.AsReadOnly(); }
		}

		public override int GetHashCode()
		{
			return _host.GetHashCode();
		}

		public bool IsHostUnicode()
		{
			return IsHostUnicode(_host);
		}

		public bool IsHostUnicode(string hostName)
		{
			return HostResolver.HasUnmappableCharacter(hostName);
		}

		public string PunycodeHost()
		{
			return PunycodeHost(_host);
		}

		public string PunycodeHost(string hostName)
		{
			return HostResolver.ConvertToASCII(hostName);
		}

		public string UnicodeHost()
		{
			return UnicodeHost(_host);
		}

		public string UnicodeHost(string hostName)
		{
			return HostResolver.ConvertToUnicode(hostName);
		}

		public override bool Equals(object obj)
		{
			if (obj is ConnectionDTO<T>)
			{
				return Equals(obj as ConnectionDTO<T>);
			}
			else if (obj is String)
			{
				return String.Equals(_host, obj as String, StringComparison.OrdinalIgnoreCase);
			}
			else if (obj is IPHostEntry)
			{
				return String.Equals(_host, (obj as IPHostEntry).HostName, StringComparison.OrdinalIgnoreCase);
			}
			return false;
		}

		/// <summary>
		/// Adds the specified credentials an dRe-sorts to get highest correct credentials first
		/// </summary>
		/// <param name="credentials">The credentials.</param>
		protected virtual void Add(T credentials)
		{
			lock (_credentials)
			{
				if (credentials == null)
					throw new ArgumentNullException("credentials");

				if (!_credentials.Contains(credentials))
				{
					_credentials.Add(credentials);
					_credentials.Sort();
				}
			}
		}

		/// <summary>
		/// Removes the specified credentials.
		/// </summary>
		/// <param name="credentials">The credentials.</param>
		protected virtual void Remove(T credentials)
		{
			lock (_credentials)
			{
				_credentials.Remove(credentials);
			}
		}

		protected List<T> InternalCredentials
		{
			get { return _credentials; }
		}


		public virtual bool Equals(ConnectionDTO<T> other)
		{
			if (other != null)
			{
				return String.Equals(_host, other._host) && IsCredentialsMatch(other) && other.IsCredentialsMatch(this);
			}
			return false;
		}

		private bool IsCredentialsMatch(ConnectionDTO<T> other)
		{
			bool isMatch = true;

			foreach (T cred in other.Credentials)
			{
				if (!InternalCredentials.Contains(cred))
				{
					isMatch = false;
					break;
				}
			}

			return isMatch;
		}
	}

	[Serializable]
	public abstract class ConnectionDTO : ConnectionDTO<CredentialsDTO>, IEquatable<ConnectionDTO>
	{

		protected ConnectionDTO(string host)
			: base(host)
		{ }


		public virtual IList<T> Get<T>() where T : CredentialsDTO
		{
			lock( InternalCredentials )
			{
				return InternalCredentials.FindAll( delegate( CredentialsDTO c ) { return c.GetType() == typeof( T ); } ).ConvertAll<T>( delegate( CredentialsDTO c ) { return c as T; } );
			}
		}

		public virtual bool Equals(ConnectionDTO other)
		{
			if (other != null)
			{
				return base.Equals(other);
			}
			return false;
		}
	}
}
