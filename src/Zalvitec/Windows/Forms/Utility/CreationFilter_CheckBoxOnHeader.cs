using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Zalvitec.Windows.Forms.Utility
{
    /// <summary>
    /// Puts a check box on the header of the grid's check box (bool) columns: clicking the header checks or clears the
    /// column in every row and raises <see cref="Clicked"/>. With <see cref="ResetValue"/> the header goes back to
    /// unchecked whenever the grid is bound again.
    /// </summary>
    public class CreationFilter_CheckBoxOnHeader : IUIElementCreationFilter
    {
        public class HeaderCheckBoxEventArgs : EventArgs
        {
            public HeaderCheckBoxEventArgs(UltraGridColumn column, CheckState currentCheckState, RowsCollection rows)
            {
                Column = column;
                CurrentCheckState = currentCheckState;
                Rows = rows;
            }

            public UltraGridColumn Column { get; private set; }

            public CheckState CurrentCheckState { get; private set; }

            public RowsCollection Rows { get; private set; }
        }

        public delegate void HeaderCheckBoxClickedHandler(object sender, HeaderCheckBoxEventArgs e);

        public event HeaderCheckBoxClickedHandler Clicked;

        private readonly Dictionary<string, CheckState> _states = new Dictionary<string, CheckState>();
        private readonly List<UltraGridBase> _grids = new List<UltraGridBase>();

        public CreationFilter_CheckBoxOnHeader()
        {
        }

        public CreationFilter_CheckBoxOnHeader(bool resetValue)
        {
            ResetValue = resetValue;
        }

        /// <summary>Clears the header check boxes when the grid is bound again.</summary>
        public bool ResetValue { get; set; }

        public bool BeforeCreateChildElements(UIElement parent)
        {
            return false;
        }

        public void AfterCreateChildElements(UIElement parent)
        {
            var header = parent as HeaderUIElement;
            var grid = parent == null ? null : parent.Control as UltraGridBase;
            if (header == null || grid == null || !IsCheckBoxColumn(header.Column))
                return;
            AddCheckBox(header);
            if (_grids.Contains(grid))
                return;

            _grids.Add(grid);
            grid.ColumnHeaderMouseClick += (s, e) => OnHeaderClick(grid, e.ColumnIndex);
            grid.DataBindingComplete += (s, e) =>
            {
                if (ResetValue)
                    _states.Clear();
            };
        }

        private void OnHeaderClick(UltraGridBase grid, int columnIndex)
        {
            if (columnIndex < 0 || columnIndex >= grid.Columns.Count)
                return;
            string key = grid.Columns[columnIndex].DataPropertyName;
            if (string.IsNullOrEmpty(key))
                key = grid.Columns[columnIndex].Name;
            UltraGridBand band = grid.DisplayLayout.Bands[0];
            if (!band.Columns.Exists(key) || !IsCheckBoxColumn(band.Columns[key]))
                return;

            CheckState state;
            _states.TryGetValue(key, out state);
            state = state == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
            _states[key] = state;
            grid.DisplayLayout.UIElement.DirtyChildElements();

            foreach (UltraGridRow row in grid.Rows)
            {
                UltraGridCell cell = row.Cells[key];
                if (cell.Activation == Activation.AllowEdit)
                    cell.Value = state == CheckState.Checked;
            }

            if (Clicked != null)
                Clicked(this, new HeaderCheckBoxEventArgs(band.Columns[key], state, grid.Rows));
        }

        private void AddCheckBox(HeaderUIElement header)
        {
            CheckState state;
            _states.TryGetValue(header.Column.Key, out state);
            var checkBox = new CheckBoxUIElement(header);
            checkBox.CheckState = state;
            checkBox.Rect = new Rectangle(header.Rect.X, header.Rect.Y, header.Rect.Height, header.Rect.Height);
            header.ChildElements.Add(checkBox);
        }

        private static bool IsCheckBoxColumn(UltraGridColumn column)
        {
            return column != null && (column.DataType == typeof(bool) || column.Style == Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox);
        }
    }
}
