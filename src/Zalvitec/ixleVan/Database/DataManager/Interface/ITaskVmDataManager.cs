/*
 * Exposes a single call that returns every TaskVMDTO record, with no filter argument.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface ITaskVmDataManager
    {
        /// <summary>
        /// Gets the task VMs.
        /// </summary>
        List<TaskVMDTO> GetTaskVMs();
    }
}
