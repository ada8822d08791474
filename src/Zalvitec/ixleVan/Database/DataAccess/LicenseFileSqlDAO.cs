using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	/// <summary>
	/// DataAccessObject for LicenseFiles.
	/// </summary>
	public class LicenseFileSqlDAO : LicenseFileSqlDAOBase
	{
	}
}
