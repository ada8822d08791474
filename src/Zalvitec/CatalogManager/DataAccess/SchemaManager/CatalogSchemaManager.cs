/*
 * Schema manager for the catalog database, fixing the script class to Catalog so upgrade and
 * user-admin scripts are looked up under that resource folder.
 */
using Zalvitec.DataAccessExt;

namespace Zalvitec.CatalogManager.DataAccess.SchemaManager {
    public class CatalogSchemaManager : SqlServerSchemaManager
    {
        public CatalogSchemaManager(ConnectionString connectionString):
            base(connectionString, "Catalog")
        { 
        }
    }
}
