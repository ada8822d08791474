using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	/// <summary>
	/// DataAccessObject for EmailAddresses.
	/// </summary>
	public class EmailAddressSqlDAO : EmailAddressSqlDAOBase
	{
	}
}
