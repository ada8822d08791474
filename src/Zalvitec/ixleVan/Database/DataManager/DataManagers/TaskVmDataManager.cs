/*
 * Reads task/VM rows from a custom query and turns each one into the business TaskVMDTO returned
 * to callers.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Database.DataManager.Interface;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    internal class TaskVmDataManager : DataManager, ITaskVmDataManager
    {
        #region Constructors

        public TaskVmDataManager(Zalvitec.DataAccess.SqlDatabase ixleVanMainDatabase) : base(ixleVanMainDatabase)
        {
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// A null result from the query becomes an empty list, so callers never get null, and the
        /// rows keep their order.
        /// </summary>
        public List<TaskVMDTO> GetTaskVMs()
        {
            using (var dao = new Zalvitec.ixleVan.Database.DataAccess.Custom.TaskVmSqlDAO())
            {
                // The database row type is always written with its full DataFacade.Custom
                // namespace, which keeps it apart from the unqualified TaskVMDTO returned to
                // callers.
                List<Zalvitec.ixleVan.Database.DataFacade.Custom.TaskVMDTO> tasksVMS = dao.TaskVMSelect();

                List<TaskVMDTO> results = new List<TaskVMDTO>();

                if (tasksVMS == null)
                    return results;

                foreach (Zalvitec.ixleVan.Database.DataFacade.Custom.TaskVMDTO taskVMDto in tasksVMS)
                {
                    TaskVMDTO bizTaskVM = new TaskVMDTO();
                    TranslateFromDbToBiz(taskVMDto, bizTaskVM);
                    results.Add(bizTaskVM);
                }

                return results;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Copies six fields one to one, so a new field on either type must be added here by hand.
        /// The database side spells the id VmUuid where the business side uses VMUuid.
        /// </summary>
        private static void TranslateFromDbToBiz(Zalvitec.ixleVan.Database.DataFacade.Custom.TaskVMDTO fromDbTaskVMDTO, TaskVMDTO toBizTaskVMDTO)
        {
            //copy everything over
            toBizTaskVMDTO.VMUuid = fromDbTaskVMDTO.VmUuid;
            toBizTaskVMDTO.VMName = fromDbTaskVMDTO.VmName;
            toBizTaskVMDTO.SourceAddress = fromDbTaskVMDTO.SourceAddress;
            toBizTaskVMDTO.TargetAddress = fromDbTaskVMDTO.TargetAddress;
            toBizTaskVMDTO.Total = fromDbTaskVMDTO.Total;
            toBizTaskVMDTO.InvType = fromDbTaskVMDTO.InvType;
        }
        #endregion
    }
}
