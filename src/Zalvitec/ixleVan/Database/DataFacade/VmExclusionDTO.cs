/*
 * Names one VM, by uuid and name, as excluded for a template version, under its own exclusion id.
 * Setters call PropertyHasChanged only when a value differs, and the constructor sets fields
 * directly.
 */
using System;
using Zalvitec.DataAccess; 


namespace Zalvitec.ixleVan.Database.DataFacade
{
	/// <summary>
	/// 	VmExclusion DTO 
	/// </summary> 
	[Serializable()]
	public class VmExclusionDTO : DTOBase	// Active DTO
	{ 
		#region Private storage fields

			private Guid _vmExclusionId = System.Guid.Empty;
			private Guid _templateVersionId = System.Guid.Empty;
			/// <summary>
			/// Both VM strings start empty, so a fresh instance from the parameterless constructor
			/// reads "" for uuid and name until set.
			/// </summary>
			private string _vmUuid = string.Empty;
			private string _vmName = string.Empty;


		#endregion		// Private storage fields


		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public VmExclusionDTO() { }

		/// <summary>
		/// 	Constructor
		/// </summary>
		/// <param name="vmExclusionId"></param>
		/// <param name="templateVersionId"></param>
		/// <param name="vmUuid"></param>
		/// <param name="vmName"></param>
		public VmExclusionDTO(System.Guid vmExclusionId, System.Guid templateVersionId, string vmUuid, string vmName)
		{
			// No check links uuid and name, so the pair is stored exactly as passed, including
			// nulls.
			this._vmExclusionId = vmExclusionId;
			this._templateVersionId = templateVersionId;
			this._vmUuid = vmUuid;
			this._vmName = vmName;
		} // VmExclusionDTO()

		#endregion // Constructors

		#region Public Properties
		
		
		public Guid VmExclusionId
		{
			get { return this._vmExclusionId; }
			set
			{
				// Guid.Empty, the default, is an ordinary value here; setting it again raises
				// nothing.
				if(this._vmExclusionId != value)
				{
					this._vmExclusionId = value;
					PropertyHasChanged();
				}
			}
		} // VmExclusionId 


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


			public string VmUuid
			{
				get { return this._vmUuid; }
            set
            {
				// Uuid strings compare ordinally and case-sensitively, so the same uuid in
				// different letter case counts as a change.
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

		#endregion // Properties	

	} 
}
