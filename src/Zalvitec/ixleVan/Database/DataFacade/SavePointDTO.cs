/*
 * Carries one save point record between the database layer and its callers: its ids, the VM it
 * covers, its start and end times, stored and original sizes in MB, the source connection and type
 * codes. Nullable Guid and DateTime fields let a missing end time, task, root or original save
 * point be represented as null rather than a sentinel. Every property setter compares the incoming
 * value with the stored one and calls the base class's PropertyHasChanged only when they differ,
 * whereas the full constructor writes the fields directly.
 */
using System;
using Zalvitec.DataAccess;


namespace Zalvitec.ixleVan.Database.DataFacade
{
	/// <summary>
	/// 	SavePoint DTO 
	/// </summary>
	[Serializable()]
	public class SavePointDTO : DTOBase	// Active DTO
	{
		#region Private storage fields

		private Guid _savePointId = System.Guid.Empty;
		/// <summary>
		/// Null when there is no root save point id; the Guid? setter treats null and Guid.Empty as
		/// different values, so changing one to the other counts as a change.
		/// </summary>
		private Guid? _rootSavePointId = null;
		private Guid _repositoryId = System.Guid.Empty;
		private Guid? _taskId = null;
		private byte _spaceSavingTypeId = 0;
		private string _vmUuid = string.Empty;
		private string _vmPath = string.Empty;
		private string _vmName = string.Empty;
		/// <summary>
		/// Has no initializer, so the parameterless constructor leaves it at default(DateTime),
		/// which equals DateTime.MinValue, unlike EndTime which starts null.
		/// </summary>
		private System.DateTime _startTime;
		private System.DateTime? _endTime = null;
		private int _sizeInMbOriginal = 0;
		private int _sizeInMbStored = 0;
		private Guid? _inventorySourceConnectionId = null;
		/// <summary>
		/// Starts null while the VM strings above start empty, so callers reading a fresh instance
		/// must handle both null and empty strings.
		/// </summary>
		private string _inventorySourceConnectionHostAddress = null;
		private bool _isDeleted = false;
		private byte _savePointTypeId = 0;
		private string _fileName = null;
		private Guid? _originalSavePointId = null;
		/// <summary>
		/// Defaults to 0, like the other byte code fields, when the parameterless constructor is
		/// used.
		/// </summary>
		private byte _inventoryConnectionType = 0;


		#endregion		// Private storage fields


		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public SavePointDTO() { }

		/// <summary>
		/// 	Constructor
		/// </summary>
		/// <param name="savePointId"></param>
		/// <param name="rootSavePointId"></param>
		/// <param name="repositoryId"></param>
		/// <param name="taskId"></param>
		/// <param name="spaceSavingTypeId"></param>
		/// <param name="vmUuid"></param>
		/// <param name="vmPath"></param>
		/// <param name="vmName"></param>
		/// <param name="startTime"></param>
		/// <param name="endTime"></param>
		/// <param name="sizeInMbOriginal"></param>
		/// <param name="sizeInMbStored"></param>
		/// <param name="inventorySourceConnectionId"></param> 
		/// <param name="inventorySourceConnectionHostAddress"></param>
		/// <param name="isDeleted"></param>
		/// <param name="savePointTypeId"></param>
		/// <param name="fileName"></param> 
		/// <param name="originalSavePointId"></param> 
		/// <param name="inventoryConnectionType"></param> 
		public SavePointDTO(System.Guid savePointId, System.Guid? rootSavePointId, System.Guid repositoryId, System.Guid? taskId, byte spaceSavingTypeId, string vmUuid, string vmPath, string vmName, System.DateTime startTime, System.DateTime? endTime, int sizeInMbOriginal, int sizeInMbStored, System.Guid? inventorySourceConnectionId, string inventorySourceConnectionHostAddress, bool isDeleted, byte savePointTypeId, string fileName, System.Guid? originalSavePointId, byte inventoryConnectionType)
		{
			// Assigns every field directly instead of going through the setters, so building a DTO
			// this way never calls PropertyHasChanged.
			this._savePointId = savePointId;
			this._rootSavePointId = rootSavePointId;
			this._repositoryId = repositoryId;
			this._taskId = taskId;
			this._spaceSavingTypeId = spaceSavingTypeId;
			this._vmUuid = vmUuid;
			this._vmPath = vmPath;
			this._vmName = vmName;
			this._startTime = startTime;
			this._endTime = endTime;
			this._sizeInMbOriginal = sizeInMbOriginal;
			this._sizeInMbStored = sizeInMbStored;
			this._inventorySourceConnectionId = inventorySourceConnectionId;
			this._inventorySourceConnectionHostAddress = inventorySourceConnectionHostAddress;
			this._isDeleted = isDeleted;
			this._savePointTypeId = savePointTypeId;
			this._fileName = fileName;
			this._originalSavePointId = originalSavePointId;
			this._inventoryConnectionType = inventoryConnectionType;
		} // SavePointDTO()

		#endregion // Constructors

		#region Public Properties

		public Guid SavePointId
		{
			get { return this._savePointId; }
			set
			{
				if(this._savePointId != value)
				{
					this._savePointId = value;
					PropertyHasChanged();
				}
			}
		} // SavePointId


