/*
 * Forwards begin, commit and rollback calls to a SqlDatabase held in a static field.
 */
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataManager.Interface;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    internal class DatabaseTransactionManager : IDatabaseTransactionManager
    {
        /// <summary>
        /// Static, so all instances share it, and each constructor call redirects every existing
        /// instance to the newest database.
        /// </summary>
        public static SqlDatabase MainDatabase;

        public DatabaseTransactionManager(SqlDatabase dbToUse)
        {
            MainDatabase = dbToUse;
        }

        public void BeginTransaction()
        {
            MainDatabase.BeginTransaction();
        }

        public void CommitTransaction()
        {
            MainDatabase.CommitTransaction();
        }

        public void RollbackTransaction()
        {
            MainDatabase.RollbackTransaction();
        }
    }
}
