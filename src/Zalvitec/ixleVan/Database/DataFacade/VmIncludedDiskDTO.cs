/*
 * Lists one disk, by its address string, for a template version, keyed by the id held in
 * _vmSkippedDiskId. Setters call PropertyHasChanged only when a value differs, and the constructor
 * assigns fields directly.
 */
using System;
using Zalvitec.DataAccess; 


namespace Zalvitec.ixleVan.Database.DataFacade
{
	/// <summary>
	/// 	VmIncludedDisk DTO 
	/// </summary> 
	[Serializable()]
	public class VmIncludedDiskDTO : DTOBase	// Active DTO
	{ 
		#region Private storage fields

			private Guid _vmSkippedDiskId = System.Guid.Empty;
			private Guid _templateVersionId = System.Guid.Empty;
			/// <summary>
			/// Starts empty; the address text is stored as given, with no parsing or format check.
			/// </summary>
			private string _diskAddress = string.Empty;


		#endregion		// Private storage fields


		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public VmIncludedDiskDTO() { }

		/// <summary>
		/// 	Constructor
		/// </summary>
		/// <param name="vmSkippedDiskId"></param>
		/// <param name="templateVersionId"></param>
		/// <param name="diskAddress"></param>
		public VmIncludedDiskDTO(System.Guid vmSkippedDiskId, System.Guid templateVersionId, string diskAddress)
		{
			// Assigning fields directly means construction makes no PropertyHasChanged call.
			this._vmSkippedDiskId = vmSkippedDiskId;
			this._templateVersionId = templateVersionId;
			this._diskAddress = diskAddress;
		} // VmIncludedDiskDTO()

		#endregion // Constructors

		#region Public Properties
		
		
		public Guid VmSkippedDiskId
		{
			get { return this._vmSkippedDiskId; }
			set
			{
				if(this._vmSkippedDiskId != value)
				{
					this._vmSkippedDiskId = value;
					PropertyHasChanged();
				}
			}
		} // VmSkippedDiskId 


			public Guid TemplateVersionId
			{
				get { return this._templateVersionId; }
            set
            {
				if(this._templateVersionId != value)
				{
					this._templateVersionId = value;
					PropertyHasChanged();
				}
			}
		} // TemplateVersionId  


			public string DiskAddress
			{
				get { return this._diskAddress; }
            set
            {
				// Addresses compare ordinally, so differing only in spaces or case still counts as
				// a change.
				if(this._diskAddress != value)
				{
					this._diskAddress = value;
					PropertyHasChanged();
				}
			}
		} // DiskAddress 

		#endregion // Properties	

	} 
}
