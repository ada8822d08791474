using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataFacade
{
	#region Using Directives

	using System;

	#endregion

	/// <summary>
	/// Data transfer Object.  
	/// Reference to the database table: 'RepositoryFTP'
	/// </summary>
	[Serializable]
	public class RepositoryFTPDTO : DTOBase
	{

		#region Private Declarations

		private Guid _repositoryId = Guid.Empty;
		/// <summary>
		/// Port is nullable, while _timeOut defaults to 0. Neither value is range-checked.
		/// </summary>
		private int? _port;
		private int _timeOut;

        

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
				// This is a lifted comparison: null to a number, or a number to null, counts as a
				// change, but null to null does not.
				if (_port != value)
				{
					_port = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set TimeOut value
		/// </summary>
		public int  TimeOut
		{
			get { return _timeOut; } 
			set
			{ 
				if (_timeOut != value)
				{
					_timeOut = value;
					PropertyHasChanged(); 
				}
			}
		}
	
	
		#endregion
	
		#region Constructors
	
		/// <summary>
		/// Initialize a new instance of RepositoryFTPDTO
		/// </summary>
		public RepositoryFTPDTO()
		{
		}
	
		/// <summary>
		/// Initialize a new instance of RepositoryFTPDTO  
		/// with values to all non defaultable constructor parameters
		/// </summary>
		public RepositoryFTPDTO(Guid  repositoryId, int?  port, int  timeOut)
		{
			// The constructor writes the fields directly, so construction never triggers
			// PropertyHasChanged.
			_repositoryId = repositoryId;
			_port = port;
			_timeOut = timeOut;
		}
		
	#endregion
	}

}
