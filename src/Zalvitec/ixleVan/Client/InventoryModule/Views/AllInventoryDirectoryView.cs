// The inventory group's view (missing in the first commit): the virtual inventory (InventoryDirectoryView) and the
// physical inventory (PhysicalInventoryDirectoryView), each with its backup groups, on two tabs. ModuleController
// shows it in the "Inventory" outlook bar group and finds the virtual tree in it by the name "treeInventory".
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    [SmartPart]
    public class AllInventoryDirectoryView : Zalvitec.Windows.Forms.UserControl
    {
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly TabPage _virtualPage = new TabPage();
        private readonly TabPage _physicalPage = new TabPage();

        public AllInventoryDirectoryView()
        {
            _virtualPage.Text = ixleVanCommonStrings.Inventory;
            _physicalPage.Text = ixleVanCommonStrings.PhysicalMachines;
            _tabs.TabPages.Add(_virtualPage);
            _tabs.TabPages.Add(_physicalPage);
            Controls.Add(_tabs);
        }

        [CreateNew]
        public InventoryDirectoryView InventoryDirectoryView
        {
            set
            {
                value.Dock = DockStyle.Fill;
                _virtualPage.Controls.Add(value);
            }
        }

        [CreateNew]
        public PhysicalInventoryDirectoryView PhysicalInventoryDirectoryView
        {
            set
            {
                value.Dock = DockStyle.Fill;
                _physicalPage.Controls.Add(value);
            }
        }
    }
}
