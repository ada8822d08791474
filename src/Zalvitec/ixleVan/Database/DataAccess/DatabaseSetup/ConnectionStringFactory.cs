/*
 * Walks the gatherers offered by GathererFactory in order. It takes the connection string and
 * persistence flag from the first gatherer that reports a string specified.
 */
using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup
{
    public class ConnectionStringFactory : IConnectionStringFactory
    {
        public class NullGathererFactoryException : Exception {}

        public IConnectionStringGathererFactory GathererFactory { get; set; }

        private ConnectionString _connectionString;

        public Boolean ConnectionStringShouldBePersisted { get; private set; }

        public ConnectionString GetMainDbConnectionString()
        {
            GetConnectionString();
            return _connectionString;
        }

        private void GetConnectionString()
        {
            if(GathererFactory == null)
            {
                throw new NullGathererFactoryException();   
            }

            // MoveToNextGatherer dequeues each gatherer that reports nothing. If none reports a
            // string, the previous value is returned (null at first) and the flag keeps its old
            // value.
            do
            {
                if (GathererFactory.CurrentGatherer.ConnStringSpecified())
                {
                    _connectionString = GathererFactory.CurrentGatherer.GetConnectionString();
                    ConnectionStringShouldBePersisted = GathererFactory.CurrentGatherer.ConnectionStringShouldBePersisted;
                    return;
                }
            } 
            while (GathererFactory.MoveToNextGatherer());
        }
    }
}
