/*
 * Offers the connection string produced by ConnectionString.Load as a fallback. Any exception
 * during loading leaves it null, so ConnStringSpecified reports false and the search moves past
 * this gatherer.
 */
using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup
{
    class DefaultDbConnectionStringGatherer : IDatabaseConnectionStringGatherer
    {
        private readonly ConnectionString _connectionString;

        public DefaultDbConnectionStringGatherer()
        {
            _connectionString = new ConnectionString();
            try
            {
                _connectionString.Load();
            }
            catch (Exception)
            {
                _connectionString = null;
            }
        }

        public bool ConnStringSpecified()
        {
            return (_connectionString != null);
        }

        public ConnectionString GetConnectionString()
        {
            return _connectionString;
        }

        /// <summary>
        /// Always returns false, so this gatherer never asks for its string to be saved. It is
        /// implemented explicitly, so it is reached only through the interface.
        /// </summary>
        bool IDatabaseConnectionStringGatherer.ConnectionStringShouldBePersisted
        {
            get { return false;  }
        }
    }
}
