/*
 * Restores from legacy save points and reads legacy metadata. A restore run reports through four
 * caller-supplied event handlers. GetLegacyFileDTO and UpdateLegacySavePoint take an info file
 * with a user name, password and domain. The config reader takes a LegacyFileDTO of the kind
 * GetLegacyFileDTO returns.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    public interface ILegacyRestoreProvider
    {
        /// <summary>
        /// Besides the power-on and overwrite flags, the caller passes a separate
        /// EventHandler&lt;LegacyRestoreArgs&gt; for each of progress, sub-task progress, failure
        /// and executing.
        /// </summary>
        void RunLegacyRestore(RestoreSavePointDTO restoreSavePointDTO,
            bool powerOn,
            bool overWrite,
            EventHandler<LegacyRestoreArgs> taskProgress,
            EventHandler<LegacyRestoreArgs> subTaskProgress,
            EventHandler<LegacyRestoreArgs> taskFailed,
            EventHandler<LegacyRestoreArgs> taskExecuting);

        IVirtualMachineConfig GetLegacyConfigFromConfigFile(LegacyFileDTO legacyFileDTO);

        LegacyFileDTO GetLegacyFileDTO(String infoFile,
                                                 String userName,
                                                 String passWord,
                                                 String domain);

        /// <summary>
        /// Takes the same info file and credential parameters as GetLegacyFileDTO but returns a
        /// SavePointDTO.
        /// </summary>
        SavePointDTO UpdateLegacySavePoint(String infoFile,
                                                String userName,
                                                String passWord,
                                                String domain);

    }

}
