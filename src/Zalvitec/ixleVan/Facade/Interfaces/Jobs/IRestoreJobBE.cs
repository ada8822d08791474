/*
 * Extends the base job contract with two settable values: the repository a restore job works
 * against and its restore recurrence type.
 */
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    public interface IRestoreJobBE : IJobBE
    {
        IRepositoryBE Repository { get; set; }

		RestoreRecurrenceTypes RestoreRecurrenceType { get; set; }
    }
}
