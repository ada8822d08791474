using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataFacade
{
	#region Using Directives

	using System;

	#endregion

	/// <summary>
	/// Data transfer Object.  
	/// Reference to the database table: 'RestoreTask'
	/// </summary>
	[Serializable]
	public class RestoreTaskDTO : DTOBase
	{

		#region Private Declarations

		/// <summary>
		/// These Guid fields start as Guid.Empty, so an unset reference reads as Guid.Empty rather
		/// than null.
		/// </summary>
		private Guid _taskId = Guid.Empty;
		private Guid _savePointId = Guid.Empty;
		private Guid _inventorySourceConnectionId = Guid.Empty;
		/// <summary>
		/// This field defaults to 0. Any byte from 0 to 255 is accepted without validation.
		/// </summary>
		private byte _restoreType;

        

        #endregion

		#region Properties

		/// <summary>
		/// Get or set TaskId value
		/// </summary>
		public Guid  TaskId
		{
			get { return _taskId; } 
			set
			{ 
				// Only a differing value is stored and reported. Every setter in this class uses
				// the same guard.
				if (_taskId != value)
				{
					_taskId = value;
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
		/// Get or set RestoreType value
		/// </summary>
		public byte  RestoreType
		{
			get { return _restoreType; } 
			set
			{ 
				if (_restoreType != value)
				{
					_restoreType = value;
					PropertyHasChanged(); 
				}
			}
		}
	
	
		#endregion
	
		#region Constructors
	
		/// <summary>
		/// Initialize a new instance of RestoreTaskDTO
		/// </summary>
		public RestoreTaskDTO()
		{
		}
	
		/// <summary>
		/// Initialize a new instance of RestoreTaskDTO  
		/// with values to all non defaultable constructor parameters
		/// </summary>
		public RestoreTaskDTO(Guid  taskId, Guid  savePointId, Guid  inventorySourceConnectionId, byte  restoreType)
		{
			// Fields are written directly, so construction makes no PropertyHasChanged call.
			_taskId = taskId;
			_savePointId = savePointId;
			_inventorySourceConnectionId = inventorySourceConnectionId;
			_restoreType = restoreType;
		}
		
	#endregion
	}

}
