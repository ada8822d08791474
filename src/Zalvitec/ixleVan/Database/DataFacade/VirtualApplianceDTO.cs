/*
 * Holds one virtual appliance: id, UUID string, name, shell user, shell and root passwords as byte
 * arrays, a deleted flag, an optional IP address override and a cluster default flag. The
 * constructor stores every argument as given, including the array references, and the setters call
 * PropertyHasChanged when the value differs. For the two byte array properties that test is by
 * reference, not by content.
 */
using System;
using Zalvitec.DataAccess; 


namespace Zalvitec.ixleVan.Database.DataFacade
{
	/// <summary>
	/// 	VirtualAppliance DTO 
	/// </summary> 
	[Serializable()]
	public class VirtualApplianceDTO : DTOBase	// Active DTO
	{ 
		#region Private storage fields

			private Guid _virtualApplianceId = System.Guid.Empty;
			private string _virtualApplianceUUID = string.Empty;
			private string _name = string.Empty;
			/// <summary>
			/// Shell user and IP override start null while UUID and name start empty, so callers
			/// may see both forms of an absent string.
			/// </summary>
			private string _shellUser = null;
			/// <summary>
			/// Arrays are reference types: this field shares the array object with whoever passed
			/// it in or read it out.
			/// </summary>
			private Byte[] _shellPassword = null;
			private Byte[] _rootPassword = null;
			private bool _isDeleted = false;
			private string _iPAddressOverride = null;
			private bool _clusterDefault = false;


		

		#endregion		// Private storage fields


		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public VirtualApplianceDTO() { }

		/// <summary>
		/// 	Constructor
		/// </summary>
		/// <param name="virtualApplianceId"></param>
		/// <param name="virtualApplianceUUID"></param>
		/// <param name="name"></param>
		/// <param name="shellUser"></param>
		/// <param name="shellPassword"></param>
		/// <param name="rootPassword"></param>
		/// <param name="isDeleted"></param>
		/// <param name="iPAddressOverride"></param>
		/// <param name="clusterDefault"></param>
		public VirtualApplianceDTO(System.Guid virtualApplianceId, string virtualApplianceUUID, string name, string shellUser, byte[] shellPassword, byte[] rootPassword, bool isDeleted, string iPAddressOverride, bool clusterDefault)
		{
			this._virtualApplianceId = virtualApplianceId;
			this._virtualApplianceUUID = virtualApplianceUUID;
			this._name = name;
			this._shellUser = shellUser;
			// No copy is made, so later changes to the caller's array show through this DTO.
			this._shellPassword = shellPassword;
			this._rootPassword = rootPassword;
			this._isDeleted = isDeleted;
			this._iPAddressOverride = iPAddressOverride;
			this._clusterDefault = clusterDefault;
		} // VirtualApplianceDTO()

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


			public string VirtualApplianceUUID
			{
				get { return this._virtualApplianceUUID; }
            set
            {
				if(this._virtualApplianceUUID != value)
				{
					this._virtualApplianceUUID = value;
					PropertyHasChanged();
				}
			}
		} // VirtualApplianceUUID  


			public string Name
			{
				get { return this._name; }
            set
            {
				if(this._name != value)
				{
					this._name = value;
					PropertyHasChanged();
				}
			}
		} // Name  


		public string ShellUser 
		{
			get { return this._shellUser; }
			set
			{
				if(this._shellUser != value)
				{
					this._shellUser = value;
					PropertyHasChanged();
				}
			}
		} // ShellUser 


			public byte[] ShellPassword 
			{
				// Returns the stored array itself; editing its bytes in place changes the DTO
				// without going through the setter or PropertyHasChanged.
				get { return this._shellPassword; }
            set
            {
				// Reference comparison: a new array with the same bytes counts as a change, while
				// the same array object after in-place edits does not.
				if(this._shellPassword != value)
				{
					this._shellPassword = value;
					PropertyHasChanged();
				}
			}
		} // ShellPassword 


			public byte[] RootPassword 
			{
				get { return this._rootPassword; }
            set
            {
				if(this._rootPassword != value)
				{
					this._rootPassword = value;
					PropertyHasChanged();
				}
			}
		} // RootPassword 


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


			public string IPAddressOverride 
			{
				get { return this._iPAddressOverride; }
            set
            {
				// Null means no override; setting "" over null is a change because the two are
				// unequal.
				if(this._iPAddressOverride != value)
				{
					this._iPAddressOverride = value;
					PropertyHasChanged();
				}
			}
		} // IPAddressOverride 


			public bool ClusterDefault
			{
				get { return this._clusterDefault; }
            set
            {
				if(this._clusterDefault != value)
				{
					// The cluster default flag is kept per instance; nothing here limits how many
					// appliances hold true.
					this._clusterDefault = value;
					PropertyHasChanged();
				}
			}
		} // ClusterDefault 

		#endregion // Properties	

	} 
}
