/*
 * Extends the UltraGrid with helpers for laying out columns, picking and finding rows, and
 * right-click menus for the grid body and the column headers. Columns are set up either directly
 * through the SetupColumn overloads, which mostly end in the nine-argument virtual overload and
 * then FormatColumn, or by tagging a type's properties with ColumnHeaderAttribute and calling
 * ApplyColumnHeaders. Construction must run InitializeComponent before BuildHeaderContextMenu and
 * WireEvents, because the menu items go into the strip created there and WireEvents subscribes to
 * those items. Mouse enter and leave handlers keep two flags that the MouseDown handler reads to
 * choose between the body menu and the header menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Reflection;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinEditors;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Windows.Forms.Controls
{

    public partial class Grid : UltraGrid
    {

        #region Events and Delegates

        /// <summary>
        /// Raises this class's own ClickCellButton event; Grid_ClickCellButton forwards every base
        /// cell-button click here. With no subscriber attached nothing happens.
        /// </summary>
        protected void OnClickCellButton(CellEventArgs e)
        {
            if (ClickCellButton != null)
            {
                ClickCellButton(this, e);
            }
        }

        /// <summary>
        /// Shares its name with the base grid's event and hides it, so code holding a Grid
        /// reference subscribes here; WireEvents relays the base event into it.
        /// </summary>
        public event CellEventHandler ClickCellButton;

        #endregion


        #region Fields

        /// <summary>
        /// Created in BuildHeaderContextMenu and placed on the header menu; no Click handler is
        /// attached to this one in WireEvents.
        /// </summary>
        private ToolStripMenuItem _columnCloseMenuItem;
        private ToolStripMenuItem _columnExportGridMenuItem;
        private ToolStripMenuItem _columnPrintGridMenuItem;
        private ToolStripMenuItem _columnShowHideColumnsMenuItem;

        /// <summary>
        /// Starts true so the header menu stays hidden until a caller turns suppression off,
        /// matching the DefaultValue of True on SuppressHeaderContextMenu.
        /// </summary>
        private bool _suppressHeaderContextMenu = true;
        /// <summary>
        /// True while the pointer is over a row or cell element; together with _isValidHeaderClick
        /// it is set by the mouse enter and leave handlers and read on right-click.
        /// </summary>
        private bool _isValidGridClick;
        private bool _isValidHeaderClick;

        /// <summary>
        /// Owns the menus, print preview, print document and exporter created in
        /// InitializeComponent, and is disposed with the grid in Dispose.
        /// </summary>
        private IContainer components;
        private ContextMenuStrip contextGridMenu;
        private ContextMenuStrip contextHeaderMenu;
        private UltraPrintPreviewDialog ultraPrintPreviewDialog1;
        private SaveFileDialog saveFileDialog1;
        private UltraGridExcelExporter ultraGridExcelExporter1;
        private UltraGridPrintDocument ultraGridPrintDocument1;

        #endregion


    }

        #region Enumerations

        /// <summary>
        /// Chooses which editor SetupColumnEditor attaches to a column; None attaches nothing, and
        /// ApplyColumnHeaders skips the call for it.
        /// </summary>
        public enum ColumnEditorType
        {
            ProgressBar,
            LinkLabel,
            None
        }

        /// <summary>
        /// Chooses the branch taken in FormatColumn; DefaultFormat matches no case there, so the
        /// column's format is left as the grid set it.
        /// </summary>
        public enum ColumnFormatType
        {
            /// <summary>
            /// Leaves smart formatting up to the grid.
            /// </summary>
            DefaultFormat,

            /// <summary>
            /// Formats Cell content as a phone number.
            /// </summary>
            PhoneNumber,

            /// <summary>
            /// Formats the cell with a date, time or combination style.
            /// </summary>
            DateTime,

            /// <summary>
            /// Formats the cell with the local currency symbol.
            /// </summary>
            Currency,

            /// <summary>
            /// Format the cell content without decimal places as a percentage.
            /// </summary>
            PercentNoDecimal,

            /// <summary>
            /// Format the cell content in a Time format
            /// </summary>
            Time
        }

        #endregion

        #region Property Attributes

        /// <summary>
        /// Marks a property as a visible grid column, at most once per property; ApplyColumnHeaders
        /// reads it and shows only the columns whose properties carry it.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        public class ColumnHeaderAttribute : Attribute
        {
            #region Constructors

            /// <summary>
            /// Every shorter constructor chains here, filling width 0, DefaultFormat,
            /// HAlign.Default and ColumnEditorType.None for what it omits.
            /// </summary>
            public ColumnHeaderAttribute(string caption, int visibleposition, int width, ColumnFormatType formattype,
                                         HAlign alignment, ColumnEditorType editortype)
            {
                Caption = caption;
                VisiblePosition = visibleposition;
                FormatType = formattype;
                Width = width;
                Alignment = alignment;
                EditorType = editortype;
            }

            /// <summary>
            /// With this overload the column keeps default alignment, format and editor; only
            /// caption, position and fixed width are set.
            /// </summary>
            public ColumnHeaderAttribute(string caption, int visibleposition, int width)
                : this(caption, visibleposition, width, ColumnFormatType.DefaultFormat, HAlign.Default, ColumnEditorType.None)
            {
            }

            /// <summary>
            /// Width is passed as 0, which makes ApplyColumnHeaders auto-size the column to its
            /// contents.
            /// </summary>
            public ColumnHeaderAttribute(string caption, int visibleposition, HAlign alignment)
                : this(caption, visibleposition, 0, ColumnFormatType.DefaultFormat, alignment, ColumnEditorType.None)
            {
            }

            public ColumnHeaderAttribute(string caption, int visibleposition, int width, HAlign alignment)
                : this(caption, visibleposition, width, ColumnFormatType.DefaultFormat, alignment, ColumnEditorType.None)
            {
            }

            public ColumnHeaderAttribute(string caption, int visibleposition, ColumnFormatType formattype)
                : this(caption, visibleposition, 0, formattype, HAlign.Default, ColumnEditorType.None)
            {
            }

            public ColumnHeaderAttribute(string caption, int visibleposition, int width, HAlign alignment, ColumnEditorType editorType)
                : this(caption, visibleposition, width, ColumnFormatType.DefaultFormat, alignment, editorType)
            {
            }

            public ColumnHeaderAttribute(string caption, int visibleposition)
                : this(caption, visibleposition, 0, ColumnFormatType.DefaultFormat, HAlign.Default, ColumnEditorType.None)
            {
            }

            #endregion

            #region Attribute Properties

            public HAlign Alignment { get; set; }

            public int Width { get; set; }

            /// <summary>
            /// Used by ApplyColumnHeaders as a resource key; the looked-up string, not this text,
            /// becomes the header caption.
            /// </summary>
            public string Caption { get; set; }

            /// <summary>
            /// Copied into the column header's VisiblePosition, which orders the visible columns
            /// left to right.
            /// </summary>
            public int VisiblePosition { get; set; }

            public ColumnFormatType FormatType { get; set; }

            public ColumnEditorType EditorType { get; set; }

            #endregion
        }

        #endregion
    public partial class Grid
    {

        #region Constructors

        /// <summary>
        /// InitializeComponent must come first: BuildHeaderContextMenu fills the header strip it
        /// creates, and WireEvents hooks the items BuildHeaderContextMenu creates.
        /// </summary>
        public Grid()
        {
            InitializeComponent();
            BuildHeaderContextMenu();
            WireEvents();
        }


        /// <summary>
        /// Registers the grid with the designer container so the container disposes it; the
        /// container must not be null, since Add is called on it directly.
        /// </summary>
        public Grid(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
            BuildHeaderContextMenu();
            WireEvents();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Handlers are removed while the menu items still exist, then the owned components are
        /// disposed, then the base grid.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            UnWireEvents();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Uses band 0 and the attribute widths.
        /// </summary>
        public void ApplyColumnHeaders(Type type)
        {
            ApplyColumnHeaders(type, 0);
        }

        public void ApplyColumnHeaders(Type type, int bandindex)
        {
            ApplyColumnHeaders(type, bandindex, false);
        }

        /// <summary>
        /// Hides every column of the band, makes sure each public property of the type has a
        /// column, then shows only properties tagged with ColumnHeaderAttribute. For example, a
        /// type whose Name property is tagged ("Name", 0) and whose Id property is not ends with Id
        /// hidden and Name shown first, auto-sized because its width is 0.
        /// </summary>
        public void ApplyColumnHeaders(Type type, int bandindex, bool ignoreWidth)
        {
            var band = DisplayLayout.Bands[bandindex];
            // Unhides the band itself so the columns shown below can appear at all.
            band.Hidden = false;
            //hide all columns currently in the band
            foreach (UltraGridColumn column in band.Columns)
            {
                column.Hidden = true;
            }
            //get all properties
            foreach (PropertyInfo info in type.GetProperties())
            {
                // Adds an unbound, hidden column for properties the data source did not supply, so
                // later lookups by property name succeed.
                if (!band.Columns.Exists(info.Name))
                {
                    UltraGridColumn column = band.Columns.Add(info.Name); //hidden column, need it to find subobjects
                    column.Hidden = true;
                }

                //find attribute of type ColumnHeaderAttribute
                foreach (var attribute in info.GetCustomAttributes(typeof(ColumnHeaderAttribute), false))
                {
                    var col = (ColumnHeaderAttribute)attribute;
                    string columnname = col.Caption;
                    //try to localize
                    var localized = ixleVanCommonStrings.ResourceManager.GetString(columnname);
                    //need to setup the column
                    int width = col.Width;
                    // Keeps the column's present width instead of the attribute's; a column 80
                    // wide stays 80 even if the attribute says 120.
                    if (ignoreWidth)
                    {
                        width = band.Columns[info.Name].Width;
                    }
                    // A width of 0, from the attribute or the column, means size to contents: the
                    // column is auto-resized and its new width read back.
                    if (width == 0)
                    {
                        band.Columns[info.Name].PerformAutoResize();
                        width = band.Columns[info.Name].Width;
                    }
                    //use the SetupColumn func, which change col.Hidden = false
                    SetupColumn(bandindex, info.Name, localized, width, col.VisiblePosition, col.Alignment, col.FormatType, string.Empty, false);
                    //setup if the column requires different editor
                    if (col.EditorType != ColumnEditorType.None)
                    {
                        // Runs after SetupColumn so the editor goes onto a column that is already
                        // visible; the editor control returned is not kept here.
                        SetupColumnEditor(bandindex, info.Name, col.EditorType);
                    }
                }
            }
        }

        /// <summary>
        /// Fits each visible column of the band to the data in its visible rows; hidden columns
        /// keep their width.
        /// </summary>
        public void AutoSizeColumns(int bandindex)
        {
            var band = DisplayLayout.Bands[bandindex];
            //natural they are autosized to they are not hidden.
            for (int i = band.Columns.Count - 1; i >= 0; i--)
            {
                if (!band.Columns[i].Hidden)
                {
                    band.Columns[i].PerformAutoResize(
                        PerformAutoSizeType.VisibleRows,
                        true);
                }
            }
        }

        /// <summary>
        /// Works on band 0 and keeps the column's current visible position.
        /// </summary>
        public void SetupColumn(string columnName, string caption)
        {
            SetupColumn(columnName, caption, DisplayLayout.Bands[0].Columns[(columnName)].Header.VisiblePosition);
        }

        /// <summary>
        /// Auto-sizes the band 0 column to its visible rows first, then passes that measured width
        /// on.
        /// </summary>
        public void SetupColumn(string columnName, string caption, int visiblePosition)
        {
            DisplayLayout.Bands[0].Columns[(columnName)].PerformAutoResize(Infragistics.Win.UltraWinGrid.PerformAutoSizeType.VisibleRows);
            int width = DisplayLayout.Bands[0].Columns[(columnName)].Width;
            SetupColumn(columnName, caption, width, visiblePosition);
        }

        /// <summary>
        /// Band 0 with default alignment and format; the column is made visible by the core
        /// overload.
        /// </summary>
        public void SetupColumn(string columnName, string caption, int width, int visiblePosition)
        {
            SetupColumn(0, columnName, caption, width, visiblePosition, HAlign.Default, ColumnFormatType.DefaultFormat,
                        string.Empty, false);
        }

        public void SetupColumn(int band, string columnName, string caption, int width, int visiblePosition)
        {
            SetupColumn(band, columnName, caption, width, visiblePosition, HAlign.Default, ColumnFormatType.DefaultFormat,
                        string.Empty, false);
        }

        /// <summary>
        /// Fills band 0 and default alignment; toolTipText is passed through to the core overload.
        /// </summary>
        public void SetupColumn(string columnName, string caption, int width, int visiblePosition, string toolTipText)
        {
            SetupColumn(0, columnName, caption, width, visiblePosition, HAlign.Default, ColumnFormatType.DefaultFormat,
                        toolTipText, false);
        }

        public void SetupColumn(string columnName, string caption, int width, int visiblePosition, ColumnFormatType format)
        {
            SetupColumn(0, columnName, caption, width, visiblePosition, HAlign.Default, format, string.Empty, false);
        }

        public void SetupColumn(string columnName, string caption, int width, int visiblePosition, ColumnFormatType format,
                                string toolTipText)
        {
            SetupColumn(0, columnName, caption, width, visiblePosition, HAlign.Default, format, toolTipText, false);
        }

        public void SetupColumn(string columnName, string caption, int width, int visiblePosition, HAlign alignment)
        {
            SetupColumn(0, columnName, caption, width, visiblePosition, alignment, ColumnFormatType.DefaultFormat,
                        string.Empty, false);
        }

        public void SetupColumn(int band, string columnName, string caption, int width, int visiblePosition, HAlign alignment)
        {
            SetupColumn(band, columnName, caption, width, visiblePosition, alignment,
                        ColumnFormatType.DefaultFormat, string.Empty, false);
        }

        /// <summary>
        /// Does the same setup as SetupColumn, then attaches the editor and returns it so the
        /// caller can configure it; None returns null.
        /// </summary>
        public Control SetupColumnWithEditor(int band, string columnName, string caption, int width, int visiblePosition,
                                         HAlign alignment, ColumnEditorType editorType)
        {
            SetupColumn(band, columnName, caption, width, visiblePosition, alignment,
                        ColumnFormatType.DefaultFormat, string.Empty, false);
            return SetupColumnEditor(band, columnName, editorType);
        }

        public void SetupColumn(string columnName, string caption, int width, int visiblePosition, HAlign alignment,
                                string toolTipText)
        {
            SetupColumn(0, columnName, caption, width, visiblePosition, alignment,
                        ColumnFormatType.DefaultFormat, toolTipText, false);
        }

        public void SetupColumn(string columnName, string caption, int width, int visiblePosition, HAlign alignment,
                                ColumnFormatType format)
        {
            SetupColumn(0, columnName, caption, width, visiblePosition, alignment, format, string.Empty, false);
        }

        public void SetupColumn(string columnName, string caption, int width, int visiblePosition, HAlign alignment,
                                ColumnFormatType format, string toolTipText)
        {
            SetupColumn(0, columnName, caption, width, visiblePosition, alignment, format, toolTipText, false);
        }

        /// <summary>
        /// Sets only alignment, column-chooser membership and format; caption, width, position and
        /// visibility are left as they are.
        /// </summary>
        public void SetupColumn(int band, string columnName, HAlign alignment, ColumnFormatType format, string toolTipText,
                                bool excludeFromColumnChooser)
        {
            DisplayLayout.Bands[band].Columns[columnName].CellAppearance.TextHAlign = alignment;
            // Image alignment follows text alignment so icons and text line up the same way in the
            // cell.
            DisplayLayout.Bands[band].Columns[columnName].CellAppearance.ImageHAlign = alignment;
            DisplayLayout.Bands[band].Columns[columnName].ExcludeFromColumnChooser =
                excludeFromColumnChooser
                    ? ExcludeFromColumnChooser.True
                    : ExcludeFromColumnChooser.False;

            FormatColumn(band, columnName, format);
        }

        /// <summary>
        /// The core overload that most SetupColumn calls end in; it sets header text, position and
        /// width, unhides the column, then applies alignment and format. It is virtual so derived
        /// grids can add to every column setup.
        /// </summary>
        public virtual void SetupColumn(int band, string columnName, string caption, int width, int visiblePosition,
                                        HAlign alignment, ColumnFormatType format, string toolTipText,
                                        bool excludeFromColumnChooser)
        {
            DisplayLayout.Bands[band].Columns[columnName].Header.Caption = caption;
            DisplayLayout.Bands[band].Columns[columnName].Header.VisiblePosition = visiblePosition;
            DisplayLayout.Bands[band].Columns[columnName].Width = width;
            DisplayLayout.Bands[band].Columns[columnName].Hidden = false;

            SetupColumn(band, columnName, alignment, format, toolTipText, excludeFromColumnChooser);
        }

        /// <summary>
        /// Applies one preset per format type to the column; a DefaultFormat call changes nothing.
        /// </summary>
        public void FormatColumn(int band, string columnName, ColumnFormatType formatType)
        {
            switch (formatType)
            {
                case ColumnFormatType.PhoneNumber:
                    var phone = DisplayLayout.Bands[band].Columns[columnName];
                    // In the mask, each # is one digit placeholder; the rest are literal
                    // characters shown around the digits.
                    phone.MaskInput = @"# (###) ###-#### ext #####";
                    // Raw data mode stores the value without the mask's literals and prompts,
                    // while display and clipboard include both.
                    phone.MaskDataMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
                    phone.MaskClipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeBoth;
                    phone.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeBoth;
                    break;
                case ColumnFormatType.DateTime:
                    var datetime = DisplayLayout.Bands[band].Columns[columnName];
                    // Edits dates and times as text, without a drop-down calendar.
                    datetime.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DateTimeWithoutDropDown;
                    break;
                case ColumnFormatType.Currency:
                    var currency = DisplayLayout.Bands[band].Columns[columnName];
                    // The standard "c" format shows the value with the current culture's currency
                    // symbol and decimals.
                    currency.Format = "c";
                    break;
                case ColumnFormatType.PercentNoDecimal:
                    var percentnodecimal = DisplayLayout.Bands[band].Columns[columnName];
                    // The percent custom format multiplies by 100 and rounds to a whole number:
                    // 0.256 shows as "26%".
                    percentnodecimal.Format = "##0%";
                    break;
                case ColumnFormatType.Time:
                    var time = DisplayLayout.Bands[band].Columns[columnName];
                    time.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Time;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds a new editor control on each call, makes it the column's editor, and returns it;
        /// any other value returns null and leaves the column untouched.
        /// </summary>
        public Control SetupColumnEditor(int band, string columnName, ColumnEditorType editorType)
        {
            switch (editorType)
            {
                case ColumnEditorType.ProgressBar:
                    // Theme drawing is turned off so the bar uses the control's own appearance.
                    var progressbar = new ProgressBar { UseOsThemes = DefaultableBoolean.False };
                    DisplayLayout.Bands[band].Columns[columnName].EditorComponent = progressbar;
                    return progressbar;
                case ColumnEditorType.LinkLabel:
                    var linklabel = new LinkLabel();
                    linklabel.AutoSize = true;
                    linklabel.UseOsThemes = DefaultableBoolean.False;
                    linklabel.HotTrackLinkAppearance.FontData.Underline = DefaultableBoolean.True;
                    linklabel.LinkAppearance.FontData.Underline = DefaultableBoolean.True;
                    linklabel.Appearance.FontData.Underline = DefaultableBoolean.True;
                    // Cell values are shown as links to the URL they hold.
                    linklabel.TreatValueAs = Infragistics.Win.FormattedLinkLabel.TreatValueAs.URL;
                    DisplayLayout.Bands[band].Columns[columnName].EditorComponent = linklabel;
                    return linklabel;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Copies the selection first, because clearing Selected on a row removes it from
        /// Selected.Rows, and changing a collection while it is being enumerated by foreach is not
        /// allowed.
        /// </summary>
        public virtual void ClearActiveSelectedRows()
        {
            var rows = new List<UltraGridRow>();
            foreach (UltraGridRow selectedRow in Selected.Rows)
            {
                rows.Add(selectedRow);
            }
            foreach (UltraGridRow row in rows)
            {
                row.Selected = false;
                row.Activated = false;
            }

        }

        public void CollapseGridRows(bool recursive)
        {
            Rows.CollapseAll(recursive);
        }

        public void ExpandGridRows(bool recursive)
        {
            Rows.ExpandAll(recursive);
        }

        /// <summary>
        /// Returns the selected rows if there are any, otherwise the active row alone, otherwise an
        /// empty array; never null.
        /// </summary>
        public virtual UltraGridRow[] GetSelectedRows()
        {
            var selectedRows = new List<UltraGridRow>();
            if (Selected != null && Selected.Rows.Count > 0)
            {
                for (int i = 0; i < Selected.Rows.Count; i++)
                {
                    selectedRows.Add(Selected.Rows[i]);
                }
            }
            else if (ActiveRow != null)
            {
                selectedRows.Add(ActiveRow);
            }
            return selectedRows.ToArray();
        }

        /// <summary>
        /// Method will return a true if there is at least 1 selected row in the grid.
        /// Otherwise it will return a false.
        /// </summary>
        public bool IsARowSelected()
        {
            //no visible rows.
            if (Rows.VisibleRowCount == 0)
            {
                // An empty visible view returns false even if an active row is still set.
                return false;
            }

            //check if row is selected
            if (Selected != null && Selected.Rows.Count > 0)
            {
                return true;
            }
            //check for 1 row only.
            //When the grid is table based; you next may be a null or Lockroot but not an actual
            //row. Therefore you need to check if the active row is null.
            if (ActiveRow != null)
            {
                // Counts an active row as selected even when the selection collection is empty.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Scans only the top-level rows and deletes the first whose cell in column key has text
        /// equal, by exact ordinal match, to text; returns false when none matches. The delete
        /// prompt follows ShowRowDeleteMessage through Grid_Base_BeforeRowsDeleted.
        /// </summary>
        public virtual bool RemoveRow(string key, string text)
        {
            if (Rows == null || Rows.Count < 1)
            {
                return false;

            }

            for (int i = 0; i < Rows.Count; i++)
            {
                if (Rows[i].Cells[key].Value.ToString().Equals(text))
                {
                    Rows[i].Delete();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Makes the top-level row at that index active and selected; an empty grid returns false.
        /// </summary>
        public virtual bool SelectRow(int indexToSelect)
        {
            if (Rows == null || Rows.Count < 1)
            {
                return false;
            }
            ActiveRow = Rows[indexToSelect];
            Rows[indexToSelect].Selected = true;
            Rows[indexToSelect].Activate();
            return true;
        }

        /// <summary>
        /// Same scan as RemoveRow, but the first matching row is made active and selected instead
        /// of deleted.
        /// </summary>
        public virtual bool FindRowWithText(string key, string text)
        {
            if (Rows == null || Rows.Count < 1)
            {
                return false;
            }

            for (int i = 0; i < Rows.Count; i++)
            {
                if (Rows[i].Cells[key].Value.ToString().Equals(text))
                {
                    ActiveRow = Rows[i];
                    Rows[i].Selected = true;
                    Rows[i].Activate();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces the body menu outright, so items added earlier with AddGridContextMenuItem are
        /// no longer shown.
        /// </summary>
        public void AddGridContextMenu(ContextMenuStrip menu)
        {
            contextGridMenu = menu;
        }

        /// <summary>
        /// Appends to the body menu, creating an empty strip first if none is set; the menu is
        /// shown only once it has at least one item.
        /// </summary>
        public void AddGridContextMenuItem(ToolStripMenuItem menuItem)
        {
            if (contextGridMenu == null)
            {
                contextGridMenu = new ContextMenuStrip();
            }
            contextGridMenu.Items.Add(menuItem);
        }

        /// <summary>
        /// Clears the selection and activation first, then sets the back color of the first
        /// top-level row whose Index equals index. For index 2 that is the third row; other rows
        /// keep their colors.
        /// </summary>
        public void ColorRowByIndex(int index, Color col)
        {
            ClearActiveSelectedRows();
            if (Rows.Count != 0 && index <= Rows.Count)
            {
                foreach (UltraGridRow row in Rows)
                {
                    if (row.Index == index)
                    {
                        row.Appearance.BackColor = col;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Hides every column of one band; Columns are visited by position.
        /// </summary>
        public void HideAllColumnsInBand(int bandIndex)
        {
            for (int i = 0; i < DisplayLayout.Bands[bandIndex].Columns.Count; i++)
            {
                DisplayLayout.Bands[bandIndex].Columns[i].Hidden = true;
            }
        }

        /// <summary>
        /// Calls HideAllColumnsInBand for each band from 0 up.
        /// </summary>
        public void HideAllColumnsInAllBands()
        {
            for (int i = 0; i < DisplayLayout.Bands.Count; i++)
            {
                HideAllColumnsInBand(i);
            }
        }

        public void HideColumnInBand(string columnName, int bandIndex)
        {
            DisplayLayout.Bands[bandIndex].Columns[columnName].Hidden = true;
        }

        public void HideColumnInBand(string columnName, UltraGridBand band)
        {
            band.Columns[columnName].Hidden = true;
        }

        public void ShowColumnInBand(string columnName, int bandIndex)
        {
            DisplayLayout.Bands[bandIndex].Columns[columnName].Hidden = false;
        }

        /// <summary>
        /// Turns off row selection and resets the active row and cell appearance to defaults, so
        /// clicks no longer highlight a row.
        /// </summary>
        public void HideRowSelection()
        {
            DisplayLayout.Override.SelectTypeRow = SelectType.None;
            DisplayLayout.Override.ActiveRowAppearance.Reset();
            DisplayLayout.Override.ActiveCellAppearance.Reset();
        }


        #endregion

        #region Properties

        /// <summary>
        /// Read by the MouseDown handler; when true the body menu is never shown.
        /// </summary>
        [Category("Zalvitec Properties")]
        [Description("This will suppress the grid body context menus")]
        [DefaultValue(typeof(bool), "False")]
        public bool SuppressGridContextMenu { get; set; }

        [Category("Zalvitec Properties")]
        [Description("This will suppress the grid header context menus")]
        [DefaultValue(typeof(bool), "True")]
        public bool SuppressHeaderContextMenu
        {
            get { return _suppressHeaderContextMenu; }
            set { _suppressHeaderContextMenu = value; }
        }

        /// <summary>
        /// Read by Grid_Base_BeforeRowsDeleted; when false the grid's delete confirmation is
        /// switched off.
        /// </summary>
        [Description("This will toggle the Delete message confirmation when the delete key is pressed.")]
        [Category("Zalvitec Properties")]
        [DefaultValue(typeof(bool), "False")]
        public bool ShowRowDeleteMessage { get; set; }

        /// <summary>
        /// Read only when InitializeLayout fires, so changing it afterwards has no effect until
        /// that event fires again.
        /// </summary>
        [Description("This will toggle the first row to be a search row.")]
        [Category("Zalvitec Properties")]
        [DefaultValue(typeof(bool), "False")]
        public bool ShowSearchRow { get; set; }

        #endregion

        #region Event Methods

        /// <summary>
        /// Virtual so derived grids can hook more events; UnWireEvents detaches the same handlers
        /// one for one.
        /// </summary>
        protected virtual void WireEvents()
        {
            _columnPrintGridMenuItem.Click += ColumnPrintGridMenuItem_Click;
            _columnExportGridMenuItem.Click += ColumnExportGridMenuItem_Click;
            _columnShowHideColumnsMenuItem.Click += ColumnShowHideColumnsMenuItem_Click;
            // Names the base event explicitly, because this class's own ClickCellButton hides it.
            base.ClickCellButton += Grid_ClickCellButton;
            BeforeRowsDeleted += Grid_Base_BeforeRowsDeleted;
            InitializeLayout += Grid_Base_InitializeLayout;
            MouseDown += Grid_Base_MouseDown;
            MouseEnterElement += Grid_Base_MouseEnterElement;
            MouseLeaveElement += Grid_Base_MouseLeaveElement;
        }

        private void Grid_ClickCellButton(object sender, CellEventArgs e)
        {
            OnClickCellButton(e);
        }

        /// <summary>
        /// Must mirror WireEvents exactly so Dispose detaches every handler it attached.
        /// </summary>
        protected virtual void UnWireEvents()
        {
            _columnPrintGridMenuItem.Click -= ColumnPrintGridMenuItem_Click;
            _columnExportGridMenuItem.Click -= ColumnExportGridMenuItem_Click;
            _columnShowHideColumnsMenuItem.Click -= ColumnShowHideColumnsMenuItem_Click;
            base.ClickCellButton -= Grid_ClickCellButton;
            BeforeRowsDeleted -= Grid_Base_BeforeRowsDeleted;
            InitializeLayout -= Grid_Base_InitializeLayout;
            MouseDown -= Grid_Base_MouseDown;
            MouseEnterElement -= Grid_Base_MouseEnterElement;
            MouseLeaveElement -= Grid_Base_MouseLeaveElement;
        }


        /// <summary>
        /// Opens the print preview, whose document prints this grid; with no DataSource set only a
        /// message is shown.
        /// </summary>
        private void ColumnPrintGridMenuItem_Click(object sender, EventArgs e)
        {
            if (DataSource != null)
            {
                ultraPrintPreviewDialog1.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(ixleVanCommonStrings.GridNotContainData);
            }
        }

        /// <summary>
        /// Exports the grid to the file picked in the save dialog, which is set to .xls files;
        /// Cancel does nothing.
        /// </summary>
        private void ColumnExportGridMenuItem_Click(object sender, EventArgs e)
        {
            if (DataSource != null)
            {
                DialogResult result = saveFileDialog1.ShowDialog();
                if (result == DialogResult.OK)
                {
                    string FileName = saveFileDialog1.FileName;
                    ultraGridExcelExporter1.Export(this, FileName);
                }
            }
            else
            {
                MessageBox.Show(ixleVanCommonStrings.GridNotContainData);
            }
        }

        /// <summary>
        /// The dialog's ColumnOptions maps a column key to a show flag; a true value unhides the
        /// band 0 column and false hides it. Keys with no matching column are skipped.
        /// </summary>
        private void ColumnShowHideColumnsMenuItem_Click(object sender, EventArgs e)
        {
            var dialog = new ShowHideGridColumnsDialog(this, null);
            DialogResult result = dialog.ShowDialog(this);
            // If return value is OK.  Update the grid.
            if (result == DialogResult.OK)
            {
                IDictionaryEnumerator enumerator = dialog.ColumnOptions.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (DisplayLayout.Bands[0].Columns.Exists(enumerator.Key.ToString()))
                        DisplayLayout.Bands[0].Columns[enumerator.Key.ToString()].Hidden =
                            !(Convert.ToBoolean(enumerator.Value));
                }
            }
        }

        /// <summary>
        /// Switches off the grid's built-in confirmation unless ShowRowDeleteMessage is set; with
        /// it set, the prompt is left as the grid gives it.
        /// </summary>
        private void Grid_Base_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            if (!ShowRowDeleteMessage)
            {
                e.DisplayPromptMsg = false;
            }
        }

        /// <summary>
        /// Virtual so derived grids can extend layout setup. With ShowSearchRow set, a filter row
        /// is added that filters as each character is typed with a hidden StartsWith operator, so
        /// typing "ab" keeps rows whose value starts with "ab".
        /// </summary>
        protected virtual void Grid_Base_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // show search row
            if (ShowSearchRow)
            {
                e.Layout.Override.FilterUIType = FilterUIType.FilterRow;
                e.Layout.Override.FilterEvaluationTrigger = FilterEvaluationTrigger.OnCellValueChange;
                e.Layout.Override.FilterOperatorLocation = FilterOperatorLocation.Hidden;
                e.Layout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.StartsWith;
                e.Layout.Override.FilterClearButtonLocation = FilterClearButtonLocation.RowAndCell;
                e.Layout.Override.FilterRowAppearance.BackColor = Color.LightYellow;
                e.Layout.Override.FilterRowPrompt = "Click here to filter data...";
                e.Layout.Override.FilterRowPromptAppearance.BackColorAlpha = Alpha.Opaque;
                e.Layout.Override.SpecialRowSeparator = SpecialRowSeparator.FilterRow;
                e.Layout.Override.SpecialRowSeparatorAppearance.BackColor = Color.FromArgb(233, 242, 199);
            }
        }

        /// <summary>
        /// Right-click only. Over a row or cell the body menu opens if it has items and is not
        /// suppressed; otherwise, over a header, the header menu opens unless suppressed. The point
        /// is in grid client coordinates.
        /// </summary>
        private void Grid_Base_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (_isValidGridClick)
                {
                    if (contextGridMenu.Items.Count > 0)
                    {
                        if (SuppressGridContextMenu == false)
                        {
                            contextGridMenu.Show(this, new Point(e.X, e.Y));
                        }
                    }
                }
                else
                {
                    if (_isValidHeaderClick)
                    {
                        if (SuppressHeaderContextMenu == false)
                        {
                            contextHeaderMenu.Show(this, new Point(e.X, e.Y));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the row-or-cell flag first; the header flag is set only for elements that are not
        /// rows or cells.
        /// </summary>
        private void Grid_Base_MouseEnterElement(object sender, UIElementEventArgs e)
        {
            if (IsARowOrCellElement(e.Element))
            {
                _isValidGridClick = true;
            }
            else
            {
                if (IsAHeaderElement(e.Element))
                {
                    _isValidHeaderClick = true;
                }
            }
        }

        /// <summary>
        /// Clears the same flag the enter handler set for this kind of element, so a stale true
        /// does not open a menu elsewhere.
        /// </summary>
        private void Grid_Base_MouseLeaveElement(object sender, UIElementEventArgs e)
        {
            if (IsARowOrCellElement(e.Element))
            {
                _isValidGridClick = false;
            }
            else
            {
                if (IsAHeaderElement(e.Element))
                {
                    _isValidHeaderClick = false;
                }
            }
        }

        /// <summary>
        /// Needs contextHeaderMenu from InitializeComponent. Items appear as show/hide, print,
        /// export, a separator, then close; in a drop-down the text "-" produces a separator.
        /// </summary>
        private void BuildHeaderContextMenu()
        {
            _columnPrintGridMenuItem = new ToolStripMenuItem("Print Grid Contents");
            _columnExportGridMenuItem = new ToolStripMenuItem("Export Grid Contents");
            _columnShowHideColumnsMenuItem = new ToolStripMenuItem("Show/Hide Columns");
            _columnCloseMenuItem = new ToolStripMenuItem("Close");

            contextHeaderMenu.Items.Add(_columnShowHideColumnsMenuItem);
            contextHeaderMenu.Items.Add(_columnPrintGridMenuItem);
            contextHeaderMenu.Items.Add(_columnExportGridMenuItem);
            contextHeaderMenu.Items.Add("-");
            contextHeaderMenu.Items.Add(_columnCloseMenuItem);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Creates the owned components, links the print preview to a print document that prints
        /// this grid, sets the save dialog to .xls files and turns off row deletion by default.
        /// BeginInit and EndInit bracket the setup so the grid applies it as one change.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.contextGridMenu = new ContextMenuStrip(this.components);
            this.contextHeaderMenu = new ContextMenuStrip(this.components);
            this.ultraPrintPreviewDialog1 = new UltraPrintPreviewDialog(this.components);
            this.ultraGridPrintDocument1 = new UltraGridPrintDocument(this.components);
            this.saveFileDialog1 = new SaveFileDialog();
            this.ultraGridExcelExporter1 = new UltraGridExcelExporter(this.components);
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.DisplayLayout.InterBandSpacing = 0;
            // 
            // contextGridMenu
            // 
            this.contextGridMenu.Name = "contextGridMenu";
            this.contextGridMenu.Size = new Size(61, 4);
            // 
            // contextHeaderMenu
            // 
            this.contextHeaderMenu.Name = "contextGridMenu";
            this.contextHeaderMenu.Size = new Size(61, 4);
            // 
            // ultraPrintPreviewDialog1
            // 
            this.ultraPrintPreviewDialog1.Document = this.ultraGridPrintDocument1;
            this.ultraPrintPreviewDialog1.Name = "ultraPrintPreviewDialog1";
            // 
            // ultraGridPrintDocument1
            // 
            this.ultraGridPrintDocument1.Grid = this;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xls";
            this.saveFileDialog1.Filter = "Excel files (*.xls)|*.xls";
            // 
            // Grid
            // 
            appearance1.BackColor = SystemColors.Window;
            appearance1.BorderColor = Color.Silver;
            this.DisplayLayout.Appearance = appearance1;
            this.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            this.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Misc Methods and Comparers

        /// <summary>
        /// Used by the enter and leave handlers to mark the pointer as over the grid body.
        /// </summary>
        private static bool IsARowOrCellElement(UIElement uiElement)
        {
            return uiElement is CellUIElement || uiElement is RowUIElement;
        }

        /// <summary>
        /// Used by the enter and leave handlers to mark the pointer as over a column header.
        /// </summary>
        private static bool IsAHeaderElement(UIElement uiElement)
        {
            return uiElement is HeaderUIElement;
        }

        /// <summary>
        /// Orders cells by the text of another named cell in the same row, so a column such as one
        /// showing images can sort by a text column. With names "Beta" and "Alpha", the Alpha row
        /// comes first.
        /// </summary>
        public class ImageCellComparer : IComparer
        {
            /// <summary>
            /// Key of the column whose cell text is compared; set once in the constructor.
            /// </summary>
            private readonly string cellStringToCompareNameTo = string.Empty;

            public ImageCellComparer(string cellStringToCompareNameTo)
            {
                this.cellStringToCompareNameTo = cellStringToCompareNameTo;
            }

            /// <summary>
            /// Throws ArgumentException when either argument is not an UltraGridCell; otherwise
            /// returns the culture-aware string comparison of the two rows' key cells.
            /// </summary>
            public int Compare(object x, object y)
            {
                var xCell = x as UltraGridCell;
                var yCell = y as UltraGridCell;

                if (xCell == null)
                {
                    throw new ArgumentException(string.Format("{0} is not of the type {1}.", x, typeof(UltraGridCell)));
                }
                if (yCell == null)
                {
                    throw new ArgumentException(string.Format("{0} is not of the type {1}.", y, typeof(UltraGridCell)));
                }

                string xName = xCell.Row.Cells[cellStringToCompareNameTo].Value.ToString();
                string yName = yCell.Row.Cells[cellStringToCompareNameTo].Value.ToString();

                return (xName.CompareTo(yName));
            }
        }

        #endregion
    }
}
