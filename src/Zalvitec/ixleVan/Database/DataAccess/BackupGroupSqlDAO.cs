/*
 * Public concrete subclass of BackupGroupSqlDAOBase that declares only an empty constructor and
 * inherits everything else.
 */
using System.Data.Common;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    public class BackupGroupSqlDAO : BackupGroupSqlDAOBase
	{
		public BackupGroupSqlDAO()
		{

		}
	}
}
