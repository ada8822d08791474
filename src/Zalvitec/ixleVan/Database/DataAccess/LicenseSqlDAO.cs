using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	/// <summary>
	/// DataAccessObject for Licenses.
	/// </summary>
	public class LicenseSqlDAO : LicenseSqlDAOBase
	{
	}
}
