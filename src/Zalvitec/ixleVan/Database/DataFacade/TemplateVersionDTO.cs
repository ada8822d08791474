/*
 * Holds one version of a template: its own id, the owning template's id, a name and description, a
 * current-version flag and a creation time. Values flow in through the constructor, which sets
 * fields directly, or through setters that call PropertyHasChanged when the value differs.
 */
using System;
using Zalvitec.DataAccess; 


namespace Zalvitec.ixleVan.Database.DataFacade
{
	/// <summary>
	/// 	TemplateVersion DTO 
	/// </summary>
	[Serializable()]
	public class TemplateVersionDTO : DTOBase	// Active DTO
	{
		#region Private storage fields

		private Guid _templateVersionId = System.Guid.Empty;
		private Guid _templateId = System.Guid.Empty;
		private string _name = string.Empty;
		private string _description = string.Empty;
		/// <summary>
		/// Each instance keeps its own flag; nothing here stops several versions of one template
		/// from all being marked current.
		/// </summary>
		private bool _isCurrent = false;
		/// <summary>
		/// Starts at DateTime.MinValue, so a version built with the parameterless constructor shows
		/// that value until a real time is set.
		/// </summary>
		private System.DateTime _createdDate = System.DateTime.MinValue;


		#endregion		// Private storage fields


		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public TemplateVersionDTO() { }

		/// <summary>
		/// 	Constructor
		/// </summary>
		/// <param name="templateVersionId"></param>
		/// <param name="templateId"></param>
		/// <param name="name"></param>
		/// <param name="description"></param>
		/// <param name="isCurrent"></param>
		/// <param name="createdDate"></param>
		public TemplateVersionDTO(System.Guid templateVersionId, System.Guid templateId, string name, string description, bool isCurrent, System.DateTime createdDate)
		{
			this._templateVersionId = templateVersionId;
			this._templateId = templateId;
			this._name = name;
			this._description = description;
			this._isCurrent = isCurrent;
			this._createdDate = createdDate;
		} // TemplateVersionDTO()

		#endregion // Constructors

		#region Public Properties

		public Guid TemplateVersionId
		{
			get { return this._templateVersionId; }
			set
			{
				if (this._templateVersionId != value)
				{
					this._templateVersionId = value;
					PropertyHasChanged();
				}
			}
		} // TemplateVersionId 

		public Guid TemplateId
		{
			get { return this._templateId; }
			set
			{
				if (this._templateId != value)
				{
					this._templateId = value;
					PropertyHasChanged();
				}
			}
		} // TemplateId 


		public string Name
		{
			get { return this._name; }
			set
			{
				// Ordinal, case-sensitive comparison: renaming "Daily" to "daily" counts as a
				// change.
				if (this._name != value)
				{
					this._name = value;
					PropertyHasChanged();
				}
			}
		} // Name  


		public string Description
		{
			get { return this._description; }
			set
			{
				if (this._description != value)
				{
					this._description = value;
					PropertyHasChanged();
				}
			}
		} // Description  


		public bool IsCurrent
		{
			get { return this._isCurrent; }
			set
			{
				if (this._isCurrent != value)
				{
					this._isCurrent = value;
					PropertyHasChanged();
				}
			}
		} // IsCurrent  


		public System.DateTime CreatedDate
		{
			get { return this._createdDate; }
			set
			{
				// DateTime != compares ticks and ignores Kind, so the same ticks tagged Utc
				// instead of Local raise no change.
				if (this._createdDate != value)
				{
					this._createdDate = value;
					PropertyHasChanged();
				}
			}
		} // CreatedDate 

		#endregion // Properties	

	}
}
