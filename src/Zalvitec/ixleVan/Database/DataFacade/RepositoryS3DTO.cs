using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataFacade
{
	#region Using Directives

	using System;

	#endregion

	/// <summary>
	/// Data transfer Object.  
	/// Reference to the database table: 'RepositoryS3'
	/// </summary>
	[Serializable]
	public class RepositoryS3DTO : DTOBase
	{

		#region Private Declarations

		private Guid _repositoryId = Guid.Empty;
		/// <summary>
		/// Both credentials start as string.Empty, never null, in a default instance. The
		/// constructor can still store null.
		/// </summary>
		private string _aWSAccessIdentifier = string.Empty;
		private string _secretAccessKey = string.Empty;

        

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
		/// Get or set AWSAccessIdentifier value
		/// </summary>
		public string  AWSAccessIdentifier
		{
			get { return _aWSAccessIdentifier; } 
			set
			{ 
				// The comparison is ordinal and case-sensitive. A differing value is stored and
				// reported, and an equal one is ignored.
				if (_aWSAccessIdentifier != value)
				{
					_aWSAccessIdentifier = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set SecretAccessKey value
		/// </summary>
		public string  SecretAccessKey
		{
			get { return _secretAccessKey; } 
			set
			{ 
				// This setter uses the same guard. The value is kept as a string field, so it is
				// part of any formatter-based serialization of this [Serializable] class.
				if (_secretAccessKey != value)
				{
					_secretAccessKey = value;
					PropertyHasChanged(); 
				}
			}
		}
	
	
		#endregion
	
		#region Constructors
	
		/// <summary>
		/// Initialize a new instance of RepositoryS3DTO
		/// </summary>
		public RepositoryS3DTO()
		{
		}
	
		/// <summary>
		/// Initialize a new instance of RepositoryS3DTO  
		/// with values to all non defaultable constructor parameters
		/// </summary>
		public RepositoryS3DTO(Guid  repositoryId, string  aWSAccessIdentifier, string  secretAccessKey)
		{
			// The constructor writes the fields directly, so no change notification occurs during
			// construction.
			_repositoryId = repositoryId;
			_aWSAccessIdentifier = aWSAccessIdentifier;
			_secretAccessKey = secretAccessKey;
		}
		
	#endregion
	}

}
