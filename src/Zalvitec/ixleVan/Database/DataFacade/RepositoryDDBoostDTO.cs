using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataFacade
{
	#region Using Directives

	using System;

	#endregion

	/// <summary>
	/// Data transfer Object.  
	/// Reference to the database table: 'RepositoryDDBoost'
	/// </summary>
	[Serializable]
	public class RepositoryDDBoostDTO : DTOBase
	{

		#region Private Declarations

		private Guid _repositoryId = Guid.Empty;
		/// <summary>
		/// This field starts as string.Empty, so a default instance returns an empty string rather
		/// than null until null is assigned.
		/// </summary>
		private string _storageUnit = string.Empty;

        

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
		/// Get or set StorageUnit value
		/// </summary>
		public string  StorageUnit
		{
			get { return _storageUnit; } 
			set
			{ 
				// The comparison is ordinal and case-sensitive. Only a differing value is stored
				// and reported.
				if (_storageUnit != value)
				{
					_storageUnit = value;
					PropertyHasChanged(); 
				}
			}
		}
	
	
		#endregion
	
		#region Constructors
	
		/// <summary>
		/// Initialize a new instance of RepositoryDDBoostDTO
		/// </summary>
		public RepositoryDDBoostDTO()
		{
		}
	
		/// <summary>
		/// Initialize a new instance of RepositoryDDBoostDTO  
		/// with values to all non defaultable constructor parameters
		/// </summary>
		public RepositoryDDBoostDTO(Guid  repositoryId, string  storageUnit)
		{
			// Fields are set directly, so construction makes no PropertyHasChanged call.
			_repositoryId = repositoryId;
			_storageUnit = storageUnit;
		}
		
	#endregion
	}

}
