/*
 * Exposes explicit begin, commit and rollback of a database transaction.
 */
namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface IDatabaseTransactionManager
    {
        void BeginTransaction();

        void CommitTransaction();

        void RollbackTransaction();
    }
}
