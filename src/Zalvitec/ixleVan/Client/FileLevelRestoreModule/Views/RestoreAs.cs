using System;
using System.IO;
using System.Windows.Forms;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Views
{
    /// <summary>
    /// Restore As: restores the selected files under new names (one row per file: its path and the name to restore it as).
    /// </summary>
    public class RestoreAs : Form
    {
        private readonly DataGridView _grid = new DataGridView();
        private string[] _filePaths = new string[0];

        public RestoreAs()
        {
            Text = ixleVanCommonStrings.RestoreAs;
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(520, 320);

            _grid.Dock = DockStyle.Fill;
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _grid.Columns.Add("Source", ixleVanCommonStrings.RestoreAs);
            _grid.Columns.Add("NewName", ixleVanCommonStrings.NewName);
            _grid.Columns[0].ReadOnly = true;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button cancel = new Button { Text = ixleVanCommonStrings.Cancel, DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK" };
            ok.Click += OkClick;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.Add(_grid);
            Controls.Add(buttons);
        }

        /// <summary>
        /// Restores the files under the names given (called when OK is pressed).
        /// </summary>
        public AddItemDelegate AddItemCallback { get; set; }

        /// <summary>
        /// The files to restore (the source view's selection).
        /// </summary>
        public void SetParamValueCallbackFn(string[] value)
        {
            _filePaths = value ?? new string[0];
            _grid.Rows.Clear();
            foreach (string path in _filePaths)
            {
                _grid.Rows.Add(path, Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar)));
            }
        }

        private void OkClick(object sender, EventArgs e)
        {
            string[] newNames = new string[_filePaths.Length];
            for (int i = 0; i < _filePaths.Length; i++)
            {
                newNames[i] = Convert.ToString(_grid.Rows[i].Cells[1].Value).Trim();
                if (newNames[i].Length == 0 || newNames[i].IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    _grid.CurrentCell = _grid.Rows[i].Cells[1];
                    return;
                }
            }

            if (AddItemCallback != null && _filePaths.Length > 0)
                AddItemCallback(_filePaths, newNames);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
