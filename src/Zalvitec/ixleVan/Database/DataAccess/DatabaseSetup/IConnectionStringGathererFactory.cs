/*
 * Holds connection string gatherers that are walked one at a time: gatherers are added, the
 * current one is read, and MoveToNextGatherer advances and returns a bool.
 */
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup
{
    public interface IConnectionStringGathererFactory
    {
        void AddGatherer(IDatabaseConnectionStringGatherer toAdd);
        IDatabaseConnectionStringGatherer CurrentGatherer { get; }
        bool MoveToNextGatherer();
        int Count();
    }
}
