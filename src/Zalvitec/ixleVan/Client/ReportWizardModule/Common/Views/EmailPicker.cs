using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Views
{
    /// <summary>
    /// The publication page's address book: the report's mail recipients, checked, the address book's other entries, and a box to add more.
    /// </summary>
    [SmartPart]
    public class EmailPicker : Form, IEmailPicker
    {
        private EmailPicker_Presenter _presenter;
        private readonly CheckedListBox _emails;
        private readonly TextBox _newEmail;

        public EmailPicker()
        {
            Text = "Address Book";
            ClientSize = new System.Drawing.Size(360, 320);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            _emails = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            _newEmail = new TextBox { Dock = DockStyle.Fill };
            Button add = new Button { Text = "Add", Dock = DockStyle.Right, Width = 70 };
            add.Click += delegate
            {
                string email = _newEmail.Text.Trim();
                if (email.Length > 0 && !_emails.Items.Contains(email))
                {
                    _emails.Items.Add(email, true);
                }
                _newEmail.Clear();
            };
            Panel addPanel = new Panel { Dock = DockStyle.Top, Height = 24 };
            addPanel.Controls.Add(_newEmail);
            addPanel.Controls.Add(add);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 80 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 80 };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(_emails);
            Controls.Add(addPanel);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            Load += delegate
            {
                _presenter.InitializeView();
                // the address book's entries, to pick from
                foreach (ConfigOptionsAddressBookDTO entry in ConfigOptionsService.GetAddressBook())
                {
                    if (!_emails.Items.Contains(entry.Email))
                    {
                        _emails.Items.Add(entry.Email, false);
                    }
                }
            };
        }

        [ServiceDependency]
        public IConfigurationOptionsProvider ConfigOptionsService { get; set; }

        [CreateNew]
        public EmailPicker_Presenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>The addresses the report is mailed to so far: shown checked.</summary>
        public List<string> NotificationList
        {
            set
            {
                _emails.Items.Clear();
                if (value != null)
                {
                    foreach (string email in value)
                    {
                        _emails.Items.Add(email, true);
                    }
                }
            }
        }

        public List<string> GetSelectedEmailsAsStringList()
        {
            List<string> selected = new List<string>();
            foreach (object email in _emails.CheckedItems)
            {
                selected.Add((string)email);
            }
            return selected;
        }
    }
}
