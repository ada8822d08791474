/*
 * Holds the manifest XML and VM configuration XML text for one save point id, as plain strings.
 * The constructor stores them directly, and setters call PropertyHasChanged only on a different
 * value.
 */
using System;
using Zalvitec.DataAccess; 


namespace Zalvitec.ixleVan.Database.DataFacade
{
	/// <summary>
	/// 	SavePointXml DTO 
	/// </summary> 
	[Serializable()]
	public class SavePointXmlDTO : DTOBase	// Active DTO
	{ 
		#region Private storage fields

			private Guid _savePointId = System.Guid.Empty;
			/// <summary>
			/// Both XML fields start null, not empty, and the text is never parsed or validated
			/// here.
			/// </summary>
			private string _manifestXml = null;
			private string _vMConfigurationXml = null; 


			#endregion		// Private storage fields


		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public SavePointXmlDTO() { }

		/// <summary>
		/// 	Constructor
		/// </summary>
		/// <param name="savePointId"></param>
		/// <param name="manifestXml"></param>
		/// <param name="vMConfigurationXml"></param>
		public SavePointXmlDTO(System.Guid savePointId, string manifestXml, string vMConfigurationXml)
		{
			this._savePointId = savePointId;
			this._manifestXml = manifestXml;
			this._vMConfigurationXml = vMConfigurationXml; 		
		} // SavePointXmlDTO()

		#endregion // Constructors

		#region Public Properties

		public Guid SavePointId
		{
			get { return this._savePointId; }
			set
			{
				if(this._savePointId != value)
				{
					this._savePointId = value;
					PropertyHasChanged();
				}
			}
		} // SavePointId 


		public string ManifestXml 
		{
			get { return this._manifestXml; }
			set
			{
				// String != compares the whole text, so even a one-character difference in a large
				// document counts as a change, while identical text does not.
				if(this._manifestXml != value)
				{
					this._manifestXml = value;
					PropertyHasChanged();
				}
			}
		} // ManifestXml 


		public string VMConfigurationXml 
		{
			get { return this._vMConfigurationXml; }
			set
			{
				if(this._vMConfigurationXml != value)
				{
					this._vMConfigurationXml = value;
					PropertyHasChanged();
				}
			}
		} // VMConfigurationXml 

		#endregion // Properties	

	} 
}
