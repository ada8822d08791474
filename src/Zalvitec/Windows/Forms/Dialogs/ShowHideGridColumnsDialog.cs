using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace Zalvitec.Windows.Forms.Dialogs
{
    /// <summary>
    /// Lets the user pick the columns a grid shows: one check box per column of the first band (its caption), checked
    /// when the column is shown. <see cref="ColumnOptions"/> maps each column key to whether it is to be shown.
    /// </summary>
    public class ShowHideGridColumnsDialog : Form
    {
        private readonly CheckedListBox _columns = new CheckedListBox();
        private readonly List<string> _keys = new List<string>();

        /// <param name="grid">The grid whose columns are listed.</param>
        /// <param name="excludedColumns">Keys of columns not to offer (null: offer all).</param>
        public ShowHideGridColumnsDialog(UltraGridBase grid, ICollection<string> excludedColumns)
        {
            Text = "Show / Hide Columns";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 300);

            _columns.CheckOnClick = true;
            _columns.Location = new Point(12, 12);
            _columns.Size = new Size(236, 240);
            foreach (UltraGridColumn column in grid.DisplayLayout.Bands[0].Columns)
            {
                if (excludedColumns != null && excludedColumns.Contains(column.Key))
                    continue;
                if (column.Hidden && string.IsNullOrEmpty(column.Header.Caption))
                    continue;
                _keys.Add(column.Key);
                _columns.Items.Add(string.IsNullOrEmpty(column.Header.Caption) ? column.Key : column.Header.Caption, !column.Hidden);
            }

            var ok = new System.Windows.Forms.Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(92, 264), Size = new Size(75, 23) };
            var cancel = new System.Windows.Forms.Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(173, 264), Size = new Size(75, 23) };
            Controls.AddRange(new Control[] { _columns, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Column key -> true when the column is to be shown.</summary>
        public IDictionary ColumnOptions
        {
            get
            {
                var options = new Hashtable();
                for (int i = 0; i < _keys.Count; i++)
                    options[_keys[i]] = _columns.GetItemChecked(i);
                return options;
            }
        }
    }
}
