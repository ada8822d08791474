/*
 * Serializable event data carrying an inventory view mode. The parameterless constructor picks the
 * virtual machines and templates mode, and the property can still be set afterwards.
 */
using System;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.Common.EventArguments
{
    [Serializable]
    public class InventoryViewModeEventArgs : EventArgs
    {
        public InventoryViewModeType DisplayMode { get; set; }

        public InventoryViewModeEventArgs()
        {
            DisplayMode = InventoryViewModeType.VirtualMachinesAndTemplates;
        }

        public InventoryViewModeEventArgs(InventoryViewModeType displayMode)
        {
            this.DisplayMode = displayMode;
        }
    }
}
