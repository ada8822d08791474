using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	/// <summary>
	/// DataAccessObject for LicenseFeatureHosts.
	/// </summary>
	public class LicenseFeatureHostSqlDAO : LicenseFeatureHostSqlDAOBase
	{
	}
}
