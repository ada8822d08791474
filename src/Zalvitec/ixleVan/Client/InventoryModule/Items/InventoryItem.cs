using Zalvitec.Common.DTO;


namespace Zalvitec.ixleVan.Client.InventoryModule.Items
{
    /// <summary>
    /// Class used to hold the data of a Host, Item, or Vms in a view.
    /// </summary>
    /// <typeparam name="TItemDTO">DTO that inherits from DTOBase</typeparam>
    public abstract class InventoryItem<TItemDTO> where TItemDTO : DTOBase
    {
        #region Fields
        /// <summary>
        /// Both start false. This class never changes them, and subclasses supply InventoryName.
        /// </summary>
        public bool IsModify = false;
        public bool IsError = false;
        #endregion

        #region Properties
        public abstract string InventoryName { get; }
        
        public TItemDTO NodeDTO { get; set; } 
        #endregion
    }
}
