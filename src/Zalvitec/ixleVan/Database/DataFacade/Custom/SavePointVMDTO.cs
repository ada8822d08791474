/*
 * Holds one row of per-VM save point data: a repository id, a VM's uuid and name, and an integer
 * Total. The constructor stores its values directly, while each property setter calls the base
 * PropertyHasChanged only when the new value differs from the current one.
 */
using System;
using Zalvitec.DataAccess;


namespace Zalvitec.ixleVan.Database.DataFacade.Custom
{
	/// <summary>
	///     SavePointVM DTO (Custom)
	/// </summary> 
	[Serializable()]
	public class SavePointVMDTO : DTOBase	// Active DTO
	{
		#region Private storage fields

			private Guid _repositoryId = System.Guid.Empty;
			private string _vmUuid = string.Empty;
			private string _vmName = string.Empty;
			/// <summary>
			/// Starts at 0, so a DTO built with the parameterless constructor reports a Total of
			/// zero until set.
			/// </summary>
			private int _total = 0; 


		#endregion		// Private storage fields


		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public SavePointVMDTO() { }

		/// <summary>
		///     Constructor
		/// </summary>
		/// <param name="repositoryId"></param>
		/// <param name="vmUuid"></param>
		/// <param name="vmName"></param>
		/// <param name="total"></param>
		public SavePointVMDTO(Guid repositoryId, string vmUuid, string vmName, int total)
		{
			// Assigns fields directly, bypassing the setters, so construction never calls
			// PropertyHasChanged.
			this._repositoryId = repositoryId;
			this._vmUuid = vmUuid;
			this._vmName = vmName;
			this._total = total;
		} // SavePointVMDTO()

		#endregion // Constructors

		#region Public Properties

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


		public string VmUuid 
		{
			get { return this._vmUuid; }
			set
			{
				// String != compares contents, so assigning an equal string held in a different
				// instance raises no change.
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


		public int Total 
		{
			get { return this._total; }
			set
			{
				if(this._total != value)
				{
					this._total = value;
                    PropertyHasChanged();
				}
			}
		} // Total 

		#endregion // Properties	

	} 
}
