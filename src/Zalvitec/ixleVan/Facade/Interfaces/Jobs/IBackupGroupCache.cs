/*
 * Declares a cache of backup groups keyed by Guid. Callers refresh or clear it, save or remove
 * group DTOs, and add members to a group by its key. They read groups back as DTOs, as business
 * entities or as bare keys, and the flag on GetAllBackupGroups can limit the listing to
 * client-visible groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    public interface IBackupGroupCache
    {
        void RefreshBackupGroups();

        int LoadedBackupGroupCount { get; }

        void SaveBackupGroup(BackupGroupDTO dto);
        void AddBackupGroupMember(Guid key, BackupGroupMemberDTO dto);

        void RemoveBackupGroup(BackupGroupDTO dto);

        BackupGroupDTO GetBackupGroupById(Guid bgID);

        IList<IBackupGroupBE> GetBackupGroupAsEntity();

        IList<Guid> GetBackupGroupKeys();

        List<BackupGroupDTO> GetAllBackupGroups(bool getOnlyClientVisible);

        void ClearAll();
    }
}
