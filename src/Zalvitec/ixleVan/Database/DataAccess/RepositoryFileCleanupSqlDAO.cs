using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	/// <summary>
	/// DataAccessObject for RepositoryFileCleanups.
	/// </summary>
	public class RepositoryFileCleanupSqlDAO : RepositoryFileCleanupSqlDAOBase
	{
	}
}
