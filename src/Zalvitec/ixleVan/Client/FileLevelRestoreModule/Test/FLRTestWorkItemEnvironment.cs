/*
 * Holds the values the work item returns from its properties. All fields are public and start
 * null, so a caller fills them directly before reading them through the work item.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Collections;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Test
{
    public class FLRTestWorkItemEnvironment
    {
        public ArrayList RestoreBin;
        public RestoreTaskQueue RestoreTaskList;
        public FileLevelRestoreConfigDTO FLRInfo;
        public List<VmdkListItem> VMDKList;
        public ManagedObjectCollection<object> Items;
        public string RestorePath;
        public string VMName;
    }
}
