using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters;
using Zalvitec.ixleVan.Client.InventoryModule.Views;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Views
{
    /// <summary>
    /// The job wizard's inventory selection page: the inventory tree, whose selection reaches the presenter through
    /// the InventorySelectedChanged event.
    /// </summary>
    [SmartPart]
    public class InventoryNodeSelView : WizardPage, IInventoryNodeSelView
    {
        private InventoryNodeSelView_Presenter _presenter;
        private Zalvitec.Windows.Forms.Wizard.Wizard _wizardContainer;
        private WorkItem _workItem;
        private InventoryTreeView _inventoryTree;

        public InventoryNodeSelView()
        {
            Name = "InventoryNodeSelView";
            AccessibleName = ixleVanCommonStrings.InventoryNodeSelectViewName;
            AccessibleDescription = ixleVanCommonStrings.InventoryNodeSelectViewDescription;
        }

        [ServiceDependency]
        public WorkItem WorkItem
        {
            set { _workItem = value; }
        }

        [CreateNew]
        public InventoryNodeSelView_Presenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected internal override void OnShowFromNext(Zalvitec.Windows.Forms.Wizard.Wizard wizard)
        {
            _wizardContainer = wizard;
            base.OnShowFromNext(wizard);
            _presenter.InitializeView();
            if (_inventoryTree == null)
            {
                _inventoryTree = _workItem.SmartParts.AddNew<InventoryTreeView>();
                _inventoryTree.Dock = DockStyle.Fill;
                Controls.Add(_inventoryTree);
            }
        }

        protected internal override void OnShowFromBack(Zalvitec.Windows.Forms.Wizard.Wizard wizard)
        {
            _wizardContainer = wizard;
            base.OnShowFromBack(wizard);
        }

        protected internal override void OnCloseFromNext(Zalvitec.Windows.Forms.Wizard.Wizard wizard, PageEventArgs e)
        {
            _presenter.validateSelection();
            base.OnCloseFromNext(wizard, e);
        }

        public void InvalidSettings()
        {
            if (_wizardContainer != null)
                _wizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            if (_wizardContainer != null)
                _wizardContainer.NextEnabled = true;
        }
    }
}
