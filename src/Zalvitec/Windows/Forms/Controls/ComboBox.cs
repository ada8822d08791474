using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>
    /// The product's multi-column drop-down: an UltraCombo that lays its columns out from the
    /// <see cref="ColumnHeaderAttribute"/>s of the bound items (<see cref="ApplyColumnHeaders(Type)"/>) and can be
    /// filled from a list or a dictionary (<see cref="PopulateControl"/>).
    /// </summary>
    public class ComboBox : UltraCombo
    {
        public ComboBox()
        {
            ShowColumnHeaders = true;
        }

        public ComboBox(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>Shows the column headers in the drop-down.</summary>
        [DefaultValue(true)]
        public bool ShowColumnHeaders { get; set; }

        /// <summary>Selects the first row after the data are bound.</summary>
        [DefaultValue(false)]
        public bool SelectFirstRowByDefault { get; set; }

        /// <summary>Hides the value (key) column.</summary>
        [DefaultValue(false)]
        public bool HideKeyColumn { get; set; }

        public Size PreferredDropDownSize { get; set; }

        /// <summary>Whether no selection is allowed.</summary>
        public Infragistics.Win.DefaultableBoolean AllowNull { get; set; }

        /// <summary>The check box column settings of the drop-down.</summary>
        public CheckedListSettingsInfo CheckedListSettings { get; } = new CheckedListSettingsInfo();

        public class CheckedListSettingsInfo
        {
            public string CheckStateMember { get; set; }
        }

        /// <summary>Raised before the list drops down; cancelling keeps it closed.</summary>
        public event CancelEventHandler BeforeDropDown;

        protected override void OnDropDown(EventArgs e)
        {
            var args = new CancelEventArgs();
            if (BeforeDropDown != null)
                BeforeDropDown(this, args);
            if (args.Cancel)
                DroppedDown = false;
            else
                base.OnDropDown(e);
        }

        /// <summary>Clears the selection.</summary>
        public void Reset()
        {
            Value = null;
        }

        /// <summary>Binds the data source again (and selects the first row if so asked).</summary>
        public void DataBind()
        {
            SetDataBinding(DataSource, DataMember);
            if (HideKeyColumn && !string.IsNullOrEmpty(ValueMember) && ValueMember != DisplayMember
                && DisplayLayout.Bands[0].Columns.Exists(ValueMember))
                DisplayLayout.Bands[0].Columns[ValueMember].Hidden = true;
            if (SelectFirstRowByDefault && Rows.Count > 0)
                SelectedRow = Rows[0];
        }

        /// <summary>
        /// Fills the drop-down: a dictionary gives the values (keys) and the texts shown (values); any other list gives
        /// the items themselves.
        /// </summary>
        public void PopulateControl(object source)
        {
            var dictionary = source as IDictionary;
            if (dictionary != null)
            {
                var items = new List<KeyValuePair<object, object>>();
                foreach (DictionaryEntry entry in dictionary)
                    items.Add(new KeyValuePair<object, object>(entry.Key, entry.Value));
                ValueMember = "Key";
                DisplayMember = "Value";
                HideKeyColumn = true;
                DataSource = items;
            }
            else
            {
                var items = new List<object>();
                foreach (object item in (IEnumerable)source)
                    items.Add(item);
                DataSource = items;
            }
            DataBind();
        }

        public void ApplyColumnHeaders(Type type)
        {
            ApplyColumnHeaders(type, 0);
        }

        /// <summary>
        /// Shows the columns of the properties of <paramref name="type"/> that carry a
        /// <see cref="ColumnHeaderAttribute"/> (caption, position, width), and hides the others.
        /// </summary>
        public void ApplyColumnHeaders(Type type, int bandIndex)
        {
            UltraGridBand band = DisplayLayout.Bands[bandIndex];
            foreach (UltraGridColumn column in band.Columns)
                column.Hidden = true;

            foreach (PropertyInfo info in type.GetProperties())
            {
                foreach (ColumnHeaderAttribute header in info.GetCustomAttributes(typeof(ColumnHeaderAttribute), false))
                {
                    if (!band.Columns.Exists(info.Name))
                        continue;
                    UltraGridColumn column = band.Columns[info.Name];
                    column.Hidden = false;
                    column.Header.Caption = ixleVanCommonStrings.ResourceManager.GetString(header.Caption) ?? header.Caption;
                    column.Header.VisiblePosition = header.VisiblePosition;
                    if (header.Width > 0)
                        column.Width = header.Width;
                }
            }
        }
    }
}
