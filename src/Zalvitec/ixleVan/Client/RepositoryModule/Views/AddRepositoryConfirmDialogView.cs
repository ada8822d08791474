// The confirmation AddRepositoryPresenter shows when the location already holds a repository (missing in the first
// commit): the prompt, the save points found there, and the choices the presenter allows (overwrite, import,
// import as read-only, update the path), read back through Action.
using System.ComponentModel;
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    internal class AddRepositoryConfirmDialogView : Form
    {
        public enum Actions { None, Overwrite, Import, ImportAsReadOnly }

        private readonly RadioButton _overwrite = new RadioButton { AutoSize = true, Text = ixleVanCommonStrings.AmpOverwrite };
        private readonly RadioButton _import = new RadioButton { AutoSize = true, Text = ixleVanCommonStrings.AmpImport };
        private readonly RadioButton _importAsReadOnly = new RadioButton { AutoSize = true, Text = ixleVanCommonStrings.ImportAsReadOnly };
        private readonly RadioButton _update = new RadioButton { AutoSize = true, Text = ixleVanCommonStrings.Update };

        public AddRepositoryConfirmDialogView(BindingList<AddRepositoryVMItem> savepoints, string prompt, bool allowOverwrite,
            bool allowImportAsReadOnly, bool allowUpdate, bool allowImport)
        {
            Text = ixleVanCommonStrings.ixleVanShortName;
            Width = 520;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;

            var list = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true };
            list.Columns.Add(string.Empty, 300);
            list.Columns.Add(string.Empty, 160);
            foreach (AddRepositoryVMItem item in savepoints)
            {
                list.Items.Add(new ListViewItem(new[] { item.Name, item.DateCreated.ToString() }));
            }

            var choices = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            _overwrite.Visible = allowOverwrite;
            _import.Visible = allowImport;
            _importAsReadOnly.Visible = allowImportAsReadOnly;
            _update.Visible = allowUpdate;
            // a control's Visible reads false while its form is not shown: the choices allowed are kept by their Tag
            _overwrite.Tag = allowOverwrite;
            _import.Tag = allowImport;
            _importAsReadOnly.Tag = allowImportAsReadOnly;
            _update.Tag = allowUpdate;
            foreach (RadioButton choice in new[] { _import, _importAsReadOnly, _update, _overwrite })
            {
                choices.Controls.Add(choice);
                if ((bool)choice.Tag && !_import.Checked && !_importAsReadOnly.Checked && !_update.Checked && !_overwrite.Checked)
                {
                    choice.Checked = true;
                }
            }

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var ok = new Button { Text = ixleVanCommonStrings.OK, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = ixleVanCommonStrings.Cancel, DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            Controls.Add(list);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = prompt, Height = 60 });
            Controls.Add(choices);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The choice the user made (Update is an overwrite of the stored repository's path).</summary>
        public Actions Action
        {
            get
            {
                if ((bool)_import.Tag && _import.Checked) return Actions.Import;
                if ((bool)_importAsReadOnly.Tag && _importAsReadOnly.Checked) return Actions.ImportAsReadOnly;
                if (((bool)_overwrite.Tag && _overwrite.Checked) || ((bool)_update.Tag && _update.Checked)) return Actions.Overwrite;
                return Actions.None;
            }
        }
    }
}
