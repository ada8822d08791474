/*
 * Carries one inventory node to event handlers. The node passed in as directory is returned by the
 * Inventory property and is never reassigned after construction.
 */
using System;

using Zalvitec.ixleVan.Facade.Interfaces.Inventory;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class InventoryNodeEventArgs : EventArgs
    {
        private readonly IInventoryNode _directory;

        public InventoryNodeEventArgs(IInventoryNode directory)
        {
            _directory = directory;
        }

        public IInventoryNode Inventory
        {
            get { return _directory; }
        }
    }

}
