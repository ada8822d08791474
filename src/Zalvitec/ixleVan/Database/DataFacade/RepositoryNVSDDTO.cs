using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataFacade
{
	#region Using Directives

	using System;

	#endregion

	/// <summary>
	/// Data transfer Object.  
	/// Reference to the database table: 'RepositoryNVSD'
	/// </summary>
	[Serializable]
	public class RepositoryNVSDDTO : DTOBase
	{

		#region Private Declarations

		private Guid _repositoryId = Guid.Empty;
		private int? _port;
		/// <summary>
		/// Timeout is a short here, so it holds at most 32767, unlike the int TimeOut of
		/// RepositoryFTPDTO. It defaults to 0.
		/// </summary>
		private short _timeout;

        

        #endregion

		#region Properties

		/// <summary>
		/// Get or set RepositoryId value
		/// </summary>
		public Guid  RepositoryId
		{
			get { return _repositoryId; } 
			set
			{ 
				if (_repositoryId != value)
				{
					_repositoryId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set Port value
		/// </summary>
		public int?  Port
		{
			get { return _port; } 
			set
			{ 
				// Null and any port number compare unequal, so clearing the port or setting it
				// reports a change.
				if (_port != value)
				{
					_port = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set Timeout value
		/// </summary>
		public short  Timeout
		{
			get { return _timeout; } 
			set
			{ 
				if (_timeout != value)
				{
					_timeout = value;
					PropertyHasChanged(); 
				}
			}
		}
	
	
		#endregion
	
		#region Constructors
	
		/// <summary>
		/// Initialize a new instance of RepositoryNVSDDTO
		/// </summary>
		public RepositoryNVSDDTO()
		{
		}
	
		/// <summary>
		/// Initialize a new instance of RepositoryNVSDDTO  
		/// with values to all non defaultable constructor parameters
		/// </summary>
		public RepositoryNVSDDTO(Guid  repositoryId, int?  port, short  timeout)
		{
			// Fields are written directly, so construction makes no PropertyHasChanged call.
			_repositoryId = repositoryId;
			_port = port;
			_timeout = timeout;
		}
		
	#endregion
	}

}
