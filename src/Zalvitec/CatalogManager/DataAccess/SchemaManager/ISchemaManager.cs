/*
 * Contract for a database schema's lifecycle: verifying it for its connection string, deleting the
 * database, and granting a user access.
 */
using Zalvitec.DataAccessExt;


namespace Zalvitec.CatalogManager.DataAccess.SchemaManager
{
    public interface ISchemaManager
    {
        ConnectionString ConnectionString
        {
            get;
        }

        void Verify();
        void DeleteDatabase();

        void GiveUserPermissions(string username, string password);
    }
}
