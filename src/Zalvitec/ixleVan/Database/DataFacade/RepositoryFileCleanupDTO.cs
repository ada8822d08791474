using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataFacade
{
	#region Using Directives

	using System;

	#endregion

	/// <summary>
	/// Data transfer Object.  
	/// Reference to the database table: 'RepositoryFileCleanup'
	/// </summary>
	[Serializable]
	public class RepositoryFileCleanupDTO : DTOBase
	{

		#region Private Declarations

		private Guid _repositoryFileCleanupId = Guid.Empty;
		private Guid _repositoryId = Guid.Empty;
		/// <summary>
		/// _relativePath starts as null but _fileGuid starts as string.Empty. FileGuid is a string,
		/// so its text is never parsed or checked as a Guid here.
		/// </summary>
		private string _relativePath;
		private string _fileGuid = string.Empty;

        

        #endregion

		#region Properties

		/// <summary>
		/// Get or set RepositoryFileCleanupId value
		/// </summary>
		public Guid  RepositoryFileCleanupId
		{
			get { return _repositoryFileCleanupId; } 
			set
			{ 
				if (_repositoryFileCleanupId != value)
				{
					_repositoryFileCleanupId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set RepositoryId value
		/// </summary>
		public Guid  RepositoryId
		{
			get { return _repositoryId; } 
			set
			{ 
				// Only a differing id is stored and reported. Reassigning the same Guid does
				// nothing.
				if (_repositoryId != value)
				{
					_repositoryId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set RelativePath value
		/// </summary>
		public string  RelativePath
		{
			get { return _relativePath; } 
			set
			{ 
				if (_relativePath != value)
				{
					_relativePath = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set FileGuid value
		/// </summary>
		public string  FileGuid
		{
			get { return _fileGuid; } 
			set
			{ 
				// The string comparison is ordinal, so the same Guid written in another letter
				// case or format counts as a change.
				if (_fileGuid != value)
				{
					_fileGuid = value;
					PropertyHasChanged(); 
				}
			}
		}
	
	
		#endregion
	
		#region Constructors
	
		/// <summary>
		/// Initialize a new instance of RepositoryFileCleanupDTO
		/// </summary>
		public RepositoryFileCleanupDTO()
		{
		}
	
		/// <summary>
		/// Initialize a new instance of RepositoryFileCleanupDTO  
		/// with values to all non defaultable constructor parameters
		/// </summary>
		public RepositoryFileCleanupDTO(Guid  repositoryFileCleanupId, Guid  repositoryId, string  relativePath, string  fileGuid)
		{
			// The constructor bypasses the setters. No change is reported, and null values are
			// kept.
			_repositoryFileCleanupId = repositoryFileCleanupId;
			_repositoryId = repositoryId;
			_relativePath = relativePath;
			_fileGuid = fileGuid;
		}
		
	#endregion
	}

}
