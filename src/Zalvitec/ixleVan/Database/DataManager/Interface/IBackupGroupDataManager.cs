/*
 * Saves BackupGroupDTO records and loads them back, either one by Guid key or all groups as a
 * list.
 */
using System;
using System.Collections.Generic;

using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface IBackupGroupDataManager
    {
        void Save(BackupGroupDTO bizDto);

        BackupGroupDTO GetGroup(Guid key);

        List<BackupGroupDTO> GetAllGroups();
    }
}
