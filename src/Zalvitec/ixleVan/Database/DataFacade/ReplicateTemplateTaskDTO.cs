using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataFacade
{
	#region Using Directives

	using System;

	#endregion

	/// <summary>
	/// Data transfer Object.  
	/// Reference to the database table: 'ReplicateTemplateTask'
	/// </summary>
	[Serializable]
	public class ReplicateTemplateTaskDTO : DTOBase
	{

		#region Private Declarations

		/// <summary>
		/// A default instance holds Guid.Empty or string.Empty in these fields, never null. The
		/// fields declared without an initializer start as null, and _isFailedOver starts as false.
		/// Because the class is [Serializable], formatter-based serialization stores these private
		/// fields by name, so renaming one changes the serialized form.
		/// </summary>
		private Guid _replicateTemplateTaskId = Guid.Empty;
		private Guid _templateVersionId = Guid.Empty;
		private Guid _sourceConnectionId = Guid.Empty;
		/// <summary>
		/// This field is nullable. Null and Guid.Empty compare unequal, so switching from one to
		/// the other counts as a change.
		/// </summary>
		private Guid? _targetVcConnectionId;
		private Guid _targetHostConnectionId = Guid.Empty;
		private string _inventoryNodeVirtualizationObjectId = string.Empty;
		private string _inventoryNodeName = string.Empty;
		private string _replicaName = string.Empty;
		private string _primaryTargetDatastoreUuid = string.Empty;
		private string _sourceVirtualMachineUuid = string.Empty;
		private string _seededVirtualMachineUuid;
		private Boolean _isFailedOver;
		private string _targetHostMoRefId;

        

        #endregion

		#region Properties

		/// <summary>
		/// Get or set ReplicateTemplateTaskId value
		/// </summary>
		public Guid  ReplicateTemplateTaskId
		{
			get { return _replicateTemplateTaskId; } 
			set
			{ 
				// Only a differing value is stored and reported through PropertyHasChanged.
				// Assigning the current value again leaves change tracking untouched. Every setter
				// in this class uses the same guard.
				if (_replicateTemplateTaskId != value)
				{
					_replicateTemplateTaskId = value;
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
		/// Get or set SourceConnectionId value
		/// </summary>
		public Guid  SourceConnectionId
		{
			get { return _sourceConnectionId; } 
			set
			{ 
				if (_sourceConnectionId != value)
				{
					_sourceConnectionId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set TargetVcConnectionId value
		/// </summary>
		public Guid?  TargetVcConnectionId
		{
			get { return _targetVcConnectionId; } 
			set
			{ 
				if (_targetVcConnectionId != value)
				{
					_targetVcConnectionId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set TargetHostConnectionId value
		/// </summary>
		public Guid  TargetHostConnectionId
		{
			get { return _targetHostConnectionId; } 
			set
			{ 
				if (_targetHostConnectionId != value)
				{
					_targetHostConnectionId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set InventoryNodeVirtualizationObjectId value
		/// </summary>
		public string  InventoryNodeVirtualizationObjectId
		{
			get { return _inventoryNodeVirtualizationObjectId; } 
			set
			{ 
				// String comparison here is ordinal and case-sensitive, so a value that differs
				// only in letter case still counts as a change. Null and string.Empty also compare
				// unequal.
				if (_inventoryNodeVirtualizationObjectId != value)
				{
					_inventoryNodeVirtualizationObjectId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set InventoryNodeName value
		/// </summary>
		public string  InventoryNodeName
		{
			get { return _inventoryNodeName; } 
			set
			{ 
				if (_inventoryNodeName != value)
				{
					_inventoryNodeName = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set ReplicaName value
		/// </summary>
		public string  ReplicaName
		{
			get { return _replicaName; } 
			set
			{ 
				if (_replicaName != value)
				{
					_replicaName = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set PrimaryTargetDatastoreUuid value
		/// </summary>
		public string  PrimaryTargetDatastoreUuid
		{
			get { return _primaryTargetDatastoreUuid; } 
			set
			{ 
				if (_primaryTargetDatastoreUuid != value)
				{
					_primaryTargetDatastoreUuid = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set SourceVirtualMachineUuid value
		/// </summary>
		public string  SourceVirtualMachineUuid
		{
			get { return _sourceVirtualMachineUuid; } 
			set
			{ 
				if (_sourceVirtualMachineUuid != value)
				{
					_sourceVirtualMachineUuid = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set SeededVirtualMachineUuid value
		/// </summary>
		public string  SeededVirtualMachineUuid
		{
			get { return _seededVirtualMachineUuid; } 
			set
			{ 
				// This field starts as null, so the first assignment of string.Empty is reported
				// as a change.
				if (_seededVirtualMachineUuid != value)
				{
					_seededVirtualMachineUuid = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set IsFailedOver value
		/// </summary>
		public Boolean  IsFailedOver
		{
			get { return _isFailedOver; } 
			set
			{ 
				if (_isFailedOver != value)
				{
					_isFailedOver = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set TargetHostMoRefId value
		/// </summary>
		public string  TargetHostMoRefId
		{
			get { return _targetHostMoRefId; } 
			set
			{ 
				if (_targetHostMoRefId != value)
				{
					_targetHostMoRefId = value;
					PropertyHasChanged(); 
				}
			}
		}
	
	
		#endregion
	
		#region Constructors
	
		/// <summary>
		/// Initialize a new instance of ReplicateTemplateTaskDTO
		/// </summary>
		public ReplicateTemplateTaskDTO()
		{
		}
	
		/// <summary>
		/// Initialize a new instance of ReplicateTemplateTaskDTO  
		/// with values to all non defaultable constructor parameters
		/// </summary>
		public ReplicateTemplateTaskDTO(Guid  replicateTemplateTaskId, Guid  templateVersionId, Guid  sourceConnectionId, Guid?  targetVcConnectionId, Guid  targetHostConnectionId, string  inventoryNodeVirtualizationObjectId, string  inventoryNodeName, string  replicaName, string  primaryTargetDatastoreUuid, string  sourceVirtualMachineUuid, string  seededVirtualMachineUuid, Boolean  isFailedOver, string  targetHostMoRefId)
		{
			// The constructor writes the fields directly, so constructing an instance never calls
			// PropertyHasChanged. Null strings are stored as given, even for fields that otherwise
			// start as string.Empty.
			_replicateTemplateTaskId = replicateTemplateTaskId;
			_templateVersionId = templateVersionId;
			_sourceConnectionId = sourceConnectionId;
			_targetVcConnectionId = targetVcConnectionId;
			_targetHostConnectionId = targetHostConnectionId;
			_inventoryNodeVirtualizationObjectId = inventoryNodeVirtualizationObjectId;
			_inventoryNodeName = inventoryNodeName;
			_replicaName = replicaName;
			_primaryTargetDatastoreUuid = primaryTargetDatastoreUuid;
			_sourceVirtualMachineUuid = sourceVirtualMachineUuid;
			_seededVirtualMachineUuid = seededVirtualMachineUuid;
			_isFailedOver = isFailedOver;
			_targetHostMoRefId = targetHostMoRefId;
		}
		
	#endregion
	}

}
