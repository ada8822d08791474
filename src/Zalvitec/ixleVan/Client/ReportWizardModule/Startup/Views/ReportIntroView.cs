/*
 * First report wizard page, where the user enters a report name and description. The injected
 * presenter drives it: showing the page or editing the name runs validation, which reaches the
 * wizard's Next button through WizardContainer. Pressing Next writes the entries to the model and
 * then rebuilds the following wizard pages; Cancel disposes the work items. On load the page finds
 * its wizard through the parent shell form and blanks the name unless it matches an existing
 * report.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Zalvitec.ixleVan.Client.ReportWizardModule.Startup.Interfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Startup.Presenters;
using Zalvitec.Windows.Forms.Wizard;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Startup.Views
{
    [SmartPart]
    public partial class ReportIntroView : WizardPage, IReportIntroView
    {
        ReportIntroView_Presenter _presenter;
        /// <summary>
        /// Wizard whose Next button this page toggles; it is set on Load from the shell form or on
        /// each show from the event sender, and stays null until one of these runs.
        /// </summary>
        private Zalvitec.Windows.Forms.Wizard.Wizard WizardContainer;

        /// <summary>
        /// CompositeUI builds a new presenter and passes it in here; the setter links the presenter
        /// back to this view so its calls reach the view.
        /// </summary>
        [CreateNew]
        public ReportIntroView_Presenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
        }

        public ReportIntroView()
        {
            InitializeComponent();

            // Shown by Next or by Back, the page gets the same refresh and revalidation; only Next
            // and Cancel have close handlers.
            ShowFromNext += new EventHandler(ShowView);
            ShowFromBack += new EventHandler(ShowView);
            CloseFromNext += new PageEventHandler(CloseViewFromNext);
            CloseFromCancel += new PageEventHandler(CloseView);
            Load += new EventHandler(ReportIntroView_Load);

            // Designer text is replaced with localized strings after InitializeComponent has
            // created the controls.
            textBoxReportTemplateDescription.NullText = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.EnterReportDescription;
            labelReportTemplateDescription.Text = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ReportDescription;
            textBoxReportTemplateName.NullText = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.EnterReportName;
            labelReportTemplateName.Text = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ReportName;
            

            AccessibleDescription = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ReportIntroDescription;
            AccessibleName = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ReportIntroName;
        }

        #region IReportIntroView Members

        private void ReportIntroView_Load(object sender, EventArgs e)
        {
            if (WizardContainer == null)
            {
                // The explicit cast throws if the parent form is of another type; a null parent
                // passes through and leaves WizardContainer unset.
                ReportWizardModuleShellView form = (ReportWizardModuleShellView)ParentForm;
                if (form != null)
                {
                    WizardContainer = form.mainWorkspace;
                }
            }
            _presenter.InitializeView();

            // clear the report name if the report doesn't exist yet
            string reportName = ((ReportWizardModuleWorkItem)_presenter._workItem).ReportDTO.Name;
            // A name not in the presenter's list of existing reports is cleared, so a new report
            // starts with an empty name box.
            if (!_presenter.ListOfExistingReports.Contains(reportName))
                this.textBoxReportTemplateName.Text = "";
        }


        /// <summary>
        /// Disable Wizard's next button
        /// </summary>
        public void InvalidSettings()
        {
            // Throws if called before Load or ShowView has set WizardContainer.
            WizardContainer.NextEnabled = false;
        }
        /// <summary>
        /// Enable Wizard's next button
        /// </summary>
        public void ValidSettings()
        {
            WizardContainer.NextEnabled = true;
        }

        public void SetTemplateNameError(string errMessage)
        {
            // Places the error icon beside the name box; ClearErrors removes it again.
            errorProvider.SetError(textBoxReportTemplateName, errMessage);
        }

        public void ClearErrors()
        {
            errorProvider.Clear();
        }

        public void SetData(ReportDTO report)
        {
            textBoxReportTemplateName.Text = report.Name;
            textBoxReportTemplateDescription.Text = report.Description;
        }

        public string GetReportName()
        {
            // Surrounding spaces are dropped, so "  Weekly " is returned as "Weekly".
            return textBoxReportTemplateName.Text.Trim();
        }

        public string GetReportDescription()
        {
            return textBoxReportTemplateDescription.Text.Trim();
        }

        #endregion

        #region View Events

        private void CloseView(object sender, PageEventArgs e)
        {
            _presenter.DisposeWorkItems();
        }

        private void CloseViewFromNext(object sender, PageEventArgs e)
        {
            // The model is updated from this page before the later pages are removed and added
            // again.
            _presenter.UpdateModel();
            _presenter.RemovePreviousWizardPages();
            _presenter.AddNextWizardPages();
        }

        private void ShowView(object sender, EventArgs e)
        {
            // The container comes from the event sender; if the sender is not a Wizard, `as`
            // leaves it null.
            WizardContainer = sender as Zalvitec.Windows.Forms.Wizard.Wizard;
            _presenter.InitializeView();
            _presenter.ValidateData();
        }

        private void textBoxReportTemplateName_ValueChanged(object sender, EventArgs e)
        {
            // Each edit to the name revalidates, so Next follows the current text.
            _presenter.ValidateData();
        }

        #endregion
    }
}
