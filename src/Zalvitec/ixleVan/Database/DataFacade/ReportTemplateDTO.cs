using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataFacade
{
	#region Using Directives

	using System;

	#endregion

	/// <summary>
	/// Data transfer Object.  
	/// Reference to the database table: 'ReportTemplate'
	/// </summary>
	[Serializable]
	public class ReportTemplateDTO : DTOBase
	{

		#region Private Declarations

		private Guid _reportTemplateId = Guid.Empty;
		/// <summary>
		/// This field starts as null, unlike the Guid field, so a default instance has no XML until
		/// one is assigned or passed to the constructor.
		/// </summary>
		private string _reportTemplateXml;

        

        #endregion

		#region Properties

		/// <summary>
		/// Get or set ReportTemplateId value
		/// </summary>
		public Guid  ReportTemplateId
		{
			get { return _reportTemplateId; } 
			set
			{ 
				if (_reportTemplateId != value)
				{
					_reportTemplateId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set ReportTemplateXml value
		/// </summary>
		public string  ReportTemplateXml
		{
			get { return _reportTemplateXml; } 
			set
			{ 
				// The whole XML text is compared ordinally, so any difference, including
				// whitespace, reports a change. Reassigning identical text does not.
				if (_reportTemplateXml != value)
				{
					_reportTemplateXml = value;
					PropertyHasChanged(); 
				}
			}
		}
	
	
		#endregion
	
		#region Constructors
	
		/// <summary>
		/// Initialize a new instance of ReportTemplateDTO
		/// </summary>
		public ReportTemplateDTO()
		{
		}
	
		/// <summary>
		/// Initialize a new instance of ReportTemplateDTO  
		/// with values to all non defaultable constructor parameters
		/// </summary>
		public ReportTemplateDTO(Guid  reportTemplateId, string  reportTemplateXml)
		{
			// The constructor writes the fields directly, so constructing an instance never calls
			// PropertyHasChanged.
			_reportTemplateId = reportTemplateId;
			_reportTemplateXml = reportTemplateXml;
		}
		
	#endregion
	}

}
