/*
 * Maps one device to another for a restore template task: a mapping id, the task id, a byte
 * mapping type, and from device, to device and to-device name strings. The constructor fills all
 * six fields directly, and setters call PropertyHasChanged only on a real change.
 */
using System;
using Zalvitec.DataAccess; 


namespace Zalvitec.ixleVan.Database.DataFacade
{
	/// <summary>
	/// 	VmDeviceMapping DTO 
	/// </summary> 
	[Serializable()]
	public class VmDeviceMappingDTO : DTOBase	// Active DTO
	{ 
		#region Private storage fields

			private Guid _vmDeviceMappingId = System.Guid.Empty;
			private Guid _restoreTemplateTaskId = System.Guid.Empty;
			/// <summary>
			/// Any byte is accepted for the mapping type; it defaults to 0 with the parameterless
			/// constructor.
			/// </summary>
			private byte _deviceMappingTypeId = 0;
			private string _fromDevice = string.Empty;
			private string _toDevice = string.Empty;
			/// <summary>
			/// All three device strings start empty rather than null, so an unset mapping reads as
			/// "" until assigned.
			/// </summary>
			private string _toDeviceName = string.Empty;


		#endregion		// Private storage fields


		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public VmDeviceMappingDTO() { }

		/// <summary>
		/// 	Constructor
		/// </summary>
		/// <param name="vmDeviceMappingId"></param>
		/// <param name="restoreTemplateTaskId"></param>
		/// <param name="deviceMappingTypeId"></param>
		/// <param name="fromDevice"></param>
		/// <param name="toDevice"></param>
		/// <param name="toDeviceName"></param>
		public VmDeviceMappingDTO(System.Guid vmDeviceMappingId, System.Guid restoreTemplateTaskId, byte deviceMappingTypeId, string fromDevice, string toDevice, string toDeviceName)
		{
			// The constructor does not check that the from and to devices differ, so a device
			// mapped to itself is stored as given.
			this._vmDeviceMappingId = vmDeviceMappingId;
			this._restoreTemplateTaskId = restoreTemplateTaskId;
			this._deviceMappingTypeId = deviceMappingTypeId;
			this._fromDevice = fromDevice;
			this._toDevice = toDevice;
			this._toDeviceName = toDeviceName;
		} // VmDeviceMappingDTO()

		#endregion // Constructors

		#region Public Properties
		
		
		public Guid VmDeviceMappingId
		{
			get { return this._vmDeviceMappingId; }
			set
			{
				if(this._vmDeviceMappingId != value)
				{
					this._vmDeviceMappingId = value;
					PropertyHasChanged();
				}
			}
		} // VmDeviceMappingId 


			public Guid RestoreTemplateTaskId
			{
				get { return this._restoreTemplateTaskId; }
            set
            {
				// Guid != compares all sixteen bytes, so only a different id calls
				// PropertyHasChanged.
				if(this._restoreTemplateTaskId != value)
				{
					this._restoreTemplateTaskId = value;
					PropertyHasChanged();
				}
			}
		} // RestoreTemplateTaskId  


			public byte DeviceMappingTypeId
			{
				get { return this._deviceMappingTypeId; }
            set
            {
				if(this._deviceMappingTypeId != value)
				{
					this._deviceMappingTypeId = value;
					PropertyHasChanged();
				}
			}
		} // DeviceMappingTypeId  


			public string FromDevice
			{
				get { return this._fromDevice; }
            set
            {
				// Ordinal string comparison: assigning the same text again is skipped, but a
				// different letter case counts as a change.
				if(this._fromDevice != value)
				{
					this._fromDevice = value;
					PropertyHasChanged();
				}
			}
		} // FromDevice  


			public string ToDevice
			{
				get { return this._toDevice; }
            set
            {
				if(this._toDevice != value)
				{
					this._toDevice = value;
					PropertyHasChanged();
				}
			}
		} // ToDevice  


			public string ToDeviceName
			{
				get { return this._toDeviceName; }
            set
            {
				if(this._toDeviceName != value)
				{
					this._toDeviceName = value;
					PropertyHasChanged();
				}
			}
		} // ToDeviceName 

		#endregion // Properties	

	} 
}
