using System;
using Zalvitec.ixleVan.Facade.Enumerations;


namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class PhysicalRestoreJobTaskDTO : RestoreJobTaskBaseDTO
    {
        public PhysicalRestoreSavePointDTO TargetSavePoint { get; set; }

        /// <summary>
        /// Constructor that assigns the parent restore job, name, status and target save point of the task.
        /// </summary>
        /// <param name="restoreJobID">The ID of the parent restore job.</param>
        /// <param name="taskName">The name of the task.</param>
        /// <param name="status">The status of the task.</param>
        /// <param name="restoreSPDTO">The restore save point dto.</param>
        public PhysicalRestoreJobTaskDTO(Guid restoreJobID, string taskName, JobTaskStatusDTO status, PhysicalRestoreSavePointDTO restoreSPDTO)
            : base(restoreJobID, taskName, status)
        {
            // restoreSPDTO, its SavePoint and its Connection must be non-null. The connection ID
            // is rebuilt from its string form, so that string must parse as a Guid or
            // FormatException is thrown.
            SavePointId = restoreSPDTO.SavePoint.ID;
            InventorySourceConnectionId = new Guid(restoreSPDTO.Connection.ID.ToString());
            TargetSavePoint = restoreSPDTO;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">id parameter for the DTO base class. (interface)</param>
        public PhysicalRestoreJobTaskDTO(Guid id) : base(id)
        {
            
        }
    }
}
