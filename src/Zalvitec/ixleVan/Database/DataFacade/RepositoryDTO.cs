using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataFacade
{
	#region Using Directives

	using System;

	#endregion

	/// <summary>
	/// Data transfer Object.  
	/// Reference to the database table: 'Repository'
	/// </summary>
	[Serializable]
	public class RepositoryDTO : DTOBase
	{

		#region Private Declarations

		private Guid _repositoryId = Guid.Empty;
		/// <summary>
		/// This field is 0 in a default instance. The setter accepts any byte from 0 to 255 without
		/// a range check.
		/// </summary>
		private byte _repositoryTypeId;
		private string _displayName = string.Empty;
		private string _description = string.Empty;
		private string _address = string.Empty;
		private string _targetDirectory;
		private string _userName = string.Empty;
		/// <summary>
		/// _password and _encryptionKey hold the array reference they are given, so the caller and
		/// this object share the same bytes.
		/// </summary>
		private byte[] _password;
		/// <summary>
		/// This field starts as DateTime.MinValue in a default instance, while _updatedDate starts
		/// as null.
		/// </summary>
		private DateTime _createdDate;
		private DateTime? _updatedDate;
		private Boolean _isDeleted;
		private Guid? _originalRepositoryId;
		private byte[] _encryptionKey;

        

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
		/// Get or set RepositoryTypeId value
		/// </summary>
		public byte  RepositoryTypeId
		{
			get { return _repositoryTypeId; } 
			set
			{ 
				if (_repositoryTypeId != value)
				{
					_repositoryTypeId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set DisplayName value
		/// </summary>
		public string  DisplayName
		{
			get { return _displayName; } 
			set
			{ 
				if (_displayName != value)
				{
					_displayName = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set Description value
		/// </summary>
		public string  Description
		{
			get { return _description; } 
			set
			{ 
				if (_description != value)
				{
					_description = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set Address value
		/// </summary>
		public string  Address
		{
			get { return _address; } 
			set
			{ 
				if (_address != value)
				{
					_address = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set TargetDirectory value
		/// </summary>
		public string  TargetDirectory
		{
			get { return _targetDirectory; } 
			set
			{ 
				if (_targetDirectory != value)
				{
					_targetDirectory = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set UserName value
		/// </summary>
		public string  UserName
		{
			get { return _userName; } 
			set
			{ 
				if (_userName != value)
				{
					_userName = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set Password value
		/// </summary>
		public byte[]  Password
		{
			get { return _password; } 
			set
			{ 
				// Arrays compare by reference, not by content. Assigning a new array with
				// identical bytes counts as a change, while editing bytes inside the current array
				// never calls PropertyHasChanged. EncryptionKey behaves the same way.
				if (_password != value)
				{
					_password = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set CreatedDate value
		/// </summary>
		public DateTime  CreatedDate
		{
			get { return _createdDate; } 
			set
			{ 
				// DateTime equality compares ticks only. A value with equal ticks but a different
				// Kind counts as unchanged and is not stored.
				if (_createdDate != value)
				{
					_createdDate = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set UpdatedDate value
		/// </summary>
		public DateTime?  UpdatedDate
		{
			get { return _updatedDate; } 
			set
			{ 
				if (_updatedDate != value)
				{
					_updatedDate = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set IsDeleted value
		/// </summary>
		public Boolean  IsDeleted
		{
			get { return _isDeleted; } 
			set
			{ 
				if (_isDeleted != value)
				{
					_isDeleted = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set OriginalRepositoryId value
		/// </summary>
		public Guid?  OriginalRepositoryId
		{
			get { return _originalRepositoryId; } 
			set
			{ 
				// Null and Guid.Empty compare unequal, so switching between them reports a change.
				if (_originalRepositoryId != value)
				{
					_originalRepositoryId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set EncryptionKey value
		/// </summary>
		public byte[]  EncryptionKey
		{
			get { return _encryptionKey; } 
			set
			{ 
				if (_encryptionKey != value)
				{
					_encryptionKey = value;
					PropertyHasChanged(); 
				}
			}
		}
	
	
		#endregion
	
		#region Constructors
	
		/// <summary>
		/// Initialize a new instance of RepositoryDTO
		/// </summary>
		public RepositoryDTO()
		{
		}
	
		/// <summary>
		/// Initialize a new instance of RepositoryDTO  
		/// with values to all non defaultable constructor parameters
		/// </summary>
		public RepositoryDTO(Guid  repositoryId, byte  repositoryTypeId, string  displayName, string  description, string  address, string  targetDirectory, string  userName, byte[]  password, DateTime  createdDate, DateTime?  updatedDate, Boolean  isDeleted, Guid?  originalRepositoryId, byte[]  encryptionKey)
		{
			// The constructor writes the fields directly, so no change is reported. Both arrays
			// are kept as the same references the caller passed.
			_repositoryId = repositoryId;
			_repositoryTypeId = repositoryTypeId;
			_displayName = displayName;
			_description = description;
			_address = address;
			_targetDirectory = targetDirectory;
			_userName = userName;
			_password = password;
			_createdDate = createdDate;
			_updatedDate = updatedDate;
			_isDeleted = isDeleted;
			_originalRepositoryId = originalRepositoryId;
			_encryptionKey = encryptionKey;
		}
		
	#endregion
	}

}
