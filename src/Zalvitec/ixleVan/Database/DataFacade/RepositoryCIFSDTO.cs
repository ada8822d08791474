using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataFacade
{
	#region Using Directives

	using System;

	#endregion

	/// <summary>
	/// Data transfer Object.  
	/// Reference to the database table: 'RepositoryCIFS'
	/// </summary>
	[Serializable]
	public class RepositoryCIFSDTO : DTOBase
	{

		#region Private Declarations

		private Guid _repositoryId = Guid.Empty;
		/// <summary>
		/// ShareName starts as string.Empty but LoginDomainName starts as null, so code reading a
		/// default instance sees two different empty states.
		/// </summary>
		private string _shareName = string.Empty;
		private string _loginDomainName;

        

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
		/// Get or set ShareName value
		/// </summary>
		public string  ShareName
		{
			get { return _shareName; } 
			set
			{ 
				if (_shareName != value)
				{
					_shareName = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set LoginDomainName value
		/// </summary>
		public string  LoginDomainName
		{
			get { return _loginDomainName; } 
			set
			{ 
				// Null and string.Empty compare unequal here, so swapping one for the other counts
				// as a change and calls PropertyHasChanged.
				if (_loginDomainName != value)
				{
					_loginDomainName = value;
					PropertyHasChanged(); 
				}
			}
		}
	
	
		#endregion
	
		#region Constructors
	
		/// <summary>
		/// Initialize a new instance of RepositoryCIFSDTO
		/// </summary>
		public RepositoryCIFSDTO()
		{
		}
	
		/// <summary>
		/// Initialize a new instance of RepositoryCIFSDTO  
		/// with values to all non defaultable constructor parameters
		/// </summary>
		public RepositoryCIFSDTO(Guid  repositoryId, string  shareName, string  loginDomainName)
		{
			// The constructor bypasses the setters. No change is reported, and a null shareName is
			// stored as given.
			_repositoryId = repositoryId;
			_shareName = shareName;
			_loginDomainName = loginDomainName;
		}
		
	#endregion
	}

}
