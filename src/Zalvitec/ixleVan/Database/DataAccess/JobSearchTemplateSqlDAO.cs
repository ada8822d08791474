using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	/// <summary>
	/// DataAccessObject for JobSearchTemplates.
	/// </summary>
	public class JobSearchTemplateSqlDAO : JobSearchTemplateSqlDAOBase
	{
	}
}
