/*
 * Describes a template: its id, enabled and deleted flags, and three read-only flags derived from
 * whether nullable Guid fields are set. The three-argument constructor leaves those Guids null, so
 * IsBackup, IsRestore and IsReplicate read false; the six-argument constructor first runs the
 * three-argument one and then stores them.
 */
using System;
using Zalvitec.DataAccess; 

namespace Zalvitec.ixleVan.Database.DataFacade
{
	/// <summary>
	/// 	Template DTO 
	/// </summary> 
	[Serializable()]
	public class TemplateDTO : DTOBase	// Active DTO
	{ 
		#region Private storage fields

			private Guid _templateId = System.Guid.Empty;
			private bool _isEnabled = false;
			private bool _isDeleted = false;
			/// <summary>
			/// Only their presence matters outside this class: no property exposes the Guid values,
			/// and none can be changed after construction.
			/// </summary>
			private Guid? _isBackup = null;
			private Guid? _isRestore = null;
			private Guid? _isReplicate = null;

		#endregion		// Private storage fields


		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public TemplateDTO() { }

		/// <summary>
		/// 	Constructor
		/// </summary>
		/// <param name="templateId"></param>
		/// <param name="isEnabled"></param>
		/// <param name="isDeleted"></param>
		public TemplateDTO(System.Guid templateId, bool isEnabled, bool isDeleted)
		{
			this._templateId = templateId;
			this._isEnabled = isEnabled;
			this._isDeleted = isDeleted;
		} // TemplateDTO()

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="templateId"></param>
		/// <param name="isEnabled"></param>
		/// <param name="isDeleted"></param>
		/// <param name="isBackup"></param>
		/// <param name="isRestore"></param>
		/// <param name="isReplicate"></param>
		public TemplateDTO(System.Guid templateId, bool isEnabled, bool isDeleted, Guid? isBackup, Guid? isRestore, Guid? isReplicate)
			:this(templateId, isEnabled, isDeleted)
		{
			// Runs after the chained constructor has set id and flags; passing Guid.Empty here
			// still makes the matching flag true, because only HasValue is checked.
			this._isBackup = isBackup;
			this._isRestore = isRestore;
			this._isReplicate = isReplicate;
		} // TemplateDTO()

		#endregion // Constructors

		#region Public Properties
		
		public Guid TemplateId
		{
			get { return this._templateId; }
			set
			{
				if(this._templateId != value)
				{
					this._templateId = value;
					PropertyHasChanged();
				}
			}
		} // TemplateId 


		public bool IsEnabled
		{
			get { return this._isEnabled; }
			set
			{
				if(this._isEnabled != value)
				{
					this._isEnabled = value;
					PropertyHasChanged();
				}
			}
		} // IsEnabled  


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

		public bool IsBackup
		{
			// Computed on each read, with no setter and no PropertyHasChanged call.
			get { return this._isBackup.HasValue ; }
		}
		public bool IsRestore
		{
			get { return this._isRestore.HasValue; }
		}
		public bool IsReplicate
		{
			get { return this._isReplicate.HasValue; }
		}
		#endregion // Properties	

	} 
}
