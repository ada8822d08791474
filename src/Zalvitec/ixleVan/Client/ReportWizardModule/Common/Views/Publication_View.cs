/*
 * Serves as the wizard page where a report's email publication is set up: recipients, subject,
 * body and whether the attachment is PDF or Excel. Whenever the page is shown, whether by Next or
 * by Back, ShowView loads the first publisher of the work item's ReportDTO into the controls and
 * into the presenter's selected list. Leaving by Next runs CloseViewFromNext, which writes the
 * controls back, creating an EmailPublisher when the list is empty. Every text change re-runs
 * ValidateFields, which turns the wizard's Next button on or off, so the presenter and root work
 * item must both be injected before the page is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Logging;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters;
using Zalvitec.ixleVan.Client.ReportWizardModule.Constants;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Reports;
using Zalvitec.ixleVan.Reports.Implementations;
using Zalvitec.ixleVan.Reports.Publishers;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Views
{
    [SmartPart]
    public partial class Publication_View : WizardPage, IPublication, IWizardPageView
    {

        /// <summary>
        /// The setter also points the presenter's View back at this page, so the presenter holds a
        /// reference to it from the moment it is injected.
        /// </summary>
        [CreateNew]
        public Publication_Presenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            // Stored for WizardContainer, which uses it the first time it is read to find the main
            // shell workspace.
            set { rootWorkItem = value; }
        }

        public Publication_View()
        {
            InitializeComponent();
            
            this.Load += View_Load;
            ShowFromNext += ShowView;
            ShowFromBack += ShowView;
            CloseFromNext += CloseViewFromNext;

            // Localized text replaces the designer text at runtime; item 0 must stay PDF and item
            // 1 Excel, because the CheckedIndex checks below rely on that order.
            txtEmailAddresses.NullText = ixleVanCommonStrings.EnterAListOfEmails;
            optionSendReportAs.Items[0].DisplayText = ixleVanCommonStrings.PDF;
            optionSendReportAs.Items[1].DisplayText = ixleVanCommonStrings.Excel;
            optionSendReportAs.Text = ixleVanCommonStrings.PDF;
            label1.Text = ixleVanCommonStrings.SendAs;
            label8.Text = ixleVanCommonStrings.Body;
            txtBody.NullText = ixleVanCommonStrings.EnterBodyText;
            txtSubject.NullText = ixleVanCommonStrings.EnterTheSubjectText;
            label7.Text = ixleVanCommonStrings.Subject;
            OpenEmailDialogButton.Text = ixleVanCommonStrings.ThreeDots;
            label6.Text = string.Format("{0}:", ixleVanCommonStrings.To);
            lblEmailWarning.Text = ixleVanCommonStrings.EmailsWillNotBeSentUntilSMTPIsSetUp;
            AccessibleDescription = ixleVanCommonStrings.PublicationViewDescription;
            AccessibleName = ixleVanCommonStrings.ReportPublication;
        }


        /// <summary>
        /// Treats the first publisher in ReportDTO.Publishers as the page's EmailPublisher and
        /// overwrites its body, subject and recipients with what the controls hold.
        /// </summary>
        private void CloseViewFromNext(object sender, PageEventArgs e)
        {
            try
            {
                List<IPublisher> list = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.Publishers;

                if (list.Count == 0)
                {
                    // Without this, an empty list would have no index 0 for the cast below to
                    // read.
                    list.Add(new EmailPublisher());
                }

                EmailPublisher pub = (EmailPublisher)((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.Publishers[0];
                pub.Body = txtBody.Text;
                pub.Subject = txtSubject.Text;

                if (pub.NotificationList == null)
                {
                    pub.NotificationList = new EmailList();
                }

                // A new list is filled from the presenter's selection instead of keeping the
                // instance ShowView shared with the presenter, so the publisher ends up with its
                // own list.
                EmailList newList = new EmailList();

                foreach (string notification in _presenter.SelectedEmailList)
                {
                    newList.Add(notification);
                }

                pub.NotificationList = newList;

                ////save options
                if (optionSendReportAs.CheckedIndex == 0)
                {
                    ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.ExportType = ReportExportType.PDF;
                }

                // Any index other than 0 or 1, such as -1 when nothing is checked, leaves
                // ExportType unchanged.
                if (optionSendReportAs.CheckedIndex == 1)
                {
                    ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.ExportType = ReportExportType.Excel;
                }

            }

            catch (Exception ex)
            {
                // The error is logged and rethrown, so the caller still sees the failure.
                Logger.Get().WriteError("PV close from next exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        public void RefreshReport()
        {
        }

        private void ShowView(object sender, EventArgs e)
        {
            errorProvider.Clear();
            // The presenter is initialised before the DTO is read back into the controls; an
            // ExportType other than PDF or Excel keeps the current option selected.
            _presenter.InitializeView();

            ReportDTO dto = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO;

            if (dto.ExportType == ReportExportType.PDF)
            {
                optionSendReportAs.CheckedIndex = 0;
            }

            if (dto.ExportType == ReportExportType.Excel)
            {
                optionSendReportAs.CheckedIndex = 1;   
            }
            
            

            try
            {
                List<IPublisher> list =
                    ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.Publishers;

                // With no publisher yet, the text boxes keep whatever they already show.
                if (list.Count != 0)
                {
                    EmailPublisher pub = (EmailPublisher)((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.Publishers[0];
                    txtSubject.Text = pub.Subject;
                    txtBody.Text = pub.Body;
                    txtEmailAddresses.Text = _presenter.MakeSelectedEmailList(pub.NotificationList);
                    // The presenter now shares the publisher's list, so the picker opens with the
                    // saved recipients already selected.
                    _presenter.SelectedEmailList = pub.NotificationList;
                } 
            }

            catch (Exception ex)
            {
                Logger.Get().WriteError("PV show exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                throw;
            }

            // Runs once more after loading, so Next matches the loaded values even if no
            // TextChanged event fired.
            ValidateFields();
        }

        private static void View_Load(object sender, EventArgs e)
        {
        }

        #region IPublication Members

        public void InvalidSettings()
        {
            
        }

        public void ValidSettings()
        {
            
        }
        #endregion

        /// <summary>
        /// The recipients box is read-only, so this picker is the only way to change it; setting
        /// Text raises TextChanged and revalidates.
        /// </summary>
        private void EmailDialog_Click(object sender, EventArgs e)
        {
            _presenter.EmailPickerRequested(_presenter.SelectedEmailList);
            txtEmailAddresses.Text = _presenter.CommaSeparatedEmailList;
        }

        private void txtSubject_TextChanged(object sender, EventArgs e)
        {
            ValidateFields();
        }

        private void txtBody_TextChanged(object sender, EventArgs e)
        {
            ValidateFields();
        }

        private void txtEmailAddresses_TextChanged(object sender, EventArgs e)
        {
            ValidateFields();
        }

        /// <summary>
        /// Next is enabled first and each check can only turn it off, so all three checks run and
        /// every blank field is flagged at once. A subject of "  " trims to "" and counts as blank.
        /// The SMTP warning only shows or hides the label and never blocks Next.
        /// </summary>
        public void ValidateFields()
        {
            errorProvider.Clear();
            WizardContainer.NextEnabled = true;

            if (string.IsNullOrEmpty(txtEmailAddresses.Text.Trim()))
            {
                errorProvider.SetError(txtEmailAddresses, ixleVanCommonStrings.PleaseSelectEmailAddresses);
                WizardContainer.NextEnabled = false;
            }
            if (string.IsNullOrEmpty(txtSubject.Text.Trim()))
            {
                errorProvider.SetError(txtSubject, ixleVanCommonStrings.PleaseEnterTheSubject);
                WizardContainer.NextEnabled = false;
            }
            if (string.IsNullOrEmpty(txtBody.Text.Trim()))
            {
                errorProvider.SetError(txtBody, ixleVanCommonStrings.PleaseEnterTheBodyText);
                WizardContainer.NextEnabled = false;
            }
            if (_presenter.EmailServerSetup == false)
            {
                lblEmailWarning.Visible = true;
            }
            else
            {
                lblEmailWarning.Visible = false;
            }
        }
    }
}