		public Guid? RootSavePointId
		{
			get { return this._rootSavePointId; }
			set
			{
				// Lifted comparison on Guid?: null against null is equal and raises nothing, while
				// null against any Guid, including Guid.Empty, is unequal and raises a change.
				if(this._rootSavePointId != value)
				{
					this._rootSavePointId = value;
					PropertyHasChanged();
				}
			}
		} // RootSavePointId


		public Guid RepositoryId
		{
			get { return this._repositoryId; }
			set
			{
				if(this._repositoryId != value)
				{
					this._repositoryId = value;
					PropertyHasChanged();
				}
			}
		} // RepositoryId


		public Guid? TaskId
		{
			get { return this._taskId; }
			set
			{
				if(this._taskId != value)
				{
					this._taskId = value;
					PropertyHasChanged();
				}
			}
		} // TaskId


		public byte SpaceSavingTypeId
		{
			get { return this._spaceSavingTypeId; }
			set
			{
				// The setter stores any byte from 0 to 255 without checking it against a known
				// list of codes.
				if(this._spaceSavingTypeId != value)
				{
					this._spaceSavingTypeId = value;
					PropertyHasChanged();
				}
			}
		} // SpaceSavingTypeId


		public string VmUuid  
		{
			get { return this._vmUuid; }
			set
			{
				// String != compares characters ordinally and case-sensitively, so assigning "ABC"
				// over "abc" raises a change but an equal string from another instance does not.
				if(this._vmUuid != value)
				{
					this._vmUuid = value;
					PropertyHasChanged();
				}
			}
		} // VmUuid 


		public string VmPath 
		{
			get { return this._vmPath; }
			set
			{
				if(this._vmPath != value)
				{
					this._vmPath = value;
					PropertyHasChanged();
				}
			}
		} // VmPath 


		public string VmName 
		{
			get { return this._vmName; }
			set
			{
				if(this._vmName != value)
				{
					this._vmName = value;
					PropertyHasChanged();
				}
			}
		} // VmName 


		public System.DateTime StartTime
		{
			get { return this._startTime; } 
			set
			{
				// DateTime.Equals compares ticks only and ignores Kind, so replacing a Local value
				// with a Utc value of the same ticks raises no change.
				if(!this._startTime.Equals(value))
				{
					this._startTime = value;
					PropertyHasChanged();
				}
			}
		} // StartTime


		public System.DateTime? EndTime
		{
			get { return this._endTime; }
			set
			{
				// Setting a value over null, or null over a value, both count as changes; two
				// non-null values compare by ticks, ignoring Kind.
				if (this._endTime != value)
				{
					this._endTime = value;
					PropertyHasChanged();
				}
			}
		} // EndTime


		public int SizeInMbOriginal
		{
			get { return this._sizeInMbOriginal; } 
			set
			{
				// No range check: negative sizes or a stored size larger than the original are
				// accepted as given.
				if(this._sizeInMbOriginal != value)
				{
					this._sizeInMbOriginal = value;
					PropertyHasChanged();
				}
			}
		} // SizeInMbOriginal


		public int SizeInMbStored
		{
			get { return this._sizeInMbStored; } 
			set
			{
				if(this._sizeInMbStored != value)
				{
					this._sizeInMbStored = value;
					PropertyHasChanged();
				}
			}
		} // SizeInMbStored


		public Guid? InventorySourceConnectionId
		{
			get { return this._inventorySourceConnectionId; }
			set
			{
				if(this._inventorySourceConnectionId != value)
				{
					this._inventorySourceConnectionId = value;
					PropertyHasChanged();
				}
			}
		} // InventorySourceConnectionId


		public string InventorySourceConnectionHostAddress
		{
			get { return this._inventorySourceConnectionHostAddress; }
			set
			{
				if(this._inventorySourceConnectionHostAddress != value)
				{
					this._inventorySourceConnectionHostAddress = value;
					PropertyHasChanged();
				}
			}
		} // InventorySourceConnectionHostAddress 


		public bool IsDeleted
		{
			get { return this._isDeleted; }
			set
			{
				if(this._isDeleted != value)
				{
					this._isDeleted = value;
					PropertyHasChanged();
				}
			}
		} // IsDeleted


		public byte SavePointTypeId
		{
			get { return this._savePointTypeId; }
			set
			{
				if(this._savePointTypeId != value)
				{
					this._savePointTypeId = value;
					PropertyHasChanged();
				}
			}
		}


		public string FileName
		{
			get { return this._fileName; }
			set
			{
				// FileName starts null, and assigning string.Empty over null counts as a change
				// because null and empty are unequal.
				if(this._fileName != value)
				{
					this._fileName = value;
					PropertyHasChanged();
				}
			}
		} // FileName


		public Guid? OriginalSavePointId
		{
			get { return this._originalSavePointId; }
			set
			{
				if(this._originalSavePointId != value)
				{
					this._originalSavePointId = value;
					PropertyHasChanged();
				}
			}
		}


		public byte InventoryConnectionType
		{
			get { return this._inventoryConnectionType; }
			set
			{
				if(this._inventoryConnectionType != value)
				{
					this._inventoryConnectionType = value;
					PropertyHasChanged();
				}
			}
		} // InventoryConnectionType

		#endregion // Properties	
	}
}
