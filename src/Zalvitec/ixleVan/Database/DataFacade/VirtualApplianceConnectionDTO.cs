/*
 * Records a host name for a virtual appliance id, plus a deleted flag. The constructor writes
 * fields directly and each setter calls PropertyHasChanged only when the new value differs from
 * the stored one.
 */
using System;
using Zalvitec.DataAccess; 


namespace Zalvitec.ixleVan.Database.DataFacade
{
	/// <summary>
	/// 	VirtualApplianceConnection DTO 
	/// </summary> 
	[Serializable()]
	public class VirtualApplianceConnectionDTO : DTOBase	// Active DTO
	{ 
		#region Private storage fields

			private Guid _virtualApplianceId = System.Guid.Empty;
			/// <summary>
			/// Starts as an empty string, not null; assigning null later is a change.
			/// </summary>
			private string _hostName = string.Empty;
			private bool _isDeleted = false;


		#endregion		// Private storage fields


		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public VirtualApplianceConnectionDTO() { }

		/// <summary>
		/// 	Constructor
		/// </summary>
		/// <param name="virtualApplianceId"></param>
		/// <param name="hostName"></param>
		/// <param name="isDeleted"></param>
		public VirtualApplianceConnectionDTO(System.Guid virtualApplianceId, string hostName, bool isDeleted)
		{
			this._virtualApplianceId = virtualApplianceId;
			this._hostName = hostName;
			// The deleted flag is only stored; nothing in this class hides or blocks a deleted
			// connection.
			this._isDeleted = isDeleted;
		} // VirtualApplianceConnectionDTO()

		#endregion // Constructors

		#region Public Properties
		
		
		public Guid VirtualApplianceId
		{
			get { return this._virtualApplianceId; }
			set
			{
				if(this._virtualApplianceId != value)
				{
					this._virtualApplianceId = value;
					PropertyHasChanged();
				}
			}
		} // VirtualApplianceId 


			public string HostName
			{
				get { return this._hostName; }
            set
            {
				// Host names compare ordinally, so a change of letter case alone calls
				// PropertyHasChanged.
				if(this._hostName != value)
				{
					this._hostName = value;
					PropertyHasChanged();
				}
			}
		} // HostName  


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

		#endregion // Properties	

	} 
}
