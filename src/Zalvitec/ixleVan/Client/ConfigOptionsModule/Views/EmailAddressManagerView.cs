using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Items;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Views
{
    /// <summary>
    /// The address book option page: the e-mail addresses (name, address) the notifications go to; add, change,
    /// remove.
    /// </summary>
    [SmartPart]
    public class EmailAddressManagerView : BaseConfigView, IEmailAddressManagerView
    {
        private readonly ListView _list = new ListView { View = View.Details, FullRowSelect = true, CheckBoxes = true, Location = new Point(20, 80), Size = new Size(600, 280), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
        private readonly TextBox _name = new TextBox { Location = new Point(120, 10), Width = 200 };
        private readonly TextBox _email = new TextBox { Location = new Point(120, 40), Width = 200 };
        private EmailAddressManagerPresenter _presenter;

        public EmailAddressManagerView()
        {
            ViewHeader.Title = ixleVanCommonStrings.EmailAddressBook;
            ViewHeader.Description = ixleVanCommonStrings.EmailAddressManagerDescription;
            _list.Columns.Add(ixleVanCommonStrings.Name, 200);
            _list.Columns.Add(ixleVanCommonStrings.EmailAddress, 300);
            _list.SelectedIndexChanged += ListSelectedIndexChanged;
            Button add = new Button { Text = ixleVanCommonStrings.Add, Location = new Point(340, 9), AutoSize = true };
            Button update = new Button { Text = "Update", Location = new Point(340, 39), AutoSize = true };
            Button remove = new Button { Text = ixleVanCommonStrings.Remove, Location = new Point(430, 39), AutoSize = true };
            add.Click += delegate { if (IsInputValid()) _presenter.AddEmailAddress(_name.Text.Trim(), _email.Text.Trim()); };
            update.Click += UpdateClick;
            remove.Click += RemoveClick;
            // on the page's panel (the header above it is hidden where the e-mail configuration page holds this one)
            basePanel.Controls.AddRange(new Control[]
            {
                new Label { Text = ixleVanCommonStrings.Name, AutoSize = true, Location = new Point(20, 13) }, _name,
                new Label { Text = ixleVanCommonStrings.EmailAddress, AutoSize = true, Location = new Point(20, 43) }, _email,
                add, update, remove, _list
            });
        }

        [CreateNew]
        public EmailAddressManagerPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public void UpdateData(BindingList<EmailAddressItem> data)
        {
            _list.Items.Clear();
            foreach (EmailAddressItem item in data)
            {
                ListViewItem row = new ListViewItem(new[] { item.Name, item.Email }) { Tag = item.ID };
                _list.Items.Add(row);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.InitializeView();
        }

        private void ListSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_list.SelectedItems.Count == 0)
                return;
            _name.Text = _list.SelectedItems[0].SubItems[0].Text;
            _email.Text = _list.SelectedItems[0].SubItems[1].Text;
        }

        private void UpdateClick(object sender, EventArgs e)
        {
            if (_list.SelectedItems.Count > 0 && IsInputValid())
                _presenter.UpdateEmailAddress((Guid)_list.SelectedItems[0].Tag, _name.Text.Trim(), _email.Text.Trim());
        }

        // the presenter's format rules (name, address); their messages are shown
        private bool IsInputValid()
        {
            ValidationResults results = _presenter.ValidateInputData(new ConfigOptionsAddressBookDTO(_name.Text.Trim(), _email.Text.Trim()));
            if (results.IsValid)
                return true;
            List<string> messages = new List<string>();
            foreach (ValidationResult result in results)
                messages.Add(result.Message);
            MessageBox.Show(this, string.Join(Environment.NewLine, messages.ToArray()), ixleVanCommonStrings.EmailAddressBook, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        private void RemoveClick(object sender, EventArgs e)
        {
            List<Guid> ids = new List<Guid>();
            foreach (ListViewItem row in _list.CheckedItems)
                ids.Add((Guid)row.Tag);
            if (ids.Count == 0)
                foreach (ListViewItem row in _list.SelectedItems)
                    ids.Add((Guid)row.Tag);
            _presenter.RemoveEmailAddress(ids);
        }
    }
}
