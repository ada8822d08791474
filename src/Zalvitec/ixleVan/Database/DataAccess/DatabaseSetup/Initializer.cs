/*
 * Turns a connection string factory and a database factory into the main SqlDatabase. Both
 * dependencies can be replaced through public properties, so null checks run at call time rather
 * than in the constructor. The connection string fetched from the factory is cached in a field,
 * and its persistence flag is copied alongside it.
 */
using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup
{
    public class Initializer
    {
        #region Exceptions

        public class NullDatabaseCreatorException : Exception{}

        public class NullConnectionStringFactoryException : Exception{}
        #endregion


        #region Structures

        public struct IxlevanDatabases
        {
            public SqlDatabase MainDatabase;
        }

        #endregion

        #region Dependencies

        private ConnectionString _connectionString;

        #endregion

        #region State persistence

        public Boolean ConnectionStringShouldBePersisted { get; private set; }
        #endregion

        #region Constructors

        public Initializer(IDatabaseFactory theDatabaseCreator, IConnectionStringFactory theConnectionStringFactory)
        {
            DatabaseCreator = theDatabaseCreator;
            ConnectionStringFactory = theConnectionStringFactory;
        }

        #endregion

        #region database and connection acquisition

        /// <summary>
        /// Returns initialized databases
        /// </summary>
        public SqlDatabase GetMainDatabase()
        {
            // Both dependencies are checked before any work. The string is fetched only on the
            // first call, and later calls reuse it but still call CreateDatabase each time.
            AssertConnectionStringFactoryDependency();
            AssertDatabaseCreatorDependency();

            if (_connectionString == null)
                GetMainConnectionString();

            return DatabaseCreator.CreateDatabase(_connectionString);
        }

        /// <summary>
        /// Returns initialized connection strings
        /// Does not allow the DatabaseCreator to create a database; may be faster
        /// </summary>
        public ConnectionString GetMainConnectionString()
        {
            AssertConnectionStringFactoryDependency();

            // Always asks the factory again and replaces the cached string and flag. Calling this
            // after GetMainDatabase therefore changes the string that later GetMainDatabase calls
            // use.
            _connectionString = ConnectionStringFactory.GetMainDbConnectionString();
            ConnectionStringShouldBePersisted = ConnectionStringFactory.ConnectionStringShouldBePersisted;

            return _connectionString;
        }

        #endregion

        #region DB and Connection String State

        public IDatabaseFactory DatabaseCreator { get; set; }

        public IConnectionStringFactory ConnectionStringFactory { get; set; }

        #endregion

        #region State validation

        private void AssertConnectionStringFactoryDependency()
        {
            if(ConnectionStringFactory == null)
            {
                throw new NullConnectionStringFactoryException();
            }
        }

        private void AssertDatabaseCreatorDependency()
        {
            if (DatabaseCreator == null)
            {
                throw new NullDatabaseCreatorException();
            }
        }
        #endregion
    }
}
