// The refresh-repository confirmation (missing in the first commit): lists what RefreshRepositoryConfirmDialogViewPresenter
// finds (save points in the manifest to import, save points no longer there to remove) and, on OK, has it refresh them.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    public class RefreshRepositoryConfirmDialogView : Form, IRefreshRepositoryConfirmDialogView
    {
        private readonly RefreshRepositoryConfirmDialogViewPresenter _presenter;
        private readonly ListView _list = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, CheckBoxes = true, FullRowSelect = true };
        private readonly System.Windows.Forms.Label _message = new System.Windows.Forms.Label { Dock = DockStyle.Top, AutoSize = false, Height = 40 };
        private List<RefreshSavePointItem> _items = new List<RefreshSavePointItem>();

        public RefreshRepositoryConfirmDialogView(RefreshRepositoryConfirmDialogViewPresenter presenter)
        {
            _presenter = presenter;
            Text = ixleVanCommonStrings.Refresh;
            Width = 600;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            _list.Columns.Add(string.Empty, 300);
            _list.Columns.Add(string.Empty, 140);
            _list.Columns.Add(string.Empty, 140);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var ok = new System.Windows.Forms.Button { Text = ixleVanCommonStrings.OK, DialogResult = DialogResult.OK };
            var cancel = new System.Windows.Forms.Button { Text = ixleVanCommonStrings.Cancel, DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(_list);
            Controls.Add(_message);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            _list.ItemCheck += (s, e) => { if (!_items[e.Index].Enabled) e.NewValue = e.CurrentValue; };
        }

        public new void ShowView()
        {
            if (ShowDialog(Form.ActiveForm) != DialogResult.OK)
            {
                return;
            }
            for (int i = 0; i < _items.Count; i++)
            {
                _items[i].Check = _list.Items[i].Checked;
            }
            List<SavePointDTO> toImport = _items.Where(x => x.Enabled && x.Check).Select(x => x.DTO).ToList();
            List<SavePointDTO> toDelete = _items.Where(x => !x.Enabled).Select(x => x.DTO).ToList();
            _presenter.RefreshSavepoints(toImport, toDelete);
        }

        public void SetData(List<RefreshSavePointItem> list)
        {
            _items = list;
            _list.Items.Clear();
            foreach (RefreshSavePointItem item in list)
            {
                var row = new ListViewItem(new[] { item.Name, item.Created, item.Status }) { Checked = item.Check };
                _list.Items.Add(row);
            }
        }

        public void SetData(string message)
        {
            _message.Text = message;
        }
    }
}
