/*
 * Cursor over ordered connection string gatherers, giving the current one, an advance step and a
 * count.
 */
namespace Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup
{
    public interface IConnectionStringGathererFactory
    {
        IDatabaseConnectionStringGatherer CurrentGatherer { get; }

        bool MoveToNextGatherer();

        int Count();
    }
}
