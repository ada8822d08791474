/*
 * Handles the publication page. InitializeView asks the configuration options provider for the
 * email settings and records whether both a sender address and an SMTP server are present.
 * EmailPickerRequested opens the address-book view as a modal dialog, stored in the work item's
 * smart parts under VIEW_ID_ADDRESS_BOOK. It turns the chosen addresses into a comma-separated
 * string, and the results land in the public fields.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Views;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using System.Text;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.ReportWizardModule.Constants;
using System.Windows.Forms;
using Zalvitec.ixleVan.Localization.Properties;
namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters
{
    public class Publication_Presenter : wizardPagePresenter
    {
        [ServiceDependency]
        public IConfigurationOptionsProvider ConfigOptionsService
        {
            get;
            set;
        }

        public List<string> SelectedEmailList;
        public string CommaSeparatedEmailList;
        public bool EmailServerSetup;

        [InjectionConstructor]
        public Publication_Presenter([ServiceDependency] WorkItem workItem) : base(workItem)
        {
            _workItem.Items.Add(this);
        }

        #region public methods
        internal IPublication View
        {
            set
            {
                this._view = value;
            }
        }

        public void InitializeView()
        {
            ConfigOptionsEmailDTO emailDTO = ConfigOptionsService.GetConfigOptionsDTO(ConfigOptionsTypes.Email) as ConfigOptionsEmailDTO;
            // False when either FromEmail or SMTPServer is null or empty; for example, a sender
            // with no server gives false.
            EmailServerSetup = !(String.IsNullOrEmpty(emailDTO.FromEmail) || String.IsNullOrEmpty(emailDTO.SMTPServer));
        }

        internal void EmailPickerRequested(List<string> emailList)
        {
            EmailPicker emailPicker;
            try
            {
                // Reuses an address-book view already stored under the key, or else creates one;
                // the finally block removes that key from the smart parts on every path, so each
                // request starts without it.
                emailPicker = _workItem.SmartParts.Contains(SmartPartNames.VIEW_ID_ADDRESS_BOOK) ?
                              _workItem.SmartParts.Get<EmailPicker>(SmartPartNames.VIEW_ID_ADDRESS_BOOK) :
                              _workItem.SmartParts.AddNew<EmailPicker>(SmartPartNames.VIEW_ID_ADDRESS_BOOK);

                emailPicker.NotificationList = emailList;

                // On any result other than OK, the string is rebuilt from the list passed in, and
                // SelectedEmailList keeps its earlier value.
                if (emailPicker.ShowDialog() != DialogResult.OK)
                {
                    CommaSeparatedEmailList = MakeSelectedEmailList(emailList);
                    return;
                }

                SelectedEmailList = emailPicker.GetSelectedEmailsAsStringList();
                CommaSeparatedEmailList = MakeSelectedEmailList(SelectedEmailList);
            }
            catch (Exception x)
            {
                Logger.Get().WriteError("PP picker exception: {0}", x.Message); // it's UI code - we won't let us fall to parent 
                Logger.Get().WriteError(x);
                // The user sees the must-select-an-email message whatever the exception was, and
                // the call returns normally.
                MessageBox.Show(ixleVanCommonStrings.YouMustSelectAtLeastOneEmail);
            }
            finally
            {
                _workItem.SmartParts.Remove(SmartPartNames.VIEW_ID_ADDRESS_BOOK);
            }
        }
        /// <summary>
        /// Joins items with ", ": a, b, c gives "a, b, c", a single item comes back unchanged, and
        /// an empty list gives an empty string. A null list throws at the Count check.
        /// </summary>
        public string MakeSelectedEmailList(List<string> input)
        {
            if (input.Count == 0)
                return string.Empty;
            StringBuilder buf = new StringBuilder(input[0]);
            for (int i = 1; i < input.Count; ++i)
            {
                buf.Append(", " + input[i]);
            }
            return buf.ToString();
        }
        #endregion
    }
}
