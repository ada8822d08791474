/*
 * A restore job task tied to one restore save point, holding the inventory source and node details
 * for the restore. The full constructor takes the save point ID and the source connection ID from
 * the given RestoreSavePointDTO. The ID constructor leaves those values and TargetVMSavePoint
 * unset.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class RestoreJobTaskDTO : RestoreJobTaskBaseDTO
    {
        /// <summary>
        /// restoreSPDTO, its SavePoint and its Connection must all be non-null. The connection ID
        /// is turned into a Guid by parsing its string form, so a string that is not in a Guid
        /// format throws FormatException.
        /// </summary>
        public RestoreJobTaskDTO(Guid restoreJobID, string taskName, JobTaskStatusDTO status, RestoreSavePointDTO restoreSPDTO)
            : base(restoreJobID, taskName, status)
        {
            _targetVMSavePoint = restoreSPDTO;
            SavePointId = restoreSPDTO.SavePoint.ID;
            InventorySourceConnectionId = new Guid(restoreSPDTO.Connection.ID.ToString());
        }
        public RestoreJobTaskDTO(Guid id) : base(id) { }

        #region Properties

        string _inventorySourceName = String.Empty;
        public string InventorySourceName
        {
            get
            {
                return _inventorySourceName;
            }
            set
            {
                if (_inventorySourceName != value)
                {
                    _inventorySourceName = value;
                }
            }
        }

        /// <summary>
        /// Backing field for InventoryNodeMoRef further down, not for the property that follows it.
        /// </summary>
        string _inventoryNodeMoRef;
        public string InventoryNodeName
        {
            get
            {
                return _inventoryNodeName;
            }
            set
            {
                if (_inventoryNodeName != value)
                {
                    _inventoryNodeName = value;
                }
            }
        }

        public string InventoryNodeMoRef
        {
            get
            {
                return _inventoryNodeMoRef;
            }
            set
            {
                if (_inventoryNodeMoRef != value)
                {
                    _inventoryNodeMoRef = value;
                }
            }
        }

        /// <summary>
        /// Backing field for InventoryNodeName above; it starts null, unlike InventorySourceName,
        /// which starts as an empty string.
        /// </summary>
        string _inventoryNodeName;
        RestoreSavePointDTO _targetVMSavePoint;
        public RestoreSavePointDTO TargetVMSavePoint
        {
            get
            {
                return _targetVMSavePoint;
            }
            set
            {
                _targetVMSavePoint = value;
            }
        }

        #endregion
    }
}
