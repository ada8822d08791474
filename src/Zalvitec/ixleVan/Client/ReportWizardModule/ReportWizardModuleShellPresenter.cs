/*
 * Drives the report wizard's shell dialog from its work item. Construction registers the presenter
 * in the work item's items, and the shell view then links itself in through View. When the form
 * loads, InitializeView sets the title and rebuilds the wizard pages. OpenReportWizard, reached
 * through a local command, shows the registered shell form modally.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using System;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.ReportWizardModule.Constants;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Client.ReportWizardModule
{
    public class ReportWizardModuleShellPresenter : PresenterBase
    {
        private readonly ReportWizardModuleWorkItem _ParentWorkItem;
        private IReportWizardModuleShellView _view;

        [InjectionConstructor]
        public ReportWizardModuleShellPresenter(
            [ServiceDependency]WorkItem workItem)
        {
            // The cast throws InvalidCastException unless the injected work item is a
            // ReportWizardModuleWorkItem, so this presenter works only inside that work item.
            _ParentWorkItem = (ReportWizardModuleWorkItem)workItem;
            _ParentWorkItem.Items.Add(this);
        }

        internal IReportWizardModuleShellView View
        {
            set { _view = value; }
        }

        public void InitializeView()
        {
            if (_ParentWorkItem == null)
            {
                throw new InvalidOperationException(ixleVanCommonStrings.ReportWizardShellException);
            }

            // The title is the localized wizard name and the readable description of the report
            // type, joined by " - "; ReportDTO must already be set on the work item or this line
            // fails.
            _view.WizardTitle = String.Format("{0} - {1}", ixleVanCommonStrings.ReportWizard, ReadableDescriptionAttribute.GetDescription(_ParentWorkItem.ReportDTO.Type));

            // Pages are closed before being added again, so each load shows only the intro page
            // that AddSmartParts adds.
            _ParentWorkItem.RemoveSmartParts();
            _ParentWorkItem.AddSmartParts();
        }

        [CommandHandler("local://OpenReportWizard")]
        public void OpenReportWizardButton_ToolClick(object sender, EventArgs e)
        {
            OpenReportWizard();
        }

        internal void OpenReportWizard()
        {
            ReportWizardModuleWorkItem work_ParentItem = _ParentWorkItem;
            if (work_ParentItem != null)
            {
                // The work item's OnRunStarted stores the shell form under this name; if it is
                // absent or is not a Form, nothing is shown.
                var main_form = work_ParentItem.Items[WorkspaceNames.ReportWizardModuleWorkSpace] as Form;
                if (main_form != null)
                {
                    main_form.ShowDialog();
                }
            }
        }
    }
}
