namespace Zalvitec.ixleVan.Client.InventoryModule.Constants
{
    public class CommandNames
    {
        #region Constants

        /// <summary>
        /// Handlers and invokers match on this exact text, so changing it breaks them.
        /// </summary>
        public const string VIEW_INVENTORY_DIRECTORY = "local://ViewInventoryDirectory";

        #endregion
    }
}
