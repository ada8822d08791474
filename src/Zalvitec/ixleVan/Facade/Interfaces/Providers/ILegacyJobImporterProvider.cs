/*
 * Reads a legacy schedule from a file into converter info DTOs, imports a list of those DTOs, and
 * offers a call to cancel importing.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Legacy.BackupJob;

namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    public interface ILegacyJobImporterProvider
    {
        IList<LegacyScheduledJobConverterInfoDTO> GetLegacySchedule(string fileName);

        void ImportLegacyJobs(IList<LegacyScheduledJobConverterInfoDTO> dtos);

        void CancelImporting();

    }
}
