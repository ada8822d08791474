/*
 * Edits a saved job search through a JobSearchTemplateDTO held in a private field. Each filter is
 * nullable in the DTO, where null means no filter. Enum filters read null as their All value, and
 * their setters store All back as null. The two Guid ids read null as Guid.Empty, and the
 * JobSearchtemplateDTO getter turns stored Guid.Empty back into null before handing the DTO out.
 * TxtSearchName falls back to the template name until it is set.
 */
using System;

using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.MyJobsModule.UIItems
{
	public class SearchTemplateListingItem
	{
		#region | Fields |
		private string _txtSearchName;
		/// <summary>
		/// Built in the constructor from the caller's DTO. Every property except ID and
		/// TxtSearchName reads and writes through this field.
		/// </summary>
		private Zalvitec.ixleVan.Facade.DTO.JobSearchTemplateDTO _jobSearchTemplateDTO;
		#endregion

		#region | Public Properties |
		/// <summary>
		/// Kept on this item only, not in the DTO.
		/// </summary>
		public Guid ID
		{
			get;
			set;
		}

		public string Name
		{
			get { return _jobSearchTemplateDTO.Name; }
			set { _jobSearchTemplateDTO.Name = value; }
		}

		public JobSearchTemplateType JobSearchTemplateType
		{
			get { return _jobSearchTemplateDTO.JobSearchTemplateType; }
			set { _jobSearchTemplateDTO.JobSearchTemplateType = value; }
		}

		public Constants.JobSearchJobTypes? JobType
		{
			get {
				// A null filter reads as All. Any other value is cast by number between the two
				// enums, so their matching members must share underlying values.
				if (_jobSearchTemplateDTO.JobType == null)
					return Constants.JobSearchJobTypes.All;
                return (Constants.JobSearchJobTypes)_jobSearchTemplateDTO.JobType;
			}
			set {
				// All clears the filter to null. A null value is not All, so it reaches
				// value.Value, which throws InvalidOperationException.
				if (value == Constants.JobSearchJobTypes.All) {
					_jobSearchTemplateDTO.JobType = null;
					return;
				}

				_jobSearchTemplateDTO.JobType = (JobTypes)value.Value;
			}
		}

		public Constants.JobSearchJobStatusTypes? JobStatusType
		{
			get {
				if (_jobSearchTemplateDTO.JobStatusType == null)
					return Constants.JobSearchJobStatusTypes.All;
				return (Constants.JobSearchJobStatusTypes)_jobSearchTemplateDTO.JobStatusType;
			}
			set {
				if (value == Constants.JobSearchJobStatusTypes.All) {
					_jobSearchTemplateDTO.JobStatusType = null;
					return;
				}

				_jobSearchTemplateDTO.JobStatusType = (JobStatusTypes)value.Value;
			}
		}

		public Constants.JobSearchTaskStatusTypes? TaskStatusType
		{
			get {
				if (_jobSearchTemplateDTO.TaskStatusType == null)
					return Constants.JobSearchTaskStatusTypes.All;
				return (Constants.JobSearchTaskStatusTypes)_jobSearchTemplateDTO.TaskStatusType;
			}
			set {
				if (value == Constants.JobSearchTaskStatusTypes.All) {
					_jobSearchTemplateDTO.TaskStatusType = null;
					return;
				}

				_jobSearchTemplateDTO.TaskStatusType = (TaskStatusTypes)value.Value;
			}
		}

		public DateTime? FromDate
		{
			get { return _jobSearchTemplateDTO.FromDate; }
			set { _jobSearchTemplateDTO.FromDate = value; }
		}

		public DateTime? ToDate
		{
			get { return _jobSearchTemplateDTO.ToDate; }
			set { _jobSearchTemplateDTO.ToDate = value; }
		}

		public Guid? InventorySourceConnectionId
		{
			get {
				// A null id reads as Guid.Empty. The setter stores whatever it is given, including
				// Guid.Empty, which the JobSearchtemplateDTO getter later clears.
				if (_jobSearchTemplateDTO.InventorySourceConnectionId == null)
					return Guid.Empty;
				return _jobSearchTemplateDTO.InventorySourceConnectionId;
			}
			set { _jobSearchTemplateDTO.InventorySourceConnectionId = value; }
		}

		public string VirtualMachineName
		{
			get { return _jobSearchTemplateDTO.VirtualMachineName; }
			set { _jobSearchTemplateDTO.VirtualMachineName = value; }
		}

		public Guid? RepositoryId
		{
			get {
				if (_jobSearchTemplateDTO.RepositoryId == null)
					return Guid.Empty;
				return _jobSearchTemplateDTO.RepositoryId;
			}
			set { _jobSearchTemplateDTO.RepositoryId = value; }
		}

		public Guid? TemplateId
		{
			get { return _jobSearchTemplateDTO.TemplateId; }
			set { _jobSearchTemplateDTO.TemplateId = value; }
		}

		public string TxtSearchName
		{
			get {
				// Null means the name was never set, so the template name is returned instead. An
				// empty string is kept as set.
				if (_txtSearchName == null)
					return _jobSearchTemplateDTO.Name;
				return _txtSearchName;
			}
			set { _txtSearchName = value; }
		}

		public Zalvitec.ixleVan.Facade.DTO.JobSearchTemplateDTO JobSearchtemplateDTO
		{
			get {
				// Normalizes the stored DTO in place on every read, so reading this property
				// changes state.
				if (_jobSearchTemplateDTO.InventorySourceConnectionId.HasValue && _jobSearchTemplateDTO.InventorySourceConnectionId.Value == Guid.Empty)
					_jobSearchTemplateDTO.InventorySourceConnectionId = null;

				if (_jobSearchTemplateDTO.RepositoryId.HasValue && _jobSearchTemplateDTO.RepositoryId.Value == Guid.Empty)
					_jobSearchTemplateDTO.RepositoryId = null;

				return _jobSearchTemplateDTO;
			}
			// Stores the given reference directly, unlike the constructor, which builds a new DTO
			// from its argument.
			set { _jobSearchTemplateDTO = value; }
		}

		#endregion

		#region | Constructors |
		public SearchTemplateListingItem(Zalvitec.ixleVan.Facade.DTO.JobSearchTemplateDTO jobSearchTemplateDTO)
		{
			_jobSearchTemplateDTO = new Zalvitec.ixleVan.Facade.DTO.JobSearchTemplateDTO(jobSearchTemplateDTO);
		}
		#endregion

		// the saved-search combo shows the default search (no name) empty, as .NET does; Mono shows ToString for a null display member
		public override string ToString()
		{
			return Name ?? string.Empty;
		}
	}
}
