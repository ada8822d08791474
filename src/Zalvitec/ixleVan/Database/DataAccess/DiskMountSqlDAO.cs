using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	/// <summary>
	/// DataAccessObject for DiskMounts.
	/// </summary>
	public class DiskMountSqlDAO : DiskMountSqlDAOBase
	{
	}
}
