using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	/// <summary>
	/// DataAccessObject for ReplicateTemplateTaskDeviceMappings.
	/// </summary>
	public class ReplicateTemplateTaskDeviceMappingSqlDAO : ReplicateTemplateTaskDeviceMappingSqlDAOBase
	{
	}
}
