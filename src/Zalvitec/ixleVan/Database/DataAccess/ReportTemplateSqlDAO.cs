using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	/// <summary>
	/// DataAccessObject for ReportTemplates.
	/// </summary>
	public class ReportTemplateSqlDAO : ReportTemplateSqlDAOBase
	{
	}
}
