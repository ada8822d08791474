/*
 * Lazily builds one main database and its connection string in static fields on the first access
 * to either property. The string comes from ConnectionStringFactory, which callers may set before
 * that first access; otherwise the default gatherer chain is used, with the command line checked
 * first. Once _mainDatabase is set, no further lookup happens.
 */
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    public static class IxlevanDatabase
    {
        private static SqlDatabase _mainDatabase;
        private static ConnectionString _mainConnectionString;
        public static IConnectionStringFactory ConnectionStringFactory { get; set; }

        public static SqlDatabase MainDatabase
        {
            get
            {
                MakeSureDatabasesAreCreated();
                return _mainDatabase;
            }
        }

        public static ConnectionString MainConnectionString
        { 
            get
            {
                MakeSureDatabasesAreCreated();
                return _mainConnectionString;
            }
        }

        private static void MakeSureDatabasesAreCreated()
        {
            if(_mainDatabase == null)
            {
                CreateDatabases();
            }
        }

        private static void CreateDatabases()
        {
            var dbInitializer = GetDbInitializer();

            // Only the Initializer's connection string step is used. The database comes from
            // SqlDatabase.GetSingleton rather than from the DatabaseFactory passed to the
            // Initializer.
            _mainConnectionString = dbInitializer.GetMainConnectionString();
            _mainDatabase = SqlDatabase.GetSingleton(_mainConnectionString);

            if (dbInitializer.ConnectionStringShouldBePersisted)
            {
                // Reading the property here does not re-enter CreateDatabases, because
                // _mainDatabase was set just above.
                MainConnectionString.Save();
            }
        }

        private static Initializer GetDbInitializer()
        {
            var databaseFactory = new DatabaseFactory();
            var connStringFactory = GetConnectionStringFactory();

            return new Initializer(databaseFactory, connStringFactory);
        }

        private static IConnectionStringFactory GetConnectionStringFactory()
        {
            // A factory assigned by a caller is kept. Otherwise one is built with the default
            // gatherers and stored, so later calls reuse it.
            if(ConnectionStringFactory == null)
            {
                var connStringFact = new ConnectionStringFactory();
                connStringFact.GathererFactory = new ConnectionStringGathererFactory();
                ConnectionStringFactory = connStringFact;
            }
            return ConnectionStringFactory;
        }
    }
}
