using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataFacade
{
	#region Using Directives

	using System;

	#endregion

	/// <summary>
	/// Data transfer Object.  
	/// Reference to the database table: 'RepositoryNFS'
	/// </summary>
	[Serializable]
	public class RepositoryNFSDTO : DTOBase
	{

		#region Private Declarations

		private Guid _repositoryId = Guid.Empty;
		/// <summary>
		/// This field defaults to string.Empty, so a default instance returns an empty directory
		/// rather than null.
		/// </summary>
		private string _exportDirectory = string.Empty;

        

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
		/// Get or set ExportDirectory value
		/// </summary>
		public string  ExportDirectory
		{
			get { return _exportDirectory; } 
			set
			{ 
				// The comparison is case-sensitive. Only a differing path is stored and reported
				// through PropertyHasChanged.
				if (_exportDirectory != value)
				{
					_exportDirectory = value;
					PropertyHasChanged(); 
				}
			}
		}
	
	
		#endregion
	
		#region Constructors
	
		/// <summary>
		/// Initialize a new instance of RepositoryNFSDTO
		/// </summary>
		public RepositoryNFSDTO()
		{
		}
	
		/// <summary>
		/// Initialize a new instance of RepositoryNFSDTO  
		/// with values to all non defaultable constructor parameters
		/// </summary>
		public RepositoryNFSDTO(Guid  repositoryId, string  exportDirectory)
		{
			// Fields are assigned directly, so construction makes no PropertyHasChanged call.
			_repositoryId = repositoryId;
			_exportDirectory = exportDirectory;
		}
		
	#endregion
	}

}
