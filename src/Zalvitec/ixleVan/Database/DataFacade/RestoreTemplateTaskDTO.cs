using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataFacade
{
	#region Using Directives

	using System;

	#endregion

	/// <summary>
	/// Data transfer Object.  
	/// Reference to the database table: 'RestoreTemplateTask'
	/// </summary>
	[Serializable]
	public class RestoreTemplateTaskDTO : DTOBase
	{

		#region Private Declarations

		/// <summary>
		/// These Guid fields start as Guid.Empty, so an unset reference reads as Guid.Empty rather
		/// than null.
		/// </summary>
		private Guid _restoreTemplateTaskId = Guid.Empty;
		private Guid _templateVersionId = Guid.Empty;
		private Guid _savePointId = Guid.Empty;
		private Guid _inventorySourceConnectionId = Guid.Empty;
		/// <summary>
		/// These two fields start as string.Empty, while _restoreAsVmName,
		/// _targetHostVirtualizationObjectId and _targetHostName start as null. A default instance
		/// therefore mixes both empty states.
		/// </summary>
		private string _destinationPrimaryDatastoreVirtualizationObjectId = string.Empty;
		private string _destinationPrimaryDatastoreName = string.Empty;
		private string _restoreAsVmName;
		private string _targetHostVirtualizationObjectId;
		private string _targetHostName;

        

        #endregion

		#region Properties

		/// <summary>
		/// Get or set RestoreTemplateTaskId value
		/// </summary>
		public Guid  RestoreTemplateTaskId
		{
			get { return _restoreTemplateTaskId; } 
			set
			{ 
				// Only a differing value is stored and reported. Every setter in this class uses
				// the same guard.
				if (_restoreTemplateTaskId != value)
				{
					_restoreTemplateTaskId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set TemplateVersionId value
		/// </summary>
		public Guid  TemplateVersionId
		{
			get { return _templateVersionId; } 
			set
			{ 
				if (_templateVersionId != value)
				{
					_templateVersionId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set SavePointId value
		/// </summary>
		public Guid  SavePointId
		{
			get { return _savePointId; } 
			set
			{ 
				if (_savePointId != value)
				{
					_savePointId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set InventorySourceConnectionId value
		/// </summary>
		public Guid  InventorySourceConnectionId
		{
			get { return _inventorySourceConnectionId; } 
			set
			{ 
				if (_inventorySourceConnectionId != value)
				{
					_inventorySourceConnectionId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set DestinationPrimaryDatastoreVirtualizationObjectId value
		/// </summary>
		public string  DestinationPrimaryDatastoreVirtualizationObjectId
		{
			get { return _destinationPrimaryDatastoreVirtualizationObjectId; } 
			set
			{ 
				// The comparison is ordinal and case-sensitive, so an id differing only in letter
				// case counts as a change.
				if (_destinationPrimaryDatastoreVirtualizationObjectId != value)
				{
					_destinationPrimaryDatastoreVirtualizationObjectId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set DestinationPrimaryDatastoreName value
		/// </summary>
		public string  DestinationPrimaryDatastoreName
		{
			get { return _destinationPrimaryDatastoreName; } 
			set
			{ 
				if (_destinationPrimaryDatastoreName != value)
				{
					_destinationPrimaryDatastoreName = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set RestoreAsVmName value
		/// </summary>
		public string  RestoreAsVmName
		{
			get { return _restoreAsVmName; } 
			set
			{ 
				// Null and string.Empty compare unequal. Setting one where the other was held
				// reports a change.
				if (_restoreAsVmName != value)
				{
					_restoreAsVmName = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set TargetHostVirtualizationObjectId value
		/// </summary>
		public string  TargetHostVirtualizationObjectId
		{
			get { return _targetHostVirtualizationObjectId; } 
			set
			{ 
				if (_targetHostVirtualizationObjectId != value)
				{
					_targetHostVirtualizationObjectId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set TargetHostName value
		/// </summary>
		public string  TargetHostName
		{
			get { return _targetHostName; } 
			set
			{ 
				if (_targetHostName != value)
				{
					_targetHostName = value;
					PropertyHasChanged(); 
				}
			}
		}
	
	
		#endregion
	
		#region Constructors
	
		/// <summary>
		/// Initialize a new instance of RestoreTemplateTaskDTO
		/// </summary>
		public RestoreTemplateTaskDTO()
		{
		}
	
		/// <summary>
		/// Initialize a new instance of RestoreTemplateTaskDTO  
		/// with values to all non defaultable constructor parameters
		/// </summary>
		public RestoreTemplateTaskDTO(Guid  restoreTemplateTaskId, Guid  templateVersionId, Guid  savePointId, Guid  inventorySourceConnectionId, string  destinationPrimaryDatastoreVirtualizationObjectId, string  destinationPrimaryDatastoreName, string  restoreAsVmName, string  targetHostVirtualizationObjectId, string  targetHostName)
		{
			// The constructor writes the fields directly and never calls PropertyHasChanged. The
			// four Guid parameters and the five string parameters are positional, so swapping two
			// of the same type compiles and stores values in the wrong fields.
			_restoreTemplateTaskId = restoreTemplateTaskId;
			_templateVersionId = templateVersionId;
			_savePointId = savePointId;
			_inventorySourceConnectionId = inventorySourceConnectionId;
			_destinationPrimaryDatastoreVirtualizationObjectId = destinationPrimaryDatastoreVirtualizationObjectId;
			_destinationPrimaryDatastoreName = destinationPrimaryDatastoreName;
			_restoreAsVmName = restoreAsVmName;
			_targetHostVirtualizationObjectId = targetHostVirtualizationObjectId;
			_targetHostName = targetHostName;
		}
		
	#endregion
	}

}
