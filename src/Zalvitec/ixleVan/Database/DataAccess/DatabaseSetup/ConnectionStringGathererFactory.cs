/*
 * Keeps connection string gatherers in a queue, with the command-line gatherer first and the
 * stored default second, and exposes the front one as current. Advancing removes the front
 * gatherer for good, so the queue is used up as the search moves on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup
{
    public class ConnectionStringGathererFactory : IConnectionStringGathererFactory
    {
        private readonly Queue<IDatabaseConnectionStringGatherer> _container;

        public ConnectionStringGathererFactory()
        {
            _container = new Queue<IDatabaseConnectionStringGatherer>();
            SetupGatherers();
        }

        private void SetupGatherers()
        {
            // GetCommandLineArgs includes the program path as its first element. The extractor
            // searches rather than indexing, so that element is passed over unless it matches.
            AddGatherer(new CliArgumentsConnectionStringGatherer(Environment.GetCommandLineArgs()));
            AddGatherer(new DefaultDbConnectionStringGatherer());
        }

        public void AddGatherer(IDatabaseConnectionStringGatherer toAdd)
        {
            _container.Enqueue(toAdd);
        }

        public IDatabaseConnectionStringGatherer CurrentGatherer
        {
            get { return _container.Peek(); }
        }

        public bool MoveToNextGatherer()
        {
            if (_container.Count > 0)
            {
                _container.Dequeue();
            }
            // Returns false once nothing is left, including when the queue was already empty.
            return _container.Count > 0;
        }

        public int Count()
        {
            return _container.Count;
        }

        internal IDatabaseConnectionStringGatherer this[int index]
        {
            get
            {
                // Copies the queue on each access. Index 0 is the current gatherer.
                var containerArray = _container.ToArray();
                return containerArray[index];
            }
        }
    }
}
