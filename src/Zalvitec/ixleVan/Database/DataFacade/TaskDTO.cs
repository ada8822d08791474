/*
 * Carries one task record: its own id and the job id, byte codes for state, status, type and
 * transport, the VM it concerns, optional start and end times, an error text, a failover flag, an
 * optional virtual appliance and read and written byte counts. Both start and end times are
 * nullable here, so a task not yet started or not yet finished can hold null. Setters call
 * PropertyHasChanged only on a real change, and the fifteen-argument constructor sets fields
 * directly.
 */
using System;
using Zalvitec.DataAccess; 


namespace Zalvitec.ixleVan.Database.DataFacade
{
	/// <summary>
	/// 	Task DTO 
	/// </summary> 
	[Serializable()]
	public class TaskDTO : DTOBase	// Active DTO
	{ 
		#region Private storage fields

			private Guid _taskId = System.Guid.Empty;
			private Guid _jobId = System.Guid.Empty;
			/// <summary>
			/// State, status and type are separate byte codes with no cross-checking between them;
			/// each defaults to 0.
			/// </summary>
			private byte _taskStateId = 0;
			private byte _taskStatusId = 0;
			private byte _taskTypeId = 0;
			private string _vmUuid = string.Empty;
			private string _vmName = string.Empty;
			/// <summary>
			/// Both times default to null, and nothing relates them, so an end time earlier than
			/// the start time is stored as given.
			/// </summary>
			private System.DateTime? _startTime = null;
			private System.DateTime? _endTime = null;
			/// <summary>
			/// Null, not empty, when no error has been recorded; setting "" over null still counts
			/// as a change.
			/// </summary>
			private string _error = null;
			private bool _fiberToLanFailover = false;
			private byte? _transportTypeId = null;
			private Guid? _virtualApplianceId = null;
			/// <summary>
			/// Byte counts are decimals, so totals beyond the range of long fit without overflow;
			/// they start at 0.
			/// </summary>
			private decimal _bytesRead = 0;
			private decimal _bytesWritten= 0;

		#endregion		// Private storage fields


		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public TaskDTO() { }

		/// <summary>
		/// 	Constructor
		/// </summary>
		/// <param name="taskId"></param>
		/// <param name="jobId"></param>
		/// <param name="taskStateId"></param>
		/// <param name="taskStatusId"></param>
		/// <param name="taskTypeId"></param>
		/// <param name="vmUuid"></param>
		/// <param name="vmName"></param>
		/// <param name="startTime"></param>
		/// <param name="endTime"></param>
		/// <param name="error"></param>
		/// <param name="fiberToLanFailover"></param>
		/// <param name="transportTypeId"></param>
		/// <param name="virtualApplianceId"></param>
		/// <param name="bytesRead"></param>
		/// <param name="bytesWritten"></param>
		public TaskDTO(System.Guid taskId, System.Guid jobId, byte taskStateId, byte taskStatusId, byte taskTypeId, string vmUuid, string vmName, System.DateTime? startTime, System.DateTime? endTime, string error, bool fiberToLanFailover, byte? transportTypeId, System.Guid? virtualApplianceId,  decimal bytesRead, decimal bytesWritten)
		{
			// Writes fields directly, so construction does not call PropertyHasChanged.
			this._taskId = taskId;
			this._jobId = jobId;
			this._taskStateId = taskStateId;
			this._taskStatusId = taskStatusId;
			this._taskTypeId = taskTypeId;
			this._vmUuid = vmUuid;
			this._vmName = vmName;
			this._startTime = startTime;
			this._endTime = endTime;
			this._error = error;
			this._fiberToLanFailover = fiberToLanFailover;
			this._transportTypeId = transportTypeId;
			this._virtualApplianceId = virtualApplianceId;
			this._bytesRead = bytesRead;
			this._bytesWritten = bytesWritten;
		} // TaskDTO()

		#endregion // Constructors

		#region Public Properties
		
		
		public Guid TaskId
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


			public Guid JobId
			{
				get { return this._jobId; }
            set
            {
				if(this._jobId != value)
				{
					this._jobId = value;
					PropertyHasChanged();
				}
			}
		} // JobId  


			public byte TaskStateId
			{
				get { return this._taskStateId; }
            set
            {
				if(this._taskStateId != value)
				{
					this._taskStateId = value;
					PropertyHasChanged();
				}
			}
		} // TaskStateId  


			public byte TaskStatusId
			{
				get { return this._taskStatusId; }
            set
            {
				if(this._taskStatusId != value)
				{
					this._taskStatusId = value;
					PropertyHasChanged();
				}
			}
		} // TaskStatusId  


			public byte TaskTypeId
			{
				get { return this._taskTypeId; }
            set
            {
				if(this._taskTypeId != value)
				{
					this._taskTypeId = value;
					PropertyHasChanged();
				}
			}
		} // TaskTypeId  


			public string VmUuid
			{
				get { return this._vmUuid; }
            set
            {
				if(this._vmUuid != value)
				{
					this._vmUuid = value;
					PropertyHasChanged();
				}
			}
		} // VmUuid  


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


			public System.DateTime? StartTime  
			{
				get { return this._startTime; }
            set
            {
				// Nullable DateTime comparison: null to a time or a time to null is a change, and
				// two times compare by ticks, ignoring Kind.
				if(this._startTime != value)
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
				if(this._endTime != value)
				{
					this._endTime = value;
					PropertyHasChanged();
				}
			}
		} // EndTime  


			public string Error 
			{
				get { return this._error; }
            set
            {
				if(this._error != value)
				{
					this._error = value;
					PropertyHasChanged();
				}
			}
		} // Error  


			public bool FiberToLanFailover
			{
				get { return this._fiberToLanFailover; }
            set
            {
				// A plain bool toggle: only false-to-true or true-to-false calls
				// PropertyHasChanged.
				if(this._fiberToLanFailover != value)
				{
					this._fiberToLanFailover = value;
					PropertyHasChanged();
				}
			}
		} // FiberToLanFailover  


		public byte? TransportTypeId 
		{
			get { return this._transportTypeId; }
			set
			{
				// Lifted byte? comparison: changing null to 0 counts as a change, since null and 0
				// are different values here.
				if(this._transportTypeId != value)
				{
					this._transportTypeId = value;
					PropertyHasChanged();
				} 
			}
		} // TransportTypeId  


		public Guid? VirtualApplianceId 
		{
			get { return this._virtualApplianceId; }
			set
			{
				// Null means no appliance; a Guid.Empty value is distinct from null and counts as
				// set.
				if(this._virtualApplianceId != value)
				{
					this._virtualApplianceId = value;
					PropertyHasChanged();
				}
			}
		} // VirtualApplianceId 


		public decimal BytesRead
		{
			get { return this._bytesRead; }
			set
			{
				// Decimal != ignores scale, so setting 1.00m over 1.0m raises no change and keeps
				// the old 1.0m representation.
				if(this._bytesRead != value)
				{
					this._bytesRead = value;
					PropertyHasChanged();
				}
			}
		} // BytesRead  


		public decimal BytesWritten
		{
			get { return this._bytesWritten; }
			set
			{
				if(this._bytesWritten != value)
				{
					this._bytesWritten = value;
					PropertyHasChanged();
				}
			}
		} // BytesWritten

		#endregion // Properties	

	} 
}
