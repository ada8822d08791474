// Stand-in for Infragistics NetAdvantage for WinForms: UltraWinGrid (UltraGrid, UltraCombo, bands, columns, rows, cells).
// A stand-in written from the callers: the grid is a DataGridView in virtual mode showing the bound list's rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
    public enum RefreshRow { RefreshDisplay, FireInitializeRow, ReloadData }
    public enum RowArea { Cell, RowSelector, Unknown }
    public enum SummaryType { Average, Count, Custom, Maximum, Minimum, Sum, Formula, External }
    public enum SummaryPosition { Left, Right, Center, UseSummaryPositionColumn }
    public enum FilterComparisionOperator { Equals, NotEquals, LessThan, LessThanOrEqualTo, GreaterThan, GreaterThanOrEqualTo, Like, NotLike, Match, DoesNotMatch, StartsWith, DoesNotStartWith, EndsWith, DoesNotEndWith, Contains, DoesNotContain, Custom }
    public enum FilterLogicalOperator { And, Or }
    public enum GridRowType { DataRow, GroupByRow }
    public enum RowSelectorNumberStyle { None, RowIndex, ListIndex, VisibleIndex }
    public enum UltraGridAction { NextRow, PrevRow, ExitEditMode, EnterEditMode, ToggleCheckbox, CommitRow, FirstRowInBand, LastRowInBand, NextCell, PrevCell, ActivateCell }
    public enum GroupBySummaryDisplayStyle { Text, SummaryCells, SummaryCellsAlwaysBelowDescription }
    public enum GroupByBoxStyle { Full, Compact }
    public enum GroupByButtonConnectorStyle { Standard, None }
    public enum PosChanged { Moved, Sized, Swapped, HiddenStateChanged }
    /// <summary>The element of a column header's check box (this stand-in grid draws none, so its hit tests never give one).</summary>
    public class HeaderCheckBoxUIElement : UIElement { public HeaderCheckBoxUIElement(UIElement parent) : base(parent) { } }
    public enum GroupByMode { Default, Date, FirstCharacter, FirstNCharacters, Hour, Minute, Month, OutlookDate, Quarter, Second, Text, Value, Year }
    public enum SummaryDisplayAreas { Default, None, Top, Bottom, GroupByRowsFooter, InGroupByRows, RootRowsFootersOnly, TopFixed, BottomFixed, HideDataRowFootersForGroupByRows }
    public enum Nullable { Automatic, Null, EmptyString, Nothing, Disallow }
    public enum AllowMultiCellOperation { None, Copy, Cut, Delete, Paste, Undo, Redo, All }
    public enum RowLayoutSizing { None, Horizontal, Vertical, Both }
    public enum RowFilterAction { HideFilteredOutRows, DisableFilteredOutRows, AppearancesOnly }
    public enum HeaderPlacement { Default, FixedOnTop, RepeatOnBreak, OncePerGroupedRowIsland, OncePerRowIsland }
    public enum RowLayoutStyle { None, ColumnLayout, GroupLayout }
    public enum ExcludeFromColumnChooser { Default, True, False }

    public class RowLayoutColumnInfo
    {
        public int OriginX { get; set; }
        public int OriginY { get; set; }
        public int SpanX { get; set; }
        public int SpanY { get; set; }
        public Size PreferredCellSize { get; set; }
        public Size PreferredLabelSize { get; set; }
        public Size MinimumCellSize { get; set; }
        public Size MinimumLabelSize { get; set; }
        public object ParentGroup { get; set; }
        internal UltraGridColumn Owner;
        public UltraGridColumn Column { get { return Owner; } }
    }

    #region Layout, override, bands

    /// <summary>The grid's whole layout: bands and the default settings.</summary>
    public class UltraGridLayout
    {
        internal UltraGridBase Grid;
        public UltraGridLayout() { Bands = new BandsCollection(this); BandsSerializer = new BandsSerializer(this); }
        internal UltraGridLayout(UltraGridBase grid) : this() { Grid = grid; }

        public BandsCollection Bands { get; }
        public BandsSerializer BandsSerializer { get; }
        public UltraGridOverride Override { get; set; } = new UltraGridOverride();
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance CaptionAppearance { get; set; } = new Appearance();
        public GroupByBox GroupByBox { get; } = new GroupByBox();
        public AppearancesCollection Appearances { get; } = new AppearancesCollection();
        public ValueListsCollection ValueLists { get; } = new ValueListsCollection();
        public DefaultableBoolean CaptionVisible { get; set; }
        public AutoFitStyle AutoFitStyle { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxBandDepth { get; set; }
        public int InterBandSpacing { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public DefaultableBoolean ColumnChooserEnabled { get; set; }
        public Infragistics.Win.UltraWinScrollBar.ScrollBarLook ScrollBarLook { get; set; } = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
        public RowConnectorStyle RowConnectorStyle { get; set; }
        public Scrollbars Scrollbars { get; set; }
        public LoadStyle LoadStyle { get; set; }
        public NewBandLoadStyle NewBandLoadStyle { get; set; }
        public EmptyRowSettings EmptyRowSettings { get; } = new EmptyRowSettings();
        public bool TabNavigation { get; set; }

        public RowsCollection Rows { get { return Grid != null ? Grid.Rows : null; } }
        public UltraGridBase GridControl { get { return Grid; } }

        /// <summary>The grid's surface: ElementFromPoint finds the row and cell under a point.</summary>
        public UIElement UIElement { get { return Grid != null ? Grid.UIElement : new UIElement(); } }

        public void RefreshFilters() { Grid?.RebuildDisplay(); }
        public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType type) { Grid?.AutoResizeColumns(); }
        public void SaveAsXml(System.IO.Stream stream) { }
        public void SaveAsXml(string file) { }
        public void LoadFromXml(System.IO.Stream stream) { }
        public void LoadFromXml(string file) { }
        public void ClearGroupByColumns() { }
    }

    public class EmptyRowSettings
    {
        public bool ShowEmptyRows { get; set; }
    }

    public class GroupByBox
    {
        public UIElementBorderStyle BorderStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance BandLabelAppearance { get; set; } = new Appearance();
        public Appearance PromptAppearance { get; set; } = new Appearance();
        public bool Hidden { get; set; }
        public string Prompt { get; set; }
        public GroupByBoxStyle Style { get; set; }
        public UIElementBorderStyle ButtonConnectorStyle { get; set; }
        public UIElementBorderStyle ButtonBorderStyle { get; set; }
        public bool ShowBandLabels { get; set; }
    }

    /// <summary>Default settings for the grid or one band.</summary>
    public class UltraGridOverride
    {
        public CellClickAction CellClickAction { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public UIElementBorderStyle BorderStyleHeader { get; set; }
        public int CellPadding { get; set; }
        public int CellSpacing { get; set; }
        public Appearance RowAppearance { get; set; } = new Appearance();
        public Appearance RowAlternateAppearance { get; set; } = new Appearance();
        public Appearance RowSelectorAppearance { get; set; } = new Appearance();
        public Appearance TemplateAddRowAppearance { get; set; } = new Appearance();
        public Appearance CellAppearance { get; set; } = new Appearance();
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public Appearance CardAreaAppearance { get; set; } = new Appearance();
        public Appearance GroupByRowAppearance { get; set; } = new Appearance();
        public Appearance ActiveCellAppearance { get; set; } = new Appearance();
        public Appearance ActiveRowAppearance { get; set; } = new Appearance();
        public Appearance SelectedCellAppearance { get; set; } = new Appearance();
        public Appearance SelectedRowAppearance { get; set; } = new Appearance();
        public Appearance HotTrackRowAppearance { get; set; } = new Appearance();
        public Appearance HotTrackCellAppearance { get; set; } = new Appearance();
        public Appearance EditCellAppearance { get; set; } = new Appearance();
        public Appearance FilterRowAppearance { get; set; } = new Appearance();
        public Appearance FilterRowPromptAppearance { get; set; } = new Appearance();
        public Appearance FilterCellAppearance { get; set; } = new Appearance();
        public Appearance SummaryFooterAppearance { get; set; } = new Appearance();
        public Appearance SummaryValueAppearance { get; set; } = new Appearance();
        public Appearance GroupBySummaryValueAppearance { get; set; } = new Appearance();
        public HeaderStyle HeaderStyle { get; set; }
        public DefaultableBoolean AllowDelete { get; set; }
        public DefaultableBoolean AllowUpdate { get; set; }
        public AllowAddNew AllowAddNew { get; set; }
        public AllowColSizing AllowColSizing { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public AllowColMoving AllowColMoving { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public SelectType SelectTypeRow { get; set; }
        public SelectType SelectTypeCell { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public SelectType SelectTypeGroupByRow { get; set; }
        public int MaxSelectedRows { get; set; }
        public RowSizing RowSizing { get; set; }
        public int RowSizingAutoMaxLines { get; set; }
        public int DefaultRowHeight { get; set; }
        public FilterUIType FilterUIType { get; set; }
        public string FilterRowPrompt { get; set; }
        public FilterOperatorLocation FilterOperatorLocation { get; set; }
        public FilterOperatorDefaultValue FilterOperatorDefaultValue { get; set; }
        public FilterEvaluationTrigger FilterEvaluationTrigger { get; set; }
        public FilterClearButtonLocation FilterClearButtonLocation { get; set; }
        public RowFilterMode RowFilterMode { get; set; }
        public ColumnSizingArea ColumnSizingArea { get; set; }
        public FixedRowIndicator FixedRowIndicator { get; set; }
        public ShowExpansionIndicator ExpansionIndicator { get; set; }
        public DefaultableBoolean CellMultiLine { get; set; }
        public SpecialRowSeparator SpecialRowSeparator { get; set; }
        public TipStyle TipStyleCell { get; set; }
        public TipStyle TipStyleHeader { get; set; }
        public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
        public RowSelectorNumberStyle RowSelectorNumberStyle { get; set; }
        public MergedCellStyle MergedCellStyle { get; set; }
        public DefaultableBoolean SummaryFooterCaptionVisible { get; set; }
        public GroupBySummaryDisplayStyle GroupBySummaryDisplayStyle { get; set; }
        public DefaultableBoolean GroupByColumnsHidden { get; set; }
        public SummaryDisplayAreas SummaryDisplayArea { get; set; }
        public ButtonDisplayStyle ButtonStyle { get; set; }
        public int MinRowHeight { get; set; }
        public AllowMultiCellOperation AllowMultiCellOperations { get; set; }
        public RowLayoutSizing AllowRowLayoutCellSizing { get; set; }
        public Infragistics.Win.Layout.GridBagLayoutAllowMoving AllowRowLayoutColMoving { get; set; }
        public RowFilterAction RowFilterAction { get; set; }
        public HeaderPlacement HeaderPlacement { get; set; }
        public Appearance SpecialRowSeparatorAppearance { get; set; } = new Appearance();
        public void ResetActiveRowAppearance() { ActiveRowAppearance = new Appearance(); }
        public void ResetActiveCellAppearance() { ActiveCellAppearance = new Appearance(); }
    }

    public class BandsSerializer
    {
        private readonly UltraGridLayout layout;
        internal BandsSerializer(UltraGridLayout layout) { this.layout = layout; }
        /// <summary>Adds a band laid out in the designer; binding matches its columns by key.</summary>
        public void Add(UltraGridBand band) { layout.Bands.AddBand(band); }
    }

    public class BandsCollection : IEnumerable<UltraGridBand>, IEnumerable
    {
        private readonly List<UltraGridBand> bands = new List<UltraGridBand>();
        internal readonly UltraGridLayout Layout;
        internal BandsCollection(UltraGridLayout layout) { Layout = layout; }
        public int Count { get { return bands.Count; } }
        public UltraGridBand this[int index] { get { EnsureBand(index); return bands[index]; } }
        public UltraGridBand this[string key] { get { return bands.FirstOrDefault(b => b.Key == key) ?? this[0]; } }
        public bool Exists(string key) { return bands.Any(b => b.Key == key); }
        internal void AddBand(UltraGridBand band) { band.Layout = Layout; band.Index = bands.Count; bands.Add(band); }
        internal void EnsureBand(int index) { while (bands.Count <= index) AddBand(new UltraGridBand("Band " + bands.Count, bands.Count - 1)); }
        internal void Clear() { bands.Clear(); }
        public IEnumerator<UltraGridBand> GetEnumerator() { return bands.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return bands.GetEnumerator(); }
    }

    /// <summary>One level of the data (the bound list, or a child list of it).</summary>
    public class UltraGridBand
    {
        public UltraGridBand() : this("Band 0", -1) { }
        public UltraGridBand(string key, int parentIndex)
        {
            Key = key; ParentIndex = parentIndex;
            Columns = new ColumnsCollection(this);
            SortedColumns = new SortedColumnsCollection(this);
            ColumnFilters = new ColumnFiltersCollection(this);
            Summaries = new SummarySettingsCollection(this);
        }
        public string Key { get; set; }
        public int Index { get; internal set; }
        internal int ParentIndex;
        internal UltraGridLayout Layout;
        internal PropertyDescriptor ChildProperty;
        public ColumnsCollection Columns { get; }
        public SortedColumnsCollection SortedColumns { get; }
        public ColumnFiltersCollection ColumnFilters { get; }
        public SummarySettingsCollection Summaries { get; }
        public UltraGridOverride Override { get; set; } = new UltraGridOverride();
        private bool colHeadersVisible = true;
        public bool ColHeadersVisible { get { return colHeadersVisible; } set { colHeadersVisible = value; Layout?.Grid?.RebuildColumns(); } }
        private bool hidden;
        public bool Hidden { get { return hidden; } set { hidden = value; Layout?.Grid?.RebuildDisplay(); } }
        public BandHeader Header { get; } = new BandHeader();
        public bool CardView { get; set; }
        public bool GroupHeadersVisible { get; set; }
        public bool AutoPreviewEnabled { get; set; }
        public ExcludeFromColumnChooser ExcludeFromColumnChooser { get; set; }
        public RowLayoutStyle RowLayoutStyle { get; set; }
        public int Indentation { get; set; }
        public string SummaryFooterCaption { get; set; }
        public UltraGridLayout LayoutObj { get { return Layout; } }
        public UltraGridBand ParentBand { get { return Layout != null && ParentIndex >= 0 ? Layout.Bands[ParentIndex] : null; } }
        public object Tag { get; set; }
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public bool HasRows { get { return Layout?.Grid != null && Layout.Grid.Rows.Count > 0; } }
        public object DataSource { get; internal set; }

        /// <summary>Adds a new item to the bound list (band 0) and returns its row.</summary>
        public UltraGridRow AddNew()
        {
            UltraGridBase grid = Layout?.Grid;
            if (grid == null || !(grid.BoundList is IBindingList bl) || !bl.AllowNew) return null;
            object item = bl.AddNew();
            grid.ReloadRows();
            return grid.Rows.FirstOrDefault(r => ReferenceEquals(r.ListObject, item) || Equals(r.ListObject, item));
        }

        /// <summary>All rows of this band, through every parent row.</summary>
        public UltraGridRow[] GetRowEnumerator(GridRowType type) { return GetRowEnumerator(type, null, null).ToArray(); }
        public IEnumerable<UltraGridRow> GetRowEnumerator(GridRowType type, UltraGridBand lowestLevelBand, UltraGridBand band)
        {
            UltraGridBase grid = Layout?.Grid;
            if (grid == null) yield break;
            foreach (UltraGridRow r in grid.Rows.GetAllDescendants()) if (r.Band == this) yield return r;
        }

        public void SortColumns() { Layout?.Grid?.ApplySorting(); }
        public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType type) { Layout?.Grid?.AutoResizeColumns(); }
    }

    /// <summary>The caption over a band's rows.</summary>
    public class BandHeader
    {
        public string Caption { get; set; }
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>, IEnumerable
    {
        private readonly List<UltraGridColumn> columns = new List<UltraGridColumn>();
        public UltraGridBand Band { get; }
        internal ColumnsCollection(UltraGridBand band) { Band = band; }
        public int Count { get { return columns.Count; } }
        public UltraGridColumn this[int index] { get { return columns[index]; } }
        public UltraGridColumn this[string key]
        {
            get
            {
                UltraGridColumn c = columns.FirstOrDefault(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase));
                if (c == null) throw new ArgumentException("Key not found: " + key, "key");
                return c;
            }
        }
        public UltraGridColumn this[UltraGridColumn column] { get { return column; } }
        public bool Exists(string key) { return columns.Any(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase)); }
        public int IndexOf(string key) { return columns.FindIndex(x => x.Key == key); }
        public int IndexOf(UltraGridColumn c) { return columns.IndexOf(c); }
        public UltraGridColumn Add(string key) { return Add(key, key); }
        public UltraGridColumn Add(string key, string caption)
        {
            UltraGridColumn c = new UltraGridColumn(key); c.Header.Caption = caption; AddColumn(c); Band.Layout?.Grid?.RebuildColumns(); return c;
        }
        public UltraGridColumn Insert(int index, string key)
        {
            UltraGridColumn c = new UltraGridColumn(key); c.Band = Band; columns.Insert(index, c); Renumber(); Band.Layout?.Grid?.RebuildColumns(); return c;
        }
        public void AddRange(object[] range) { foreach (object o in range) if (o is UltraGridColumn c) AddColumn(c); }
        public void Remove(string key) { columns.RemoveAll(c => c.Key == key); Renumber(); Band.Layout?.Grid?.RebuildColumns(); }
        public void ClearUnbound() { columns.RemoveAll(c => !c.IsBound); Renumber(); }
        internal void AddColumn(UltraGridColumn c) { c.Band = Band; c.Index = columns.Count; columns.Add(c); }
        internal void Renumber() { for (int i = 0; i < columns.Count; i++) { columns[i].Index = i; columns[i].Band = Band; } }
        internal void Clear() { columns.Clear(); }
        public UltraGridColumn[] All { get { return columns.ToArray(); } }
        /// <summary>Hides (or shows) every column of the band.</summary>
        public bool Hidden { set { foreach (UltraGridColumn c in columns) c.Hidden = value; } }
        public IEnumerator<UltraGridColumn> GetEnumerator() { return columns.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return columns.GetEnumerator(); }
    }

    public class ColumnHeader
    {
        internal UltraGridColumn column;
        public UltraGridColumn Column { get { return column; } }
        private string caption;
        public string Caption { get { return caption ?? Column?.Key; } set { caption = value; Column?.Changed(); } }
        private int visiblePosition = -1;
        public int VisiblePosition { get { return visiblePosition < 0 && Column != null ? Column.Index : visiblePosition; } set { visiblePosition = value; Column?.Changed(); } }
        public Appearance Appearance { get; set; } = new Appearance();
        public object Tag { get; set; }
        public string ToolTipText { get; set; }
        public bool Fixed { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Selected { get; set; }
        public UltraGridBand Band { get { return Column?.Band; } }
    }

    /// <summary>A column of a band: bound to a property of the list's items, or unbound.</summary>
    public class UltraGridColumn
    {
        public UltraGridColumn() : this("") { }
        public UltraGridColumn(string key) { Key = key; Header = new ColumnHeader { column = this }; }
        public UltraGridColumn(string key, int index, bool isBound) : this(key) { Index = index; }
        public UltraGridColumn(string key, int index, int visiblePosition, bool isBound) : this(key) { Index = index; Header.VisiblePosition = visiblePosition; }
        public UltraGridColumn(string key, int index, int? a, int b, SortIndicator sortIndicator, bool isHidden) : this(key) { Index = index; SortIndicator = sortIndicator; hidden = isHidden; }

        public string Key { get; set; }
        public int Index { get; internal set; }
        public UltraGridBand Band { get; internal set; }
        public ColumnHeader Header { get; }
        public GroupByMode GroupByMode { get; set; }
        internal PropertyDescriptor Property;
        public bool IsBound { get { return Property != null; } }
        private bool hidden;
        public bool Hidden { get { return hidden; } set { hidden = value; Changed(); } }
        private int width;
        public int Width { get { return width; } set { width = value; Changed(); } }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public bool LockedWidth { get; set; }
        public string Format { get; set; }
        public IFormatProvider FormatInfo { get; set; }
        public Appearance CellAppearance { get; set; } = new Appearance();
        public Appearance CellButtonAppearance { get; set; } = new Appearance();
        public ColumnStyle Style { get; set; }
        public IValueList ValueList { get; set; }
        public Activation CellActivation { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
        public ShowInkButton ShowInkButton { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public DefaultableBoolean CellMultiLine { get; set; }
        public AutoCompleteMode AutoCompleteMode { get; set; }
        public IComparer SortComparer { get; set; }
        private Type dataType;
        public Type DataType { get { return dataType ?? Property?.PropertyType ?? typeof(string); } set { dataType = value; } }
        public SortIndicator SortIndicator { get; set; }
        public int MaxLength { get; set; }
        public object DefaultCellValue { get; set; }
        public ExcludeFromColumnChooser ExcludeFromColumnChooser { get; set; }
        public DefaultableBoolean SupportDataErrorInfo { get; set; }
        public string NullText { get; set; }
        public Nullable Nullable { get; set; }
        public object Tag { get; set; }
        private EmbeddableEditorBase editor;
        /// <summary>The editor of the column's cells (a text editor unless set).</summary>
        public EmbeddableEditorBase Editor { get { return editor ?? (editor = new EditorWithText()); } set { editor = value; } }
        public Component EditorComponent { get; set; }
        public Component EditorControl { get { return EditorComponent; } set { EditorComponent = value; } }
        public string MaskInput { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDataMode { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskClipMode { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayMode { get; set; }
        private RowLayoutColumnInfo rowLayoutColumnInfo;
        public RowLayoutColumnInfo RowLayoutColumnInfo { get { return rowLayoutColumnInfo ?? (rowLayoutColumnInfo = new RowLayoutColumnInfo { Owner = this }); } }
        public Size CellSizeResolved { get { return new Size(Width > 0 ? Width : 100, 20); } }
        public bool IsVisibleInLayout { get { return !Hidden; } }
        public UltraGridColumn Column { get { return this; } }
        public bool Selected { get; set; }

        internal void Changed() { Band?.Layout?.Grid?.RebuildColumns(); }

        public void PerformAutoResize() { Band?.Layout?.Grid?.AutoResizeColumn(this); }
        public void PerformAutoResize(PerformAutoSizeType type) { PerformAutoResize(); }
        public void PerformAutoResize(PerformAutoSizeType type, bool includeHeader) { PerformAutoResize(); }
        public void Swap(UltraGridColumn other)
        {
            int p = Header.VisiblePosition; Header.VisiblePosition = other.Header.VisiblePosition; other.Header.VisiblePosition = p;
        }
        public override string ToString() { return Key; }
    }

    public class SortedColumnsCollection : IEnumerable<UltraGridColumn>, IEnumerable
    {
        private readonly List<UltraGridColumn> columns = new List<UltraGridColumn>();
        internal readonly List<UltraGridColumn> GroupBy = new List<UltraGridColumn>();
        private readonly UltraGridBand band;
        internal SortedColumnsCollection(UltraGridBand band) { this.band = band; }
        public int Count { get { return columns.Count; } }
        public UltraGridColumn this[int i] { get { return columns[i]; } }
        public UltraGridColumn Add(string key, bool descending) { return Add(band.Columns[key], descending, false); }
        public UltraGridColumn Add(string key, bool descending, bool groupBy) { return Add(band.Columns[key], descending, groupBy); }
        public UltraGridColumn Add(UltraGridColumn column, bool descending) { return Add(column, descending, false); }
        public UltraGridColumn Add(UltraGridColumn column, bool descending, bool groupBy)
        {
            columns.Remove(column);
            GroupBy.Remove(column);
            if (groupBy) GroupBy.Add(column);
            column.SortIndicator = descending ? SortIndicator.Descending : SortIndicator.Ascending;
            columns.Add(column);
            band.Layout?.Grid?.ApplySorting();
            return column;
        }
        public void Remove(UltraGridColumn column) { columns.Remove(column); GroupBy.Remove(column); column.SortIndicator = SortIndicator.None; band.Layout?.Grid?.ApplySorting(); }
        public void Clear() { foreach (UltraGridColumn c in columns) c.SortIndicator = SortIndicator.None; columns.Clear(); GroupBy.Clear(); }
        public bool Exists(string key) { return columns.Any(c => c.Key == key); }
        public int IndexOf(string key) { return columns.FindIndex(c => c.Key == key); }
        public int IndexOf(UltraGridColumn c) { return columns.IndexOf(c); }
        public UltraGridColumn GetItem(int index) { return index >= 0 && index < columns.Count ? columns[index] : null; }
        public void RefreshSort(bool regroup) { band.Layout?.Grid?.ApplySorting(); }
        public IEnumerator<UltraGridColumn> GetEnumerator() { return columns.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return columns.GetEnumerator(); }
    }

    #endregion

    #region Filters and summaries

    public class FilterCondition
    {
        public FilterCondition() { }
        public FilterCondition(FilterComparisionOperator op, object value) { ComparisionOperator = op; CompareValue = value; }
        public FilterCondition(UltraGridColumn column, FilterComparisionOperator op, object value) : this(op, value) { Column = column; }
        public FilterComparisionOperator ComparisionOperator { get; set; }
        public object CompareValue { get; set; }
        public UltraGridColumn Column { get; set; }

        public virtual bool MeetsCriteria(UltraGridRow row)
        {
            object v = Column == null ? null : row.Cells[Column].Value;
            string s = v == null ? "" : v.ToString(), cs = CompareValue == null ? "" : CompareValue.ToString();
            int cmp = Compare(v, CompareValue);
            switch (ComparisionOperator)
            {
                case FilterComparisionOperator.Equals: return cmp == 0;
                case FilterComparisionOperator.NotEquals: return cmp != 0;
                case FilterComparisionOperator.LessThan: return cmp < 0;
                case FilterComparisionOperator.LessThanOrEqualTo: return cmp <= 0;
                case FilterComparisionOperator.GreaterThan: return cmp > 0;
                case FilterComparisionOperator.GreaterThanOrEqualTo: return cmp >= 0;
                case FilterComparisionOperator.StartsWith: return s.StartsWith(cs, StringComparison.CurrentCultureIgnoreCase);
                case FilterComparisionOperator.DoesNotStartWith: return !s.StartsWith(cs, StringComparison.CurrentCultureIgnoreCase);
                case FilterComparisionOperator.EndsWith: return s.EndsWith(cs, StringComparison.CurrentCultureIgnoreCase);
                case FilterComparisionOperator.DoesNotEndWith: return !s.EndsWith(cs, StringComparison.CurrentCultureIgnoreCase);
                case FilterComparisionOperator.Contains: case FilterComparisionOperator.Like: return s.IndexOf(cs, StringComparison.CurrentCultureIgnoreCase) >= 0;
                case FilterComparisionOperator.DoesNotContain: case FilterComparisionOperator.NotLike: return s.IndexOf(cs, StringComparison.CurrentCultureIgnoreCase) < 0;
                case FilterComparisionOperator.Match: return System.Text.RegularExpressions.Regex.IsMatch(s, cs);
                case FilterComparisionOperator.DoesNotMatch: return !System.Text.RegularExpressions.Regex.IsMatch(s, cs);
                default: return true;
            }
        }

        internal static int Compare(object a, object b)
        {
            if (a == null || a is DBNull) return b == null || b is DBNull ? 0 : -1;
            if (b == null || b is DBNull) return 1;
            if (a.GetType() != b.GetType() && a is IConvertible && b is IConvertible)
                try { b = Convert.ChangeType(b, a.GetType()); } catch { return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture); }
            if (a is IComparable ca) try { return ca.CompareTo(b); } catch (ArgumentException) { }
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }
    }

    public class FilterConditionsCollection : List<FilterCondition>
    {
        private readonly ColumnFilter owner;
        internal FilterConditionsCollection(ColumnFilter owner) { this.owner = owner; }
        public FilterCondition Add(FilterComparisionOperator op, object value)
        {
            FilterCondition c = new FilterCondition(owner.Column, op, value); base.Add(c); owner.Changed(); return c;
        }
        public new FilterCondition Add(FilterCondition c) { if (c.Column == null) c.Column = owner.Column; base.Add(c); owner.Changed(); return c; }
        public new void Clear() { base.Clear(); owner.Changed(); }
    }

    public class ColumnFilter
    {
        public ColumnFilter(UltraGridColumn column) { Column = column; FilterConditions = new FilterConditionsCollection(this); }
        public UltraGridColumn Column { get; }
        public FilterConditionsCollection FilterConditions { get; }
        public FilterLogicalOperator LogicalOperator { get; set; }
        public void ClearFilterConditions() { FilterConditions.Clear(); }
        internal void Changed() { Column.Band?.Layout?.Grid?.RebuildDisplay(); }
        internal bool Passes(UltraGridRow row)
        {
            if (FilterConditions.Count == 0) return true;
            return LogicalOperator == FilterLogicalOperator.And ? FilterConditions.All(c => c.MeetsCriteria(row)) : FilterConditions.Any(c => c.MeetsCriteria(row));
        }
    }

    public class ColumnFiltersCollection : IEnumerable<ColumnFilter>, IEnumerable
    {
        private readonly Dictionary<UltraGridColumn, ColumnFilter> filters = new Dictionary<UltraGridColumn, ColumnFilter>();
        private readonly UltraGridBand band;
        internal ColumnFiltersCollection(UltraGridBand band) { this.band = band; }
        public ColumnFilter this[UltraGridColumn column] { get { if (!filters.TryGetValue(column, out ColumnFilter f)) filters[column] = f = new ColumnFilter(column); return f; } }
        public ColumnFilter this[string key] { get { return this[band.Columns[key]]; } }
        public ColumnFilter this[int index] { get { return this[band.Columns[index]]; } }
        public int Count { get { return filters.Count; } }
        public FilterLogicalOperator LogicalOperator { get; set; }
        public void ClearAllFilters() { foreach (ColumnFilter f in filters.Values) f.FilterConditions.Clear(); }
        internal bool Passes(UltraGridRow row) { return filters.Values.All(f => f.Passes(row)); }
        public IEnumerator<ColumnFilter> GetEnumerator() { return filters.Values.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return filters.Values.GetEnumerator(); }
    }

    public interface ICustomSummaryCalculator
    {
        void BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows);
        void AggregateCustomSummary(SummarySettings summarySettings, UltraGridRow row);
        object EndCustomSummary(SummarySettings summarySettings, RowsCollection rows);
    }

    public class SummarySettings
    {
        public string Key { get; set; }
        public SummaryType SummaryType { get; set; }
        public ICustomSummaryCalculator CustomSummaryCalculator { get; set; }
        public UltraGridColumn SourceColumn { get; set; }
        public UltraGridColumn SummaryPositionColumn { get; set; }
        public SummaryPosition SummaryPosition { get; set; }
        public string DisplayFormat { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public SummaryDisplayAreas SummaryDisplayArea { get; set; }
        public bool Hidden { get; set; }
    }

    public class SummarySettingsCollection : List<SummarySettings>
    {
        private readonly UltraGridBand band;
        internal SummarySettingsCollection(UltraGridBand band) { this.band = band; }
        public SummarySettings Add(string key, SummaryType type, ICustomSummaryCalculator calc, UltraGridColumn source, SummaryPosition pos, UltraGridColumn posColumn)
        {
            SummarySettings s = new SummarySettings { Key = key, SummaryType = type, CustomSummaryCalculator = calc, SourceColumn = source, SummaryPosition = pos, SummaryPositionColumn = posColumn };
            base.Add(s); return s;
        }
        public SummarySettings Add(SummaryType type, UltraGridColumn source) { SummarySettings s = new SummarySettings { SummaryType = type, SourceColumn = source }; base.Add(s); return s; }
        public SummarySettings this[string key] { get { return Find(s => s.Key == key); } }
    }

    #endregion

    #region Rows and cells

    /// <summary>A row: one item of the bound list.</summary>
    public class UltraGridRow
    {
        internal UltraGridBase Grid;
        public RowsCollection ParentCollection { get; internal set; }
        private CellsCollection cells;
        private ChildBandsCollection childBands;
        private bool hidden, expanded;

        internal UltraGridRow(UltraGridBase grid, UltraGridBand band, object listObject, RowsCollection parent)
        {
            Grid = grid; Band = band; ListObject = listObject; ParentCollection = parent;
        }

        public object ListObject { get; internal set; }
        public UltraGridBand Band { get; internal set; }
        public int Index { get { return ParentCollection == null ? -1 : ParentCollection.IndexOf(this); } }
        public int ListIndex { get { return Index; } }
        public int VisibleIndex { get { return Grid == null ? -1 : Grid.DisplayIndexOf(this); } }
        public UltraGridRow ParentRow { get { return ParentCollection?.ParentRow ?? GroupByParent(); } }

        // The stand-in shows no group-by rows: a data row of a band grouped by columns (SortedColumns added with groupBy)
        // has the group of its values as its parent, as in the real grid (its rows: the rows of that group).
        private UltraGridRow GroupByParent()
        {
            List<UltraGridColumn> by = Band?.SortedColumns.GroupBy;
            if (by == null || by.Count == 0 || IsGroupByRow || ParentCollection == null) return null;
            UltraGridColumn column = by[by.Count - 1];
            var group = new UltraGridGroupByRow(Grid, Band) { Column = column, Value = GetCellValue(column) };
            group.Rows = new RowsCollection(Grid, Band, ParentCollection.Where(r => by.All(c => Equals(r.GetCellValue(c), GetCellValue(c)))).Select(r => r.ListObject).ToList(), group);
            return group;
        }
        public RowsCollection ParentCollectionObj { get { return ParentCollection; } }
        public bool Activated { get { return IsActiveRow; } set { if (value) Activate(); } }
        public CellsCollection Cells { get { return cells ?? (cells = new CellsCollection(this)); } }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance CellAppearance { get; set; } = new Appearance();
        public Appearance RowSelectorAppearance { get; set; } = new Appearance();
        public Activation Activation { get; set; }
        public string Description { get; set; }
        public object Tag { get; set; }
        public string ToolTipText { get; set; }
        public int Height { get; set; }
        public virtual bool IsGroupByRow { get { return false; } }
        public bool IsAddRow { get { return false; } }
        public bool IsTemplateAddRow { get { return false; } }
        public bool IsFilterRow { get { return false; } }
        public bool IsDataRow { get { return true; } }
        public bool IsActiveRow { get { return Grid != null && Grid.ActiveRow == this; } }
        public bool IsFilteredOut { get { return !Band.ColumnFilters.Passes(this); } }
        public bool Hidden { get { return hidden; } set { if (hidden != value) { hidden = value; Grid?.RebuildDisplay(); } } }
        public bool HiddenResolved { get { return hidden || IsFilteredOut; } }
        public bool Expanded { get { return expanded; } set { if (expanded != value) { expanded = value; Grid?.OnRowExpansion(this, value); } } }
        public bool IsExpanded { get { return expanded; } }
        public bool IsExpandable { get { return HasChild(); } }
        // a combo's row: selecting it selects it in the combo
        public bool Selected
        {
            get { return Grid != null ? Grid.IsRowSelected(this) : ParentCollection?.Combo != null && ParentCollection.Combo.SelectedRow == this; }
            set { if (Grid != null) Grid.SelectRow(this, value); else if (value && ParentCollection?.Combo != null) ParentCollection.Combo.SelectedRow = this; }
        }
        public ChildBandsCollection ChildBands { get { return childBands ?? (childBands = new ChildBandsCollection(this)); } }

        public bool HasChild() { return HasChild(false); }
        public bool HasChild(bool excludeHidden) { return ChildBands.Cast<UltraGridChildBand>().Any(cb => cb.Rows.Count > 0); }
        public bool HasChild(UltraGridBand band) { return ChildBands.Cast<UltraGridChildBand>().Any(cb => cb.Band == band && cb.Rows.Count > 0); }
        public UltraGridRow GetChild(ChildRow which) { UltraGridChildBand cb = ChildBands.Cast<UltraGridChildBand>().FirstOrDefault(b => b.Rows.Count > 0); return cb == null ? null : (which == ChildRow.Last ? cb.Rows[cb.Rows.Count - 1] : cb.Rows[0]); }
        public bool HasNextSibling() { return ParentCollection != null && Index < ParentCollection.Count - 1; }
        public bool HasPrevSibling() { return Index > 0; }
        public UltraGridRow GetSibling(SiblingRow which)
        {
            int i = Index; if (ParentCollection == null) return null;
            int j = which == SiblingRow.First ? 0 : which == SiblingRow.Last ? ParentCollection.Count - 1 : which == SiblingRow.Next ? i + 1 : i - 1;
            return j >= 0 && j < ParentCollection.Count ? ParentCollection[j] : null;
        }

        public bool Activate() { if (Grid != null) Grid.ActiveRow = this; return true; }
        public bool Update() { return true; }
        public void CancelUpdate() { }
        public bool Delete() { return Delete(true); }
        public bool Delete(bool displayPrompt)
        {
            if (ParentCollection?.List is IList l && !l.IsReadOnly && !l.IsFixedSize) { l.Remove(ListObject); Grid?.ReloadRows(); return true; }
            return false;
        }
        public void Refresh() { Refresh(RefreshRow.RefreshDisplay); }
        public void Refresh(RefreshRow action)
        {
            if (action != RefreshRow.RefreshDisplay) Grid?.FireInitializeRow(this, true);
            Grid?.InvalidateRow(this);
        }
        public void ExpandAll() { Expanded = true; foreach (UltraGridChildBand cb in ChildBands) cb.Rows.ExpandAll(true); }
        public void CollapseAll() { Expanded = false; }
        public object GetCellValue(UltraGridColumn column) { return Cells[column].Value; }
        public string GetCellText(UltraGridColumn column) { return Cells[column].Text; }
        public object GetCellValue(string key) { return Cells[key].Value; }
        public void PerformAutoSize() { }
        public int GetNestingLevel() { int n = 0; for (UltraGridRow p = ParentRow; p != null; p = p.ParentRow) n++; return n; }

        internal void ClearChildren() { childBands = null; }
    }

    public enum ChildRow { First, Last }
    public enum SiblingRow { First, Last, Next, Previous }

    public class UltraGridGroupByRow : UltraGridRow
    {
        internal UltraGridGroupByRow(UltraGridBase grid, UltraGridBand band) : base(grid, band, null, null) { }
        public override bool IsGroupByRow { get { return true; } }
        public object Value { get; set; }
        public UltraGridColumn Column { get; set; }
        public RowsCollection Rows { get; internal set; }
    }

    public class UltraGridChildBand
    {
        internal UltraGridChildBand(UltraGridRow parentRow, UltraGridBand band, RowsCollection rows) { ParentRow = parentRow; Band = band; Rows = rows; }
        public UltraGridRow ParentRow { get; }
        public UltraGridBand Band { get; }
        public RowsCollection Rows { get; }
        public string Key { get { return Band.Key; } }
    }

    public class ChildBandsCollection : IEnumerable
    {
        private readonly List<UltraGridChildBand> list = new List<UltraGridChildBand>();
        internal ChildBandsCollection(UltraGridRow row)
        {
            UltraGridBase grid = row.Grid;
            if (grid == null || row.ListObject == null) return;
            foreach (UltraGridBand b in grid.DisplayLayout.Bands)
            {
                if (b.ParentIndex != row.Band.Index || b.ChildProperty == null) continue;
                IList childList = null;
                try { childList = ListBindingHelper.GetList(b.ChildProperty.GetValue(row.ListObject)) as IList; } catch { }
                list.Add(new UltraGridChildBand(row, b, new RowsCollection(grid, b, childList, row)));
            }
        }
        public int Count { get { return list.Count; } }
        public UltraGridChildBand this[int index] { get { return list[index]; } }
        public UltraGridChildBand this[string key] { get { return list.FirstOrDefault(c => c.Band.Key == key); } }
        public UltraGridChildBand this[UltraGridBand band] { get { return list.FirstOrDefault(c => c.Band == band); } }
        public UltraGridChildBand FirstRow { get { return list.FirstOrDefault(); } }
        public bool Exists(string key) { return list.Any(c => c.Band.Key == key); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>The rows of one list (the bound list, or a child list under a parent row).</summary>
    public class RowsCollection : IEnumerable<UltraGridRow>, IEnumerable
    {
        private readonly List<UltraGridRow> rows = new List<UltraGridRow>();
        internal readonly UltraGridBase Grid;
        internal UltraCombo Combo;
        internal IList List;

        internal RowsCollection(UltraGridBase grid, UltraGridBand band, IList list, UltraGridRow parentRow)
        {
            Grid = grid; Band = band; List = list; ParentRow = parentRow;
            Load(null);
        }

        public UltraGridBand Band { get; }
        public UltraGridRow ParentRow { get; }
        public int Count { get { return rows.Count; } }
        public UltraGridRow this[int index] { get { return rows[index]; } }
        public int IndexOf(UltraGridRow row) { return rows.IndexOf(row); }
        public bool Contains(UltraGridRow row) { return rows.Contains(row); }
        public UltraGridRow[] All { get { return rows.ToArray(); } }
        public int VisibleRowCount { get { return rows.Count(r => !r.HiddenResolved); } }
        public int FilteredInRowCount { get { return rows.Count(r => !r.IsFilteredOut); } }
        public bool IsGroupByRows { get { return false; } }
        public UltraGridRow[] GetFilteredInNonGroupByRows() { return rows.Where(r => !r.IsFilteredOut).ToArray(); }
        public UltraGridRow[] GetFilteredOutNonGroupByRows() { return rows.Where(r => r.IsFilteredOut).ToArray(); }
        public UltraGridRow[] GetAllNonGroupByRows() { return rows.ToArray(); }
        public UltraGridRow GetRowWithListIndex(int index) { return index >= 0 && index < rows.Count ? rows[index] : null; }
        public UltraGridRow GetRowAtVisibleIndex(int index) { return Grid?.DisplayRowAt(index); }

        /// <summary>(Re)creates the rows from the list, keeping the row objects of items still there.</summary>
        internal List<UltraGridRow> Load(IList previousOrder)
        {
            Dictionary<object, UltraGridRow> old = new Dictionary<object, UltraGridRow>(ReferenceComparer.Instance);
            foreach (UltraGridRow r in rows) if (r.ListObject != null && !old.ContainsKey(r.ListObject)) old[r.ListObject] = r;
            rows.Clear();
            List<UltraGridRow> created = new List<UltraGridRow>();
            if (List == null) return created;
            foreach (object item in List)
            {
                if (item != null && old.TryGetValue(item, out UltraGridRow r)) { old.Remove(item); r.ClearChildren(); }
                else { r = new UltraGridRow(Grid, Band, item, this); created.Add(r); }
                rows.Add(r);
            }
            Sort();
            return created;
        }

        internal void Sort()
        {
            if (Band.SortedColumns.Count == 0) return;
            List<UltraGridColumn> sorted = Band.SortedColumns.ToList();
            List<UltraGridRow> copy = rows.ToList();
            copy.Sort((a, b) =>
            {
                foreach (UltraGridColumn c in sorted)
                {
                    int r = c.SortComparer != null ? c.SortComparer.Compare(a.Cells[c], b.Cells[c]) : FilterCondition.Compare(a.Cells[c].Value, b.Cells[c].Value);
                    if (c.SortIndicator == SortIndicator.Descending) r = -r;
                    if (r != 0) return r;
                }
                return rows.IndexOf(a).CompareTo(rows.IndexOf(b));
            });
            rows.Clear(); rows.AddRange(copy);
        }

        internal IEnumerable<UltraGridRow> GetAllDescendants()
        {
            foreach (UltraGridRow r in rows)
            {
                yield return r;
                foreach (UltraGridChildBand cb in r.ChildBands) foreach (UltraGridRow c in cb.Rows.GetAllDescendants()) yield return c;
            }
        }

        public void Refresh(RefreshRow action) { Refresh(action, false); }
        public void Refresh(RefreshRow action, bool recursive)
        {
            if (Grid == null) return;
            if (action == RefreshRow.ReloadData) { Grid.ReloadRows(); return; }
            if (action == RefreshRow.FireInitializeRow) foreach (UltraGridRow r in rows.ToList()) Grid.FireInitializeRow(r, true);
            Grid.RebuildDisplay();
        }
        public void ExpandAll(bool recursive) { foreach (UltraGridRow r in rows) { r.Expanded = true; if (recursive) foreach (UltraGridChildBand cb in r.ChildBands) cb.Rows.ExpandAll(true); } }
        public void CollapseAll(bool recursive) { foreach (UltraGridRow r in rows) r.Expanded = false; }
        public void Move(UltraGridRow row, int newIndex)
        {
            rows.Remove(row); rows.Insert(Math.Max(0, Math.Min(newIndex, rows.Count)), row);
            if (List != null && !List.IsFixedSize && !List.IsReadOnly) { List.Remove(row.ListObject); List.Insert(Math.Min(newIndex, List.Count), row.ListObject); }
            Grid?.RebuildDisplay();
        }
        public IEnumerator<UltraGridRow> GetEnumerator() { return rows.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return rows.GetEnumerator(); }
    }

    internal sealed class ReferenceComparer : IEqualityComparer<object>
    {
        public static readonly ReferenceComparer Instance = new ReferenceComparer();
        public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
        public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
    }

    /// <summary>The one column of a list of plain values (strings, numbers): the item itself.</summary>
    internal sealed class ValuePropertyDescriptor : PropertyDescriptor
    {
        private readonly Type type;
        internal ValuePropertyDescriptor(Type type) : base("Value", null) { this.type = type; }
        public override Type ComponentType { get { return typeof(object); } }
        public override Type PropertyType { get { return type; } }
        public override bool IsReadOnly { get { return true; } }
        public override object GetValue(object component) { return component; }
        public override void SetValue(object component, object value) { }
        public override bool CanResetValue(object component) { return false; }
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) { return false; }
    }

    /// <summary>One value of a row: read from and written to the list item's property.</summary>
    public class UltraGridCell
    {
        private object unboundValue;
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column) { Row = row; Column = column; }
        public UltraGridRow Row { get; }
        public UltraGridColumn Column { get; }
        public UltraGridBand Band { get { return Row.Band; } }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ButtonAppearance { get; set; } = new Appearance();
        public Appearance SelectedAppearance { get; set; } = new Appearance();
        public Activation Activation { get; set; }
        public string ToolTipText { get; set; }
        public object Tag { get; set; }
        public bool Hidden { get; set; }
        public ColumnStyle Style { get; set; }
        public IValueList ValueList { get; set; }
        public EmbeddableEditorBase Editor { get; set; }
        public EmbeddableEditorBase EditorResolved { get { return Editor ?? Column.Editor; } }
        public IValueList ValueListResolved { get { return ValueList ?? Column.ValueList; } }
        public void Dispose() { }
        public Component EditorComponent { get; set; }
        public bool IsInEditMode { get { return Row.Grid != null && Row.Grid.IsCurrentCellInEditMode && Row.Grid.ActiveCell == this; } }
        public bool DataChanged { get; internal set; }
        public object OriginalValue { get; internal set; }
        public bool Selected
        {
            get { return Row.Grid != null && Row.Grid.IsCellSelected(this); }
            set { Row.Grid?.SelectCell(this, value); }
        }
        public bool IsActiveCell { get { return Row.Grid?.ActiveCell == this; } }
        public bool Activated { get { return IsActiveCell; } set { if (value) Activate(); else if (IsActiveCell && Row.Grid != null) Row.Grid.ActiveRow = Row; } }

        public object Value
        {
            get
            {
                if (Column.Property != null && Row.ListObject != null)
                {
                    try { return Column.Property.GetValue(Row.ListObject); } catch { return null; }
                }
                return unboundValue ?? Column.DefaultCellValue;
            }
            set
            {
                OriginalValue = Value;
                if (Column.Property != null && Row.ListObject != null && !Column.Property.IsReadOnly)
                    Column.Property.SetValue(Row.ListObject, ConvertTo(value, Column.Property.PropertyType));
                else unboundValue = value != null && Column.DataType != typeof(string) ? ConvertTo(value, Column.DataType) : value; // as the column's type (a CheckState in a bool column)
                DataChanged = true;
                Row.Grid?.InvalidateRow(Row);
            }
        }

        /// <summary>The shown text: value list text, or the value formatted with the column's Format.</summary>
        public string Text
        {
            get
            {
                object v = Value;
                if ((ValueList ?? Column.ValueList) is IValueList vl) return vl.GetText(v);
                if (v == null || v is DBNull) return Column.NullText ?? "";
                if (!string.IsNullOrEmpty(Column.Format) && v is IFormattable f) return f.ToString(Column.Format, Column.FormatInfo);
                return v.ToString();
            }
        }

        internal static object ConvertTo(object value, Type type)
        {
            if (value == null || value is DBNull) return type.IsValueType && System.Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            Type t = System.Nullable.GetUnderlyingType(type) ?? type;
            if (t.IsEnum) return value is string s ? Enum.Parse(t, s) : Enum.ToObject(t, value);
            try { return Convert.ChangeType(value, t); } catch { return TypeDescriptor.GetConverter(t).ConvertFrom(value); }
        }

        public bool Activate() { if (Row.Grid != null) Row.Grid.ActiveCell = this; return true; }
        public void SelectAll() { }
        public void Refresh() { Row.Grid?.InvalidateRow(Row); }
        public void SetValue(object value, bool storeInUndo) { Value = value; }
        public UIElement GetUIElement() { return new UIElement(Row.Grid, Rectangle.Empty, this, Row, Column); }
        public override string ToString() { return Text; }
    }

    public class CellsCollection : IEnumerable<UltraGridCell>, IEnumerable
    {
        private readonly UltraGridRow row;
        private readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();
        internal CellsCollection(UltraGridRow row) { this.row = row; }
        public int Count { get { return row.Band.Columns.Count; } }
        public UltraGridCell this[UltraGridColumn column]
        {
            get { if (!cells.TryGetValue(column, out UltraGridCell c)) cells[column] = c = new UltraGridCell(row, column); return c; }
        }
        public UltraGridCell this[string key] { get { return this[row.Band.Columns[key]]; } }
        public UltraGridCell this[int index] { get { return this[row.Band.Columns[index]]; } }
        public bool Exists(string key) { return row.Band.Columns.Exists(key); }
        public IEnumerator<UltraGridCell> GetEnumerator() { foreach (UltraGridColumn c in row.Band.Columns) yield return this[c]; }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SelectedRowsCollection : IEnumerable<UltraGridRow>, IEnumerable
    {
        private readonly List<UltraGridRow> rows;
        internal SelectedRowsCollection(IEnumerable<UltraGridRow> rows) { this.rows = rows.ToList(); }
        public int Count { get { return rows.Count; } }
        public UltraGridRow this[int index] { get { return rows[index]; } }
        public UltraGridRow[] All { get { return rows.ToArray(); } }
        public bool Contains(UltraGridRow r) { return rows.Contains(r); }
        public void Clear() { foreach (UltraGridRow r in rows.ToList()) r.Selected = false; rows.Clear(); }
        public void Add(UltraGridRow r) { r.Selected = true; if (!rows.Contains(r)) rows.Add(r); }
        public void AddRange(UltraGridRow[] range) { foreach (UltraGridRow r in range) Add(r); }
        public void Remove(UltraGridRow r) { r.Selected = false; rows.Remove(r); }
        public void Sort() { rows.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex)); }
        public IEnumerator<UltraGridRow> GetEnumerator() { return rows.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return rows.GetEnumerator(); }
    }

    public class SelectedCellsCollection : List<UltraGridCell>
    {
        public UltraGridCell[] All { get { return ToArray(); } }
    }

    public class SelectedColsCollection : List<ColumnHeader> { }

    /// <summary>What is selected in the grid (rows, cells, column headers).</summary>
    public class Selected
    {
        private readonly UltraGridBase grid;
        private readonly IEnumerable<UltraGridRow> fixedRows;
        internal Selected(UltraGridBase grid) { this.grid = grid; }
        public Selected() { }
        internal Selected(IEnumerable<UltraGridRow> rows) { fixedRows = rows.ToList(); }
        public SelectedRowsCollection Rows { get { return new SelectedRowsCollection(fixedRows ?? (grid == null ? Enumerable.Empty<UltraGridRow>() : grid.GetSelectedRows())); } }
        public SelectedCellsCollection Cells
        {
            get { SelectedCellsCollection c = new SelectedCellsCollection(); if (grid != null) c.AddRange(grid.GetSelectedCells()); return c; }
        }
        public SelectedColsCollection Columns { get; } = new SelectedColsCollection();
    }

    #endregion

    #region Event arguments

    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row, bool reInitialize) { Row = row; ReInitialize = reInitialize; }
        public UltraGridRow Row { get; }
        public bool ReInitialize { get; }
    }
    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
        public UltraGridLayout Layout { get; }
    }
    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

    public class InitializeGroupByRowEventArgs : EventArgs
    {
        public InitializeGroupByRowEventArgs(UltraGridGroupByRow row, bool reInitialize) { Row = row; ReInitialize = reInitialize; }
        public UltraGridGroupByRow Row { get; }
        public bool ReInitialize { get; }
    }
    public delegate void InitializeGroupByRowEventHandler(object sender, InitializeGroupByRowEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }
    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public class CancelableCellEventArgs : CancelEventArgs
    {
        public CancelableCellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }
    public delegate void CancelableCellEventHandler(object sender, CancelableCellEventArgs e);

    public class BeforeCellUpdateEventArgs : CancelEventArgs
    {
        public BeforeCellUpdateEventArgs(UltraGridCell cell, object newValue) { Cell = cell; NewValue = newValue; }
        public UltraGridCell Cell { get; }
        public object NewValue { get; }
    }
    public delegate void BeforeCellUpdateEventHandler(object sender, BeforeCellUpdateEventArgs e);

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; }
    }
    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class CancelableRowEventArgs : CancelEventArgs
    {
        public CancelableRowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; }
    }
    public delegate void CancelableRowEventHandler(object sender, CancelableRowEventArgs e);

    public class DoubleClickRowEventArgs : EventArgs
    {
        public DoubleClickRowEventArgs(UltraGridRow row, RowArea area) { Row = row; RowArea = area; }
        public UltraGridRow Row { get; }
        public RowArea RowArea { get; }
    }
    public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);

    public class DoubleClickCellEventArgs : EventArgs
    {
        public DoubleClickCellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }
    public delegate void DoubleClickCellEventHandler(object sender, DoubleClickCellEventArgs e);

    public class ClickCellEventArgs : EventArgs
    {
        public ClickCellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }
    public delegate void ClickCellEventHandler(object sender, ClickCellEventArgs e);

    public class AfterSelectChangeEventArgs : EventArgs
    {
        public AfterSelectChangeEventArgs(Type type) { Type = type; }
        public Type Type { get; }
    }
    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

    public class BeforeSelectChangeEventArgs : CancelEventArgs
    {
        public BeforeSelectChangeEventArgs(Type type, Selected newSelections) { Type = type; NewSelections = newSelections; }
        public Type Type { get; }
        public Selected NewSelections { get; }
    }
    public delegate void BeforeSelectChangeEventHandler(object sender, BeforeSelectChangeEventArgs e);

    public class BandEventArgs : EventArgs
    {
        public BandEventArgs(UltraGridBand band) { Band = band; }
        public UltraGridBand Band { get; }
    }
    public delegate void BandEventHandler(object sender, BandEventArgs e);

    public class BeforeSortChangeEventArgs : CancelEventArgs
    {
        public BeforeSortChangeEventArgs(UltraGridBand band, SortedColumnsCollection sortedColumns) { Band = band; SortedColumns = sortedColumns; }
        public UltraGridBand Band { get; }
        public SortedColumnsCollection SortedColumns { get; }
        public bool ProcessMode { get; set; }
    }
    public delegate void BeforeSortChangeEventHandler(object sender, BeforeSortChangeEventArgs e);

    public class AfterColPosChangedEventArgs : EventArgs
    {
        public AfterColPosChangedEventArgs(ColumnHeader[] headers) { ColumnHeaders = headers; }
        public AfterColPosChangedEventArgs(PosChanged posChanged, ColumnHeader[] headers) : this(headers) { PosChanged = posChanged; }
        public PosChanged PosChanged { get; }
        public ColumnHeader[] ColumnHeaders { get; }
    }
    public delegate void AfterColPosChangedEventHandler(object sender, AfterColPosChangedEventArgs e);

    public class BeforeRowsDeletedEventArgs : CancelEventArgs
    {
        public BeforeRowsDeletedEventArgs(UltraGridRow[] rows, bool displayPromptMsg) { Rows = rows; DisplayPromptMsg = displayPromptMsg; }
        public UltraGridRow[] Rows { get; }
        public bool DisplayPromptMsg { get; set; }
    }
    public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);

    public class FilterRowEventArgs : EventArgs
    {
        public FilterRowEventArgs(UltraGridRow row, bool filteredOut) { Row = row; RowFilteredOut = filteredOut; }
        public UltraGridRow Row { get; }
        public bool RowFilteredOut { get; set; }
    }
    public delegate void FilterRowEventHandler(object sender, FilterRowEventArgs e);

    public class RowSelectedEventArgs : EventArgs
    {
        public RowSelectedEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; }
    }
    public delegate void RowSelectedEventHandler(object sender, RowSelectedEventArgs e);

    public class SelectionDragEventArgs : CancelEventArgs { }
    public delegate void SelectionDragEventHandler(object sender, CancelEventArgs e);

    #endregion

    #region Controls

    /// <summary>The grid (and combo) common part: a DataGridView in virtual mode over the bound list.</summary>
    public class UltraGridBase : DataGridView, ISupportInitialize
    {
        private object dataSource;
        private string dataMember = "";
        private RowsCollection rows;
        private List<UltraGridRow> display = new List<UltraGridRow>();
        private bool suppressEvents, bound, initializing;
        private List<string> boundShape;
        private UltraGridRow activeRow;
        private IBindingList watchedList;

        public UltraGridBase()
        {
            DisplayLayout = new UltraGridLayout(this);
            VirtualMode = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BackgroundColor = SystemColors.Window;
            RowHeadersWidth = 24;
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public UltraGridLayout DisplayLayout { get; }
        public new object DataSource { get { return dataSource; } set { SetDataBinding(value, dataMember); } }
        public new string DataMember { get { return dataMember; } set { SetDataBinding(dataSource, value); } }
        public DataSourceUpdateMode DataSourceUpdateMode { get; set; }
        public UpdateMode UpdateMode { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public bool SyncWithCurrencyManager { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public IUIElementCreationFilter CreationFilter { get; set; }
        public IUIElementDrawFilter DrawFilter { get; set; }
        public object ImageList { get; set; }
        public bool UpdateDataOnLostFocus { get; set; }
        public string StyleLibraryName { get; set; }
        public string StyleSetName { get; set; }
        public new UIElementBorderStyle BorderStyle { get { return DisplayLayout.BorderStyle; } set { DisplayLayout.BorderStyle = value; } }
        internal IList BoundList { get; private set; }

        /// <summary>The rows of the first band.</summary>
        public new RowsCollection Rows { get { return rows ?? (rows = new RowsCollection(this, DisplayLayout.Bands[0], null, null)); } }

        public event InitializeLayoutEventHandler InitializeLayout;
        public event InitializeRowEventHandler InitializeRow;

        public void SetDataBinding(object source, string member) { SetDataBinding(source, member, false); }
        public void SetDataBinding(object source, string member, bool hideNewColumns) { SetDataBinding(source, member, hideNewColumns, false); }
        public void SetDataBinding(object source, string member, bool hideNewColumns, bool hideNewBands)
        {
            dataSource = source; dataMember = member ?? "";
            if (!initializing) Bind(hideNewColumns);
        }

        public void DataBind() { Bind(false); }
        public void ResetDataSource() { SetDataBinding(null, null); }
        public void UpdateData() { EndEdit(); }
        public void BeginUpdate() { suppressEvents = true; SuspendLayout(); }
        public void EndUpdate() { EndUpdate(true); }
        public void EndUpdate(bool invalidate) { suppressEvents = false; ResumeLayout(); if (invalidate) ReloadRows(); } // re-reads the rows (and child rows) the update changed
        /// <summary>The designer's layout (bands, columns) is complete at EndInit: binding waits for it.</summary>
        public virtual void BeginInit() { initializing = true; }
        public virtual void EndInit() { initializing = false; if (dataSource != null) Bind(false); }

        private void Bind(bool hideNewColumns)
        {
            if (watchedList != null) { watchedList.ListChanged -= OnListChanged; watchedList = null; }
            IList list = null;
            if (dataSource != null)
            {
                string member = dataMember == "" && dataSource is IListSource ls && ls.ContainsListCollection ? ListBindingHelper.GetListItemProperties(dataSource).Cast<PropertyDescriptor>().Select(p => p.Name).FirstOrDefault() ?? "" : dataMember; // a DataSet: its first table
                try { list = ListBindingHelper.GetList(dataSource, member) as IList; } catch { list = null; }
                if (list == null && ListBindingHelper.GetList(dataSource) is IEnumerable en && !(en is string)) list = en.Cast<object>().ToList();
            }
            BoundList = list;
            BuildBands(list, hideNewColumns);
            bound = true;
            InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(DisplayLayout));
            rows = new RowsCollection(this, DisplayLayout.Bands[0], list, null);
            if (list is IBindingList bl) { watchedList = bl; bl.ListChanged += OnListChanged; }
            RebuildColumns();
            foreach (UltraGridRow r in rows.ToList()) FireInitializeRow(r, false);
            RebuildDisplay();
        }

        private void BuildBands(IList list, bool hideNewColumns)
        {
            UltraGridBand band0 = DisplayLayout.Bands[0];
            PropertyDescriptorCollection props = list == null ? (dataSource == null ? null : ListBindingHelper.GetListItemProperties(dataSource, dataMember, null)) : ListBindingHelper.GetListItemProperties(list);
            if (props == null) return;
            Type itemType = list == null ? null : ListBindingHelper.GetListItemType(list);
            if (itemType == typeof(string) || (itemType != null && itemType.IsPrimitive)) props = new PropertyDescriptorCollection(new PropertyDescriptor[] { new ValuePropertyDescriptor(itemType) });
            List<string> shape = props.Cast<PropertyDescriptor>().Select(p => p.Name).ToList();
            if (boundShape != null && !boundShape.All(shape.Contains)) { DisplayLayout.Bands.Clear(); band0 = DisplayLayout.Bands[0]; }
            boundShape = shape;
            AddColumns(band0, props, hideNewColumns, 0, new PropertyDescriptor[0]);
        }

        private void AddColumns(UltraGridBand band, PropertyDescriptorCollection props, bool hide, int depth, PropertyDescriptor[] path)
        {
            foreach (UltraGridColumn c in band.Columns) c.Property = null;
            foreach (PropertyDescriptor pd in props)
            {
                bool isList = typeof(IList).IsAssignableFrom(pd.PropertyType) || typeof(IListSource).IsAssignableFrom(pd.PropertyType) || (typeof(IEnumerable).IsAssignableFrom(pd.PropertyType) && pd.PropertyType != typeof(string) && pd.PropertyType.IsGenericType && !pd.PropertyType.IsArray);
                if (isList && pd.PropertyType != typeof(byte[]))
                {
                    if (depth >= 3) continue;
                    UltraGridBand child = DisplayLayout.Bands.FirstOrDefault(b => b.Key == pd.Name && b.ParentIndex == band.Index);
                    if (child == null)
                    {
                        child = DisplayLayout.Bands.FirstOrDefault(b => b.ChildProperty == null && b.Index > band.Index && b.ParentIndex == band.Index);
                        if (child == null) { DisplayLayout.Bands.AddBand(child = new UltraGridBand(pd.Name, band.Index)); }
                        child.Key = pd.Name;
                    }
                    child.ChildProperty = pd;
                    if (band.Columns.Exists(pd.Name)) band.Columns[pd.Name].Hidden = true; // a child list shows as a band, not a column
                    Type itemType = ItemTypeOf(pd.PropertyType);
                    PropertyDescriptor[] childPath = path.Concat(new[] { pd }).ToArray();
                    PropertyDescriptorCollection childProps = itemType != null ? TypeDescriptor.GetProperties(itemType) : BoundList is ITypedList typed ? typed.GetItemProperties(childPath) : null; // a DataSet relation: the child table's columns
                    if (childProps != null) AddColumns(child, childProps, hide, depth + 1, childPath);
                    continue;
                }
                UltraGridColumn col = band.Columns.FirstOrDefault(c => string.Equals(c.Key, pd.Name, StringComparison.OrdinalIgnoreCase));
                if (col == null) { col = new UltraGridColumn(pd.Name); band.Columns.AddColumn(col); if (hide) col.Hidden = true; }
                col.Property = pd;
                if (pd.DisplayName != pd.Name && col.Header.Caption == col.Key) col.Header.Caption = pd.DisplayName;
            }
        }

        /// <summary>The item type of a list type (T of IList&lt;T&gt;/IEnumerable&lt;T&gt;, an array's element, the indexer's type).</summary>
        private static Type ItemTypeOf(Type listType)
        {
            if (listType.IsArray) return listType.GetElementType();
            foreach (Type i in new[] { listType }.Concat(listType.GetInterfaces()))
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)) return i.GetGenericArguments()[0];
            PropertyInfo indexer = listType.GetProperties().FirstOrDefault(p => p.Name == "Item" && p.GetIndexParameters().Length == 1 && p.GetIndexParameters()[0].ParameterType == typeof(int));
            return indexer == null || indexer.PropertyType == typeof(object) ? null : indexer.PropertyType;
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            // a change from another thread runs on the grid's own thread; a grid whose handle is gone (its window closed) leaves it and reloads its rows when it gets a handle again
            if (InvokeRequired) { if (IsHandleCreated) BeginInvoke((Action)(() => OnListChanged(sender, e))); return; }
            if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < BoundList.Count)
            {
                object item = BoundList[e.NewIndex];
                UltraGridRow r = Rows.FirstOrDefault(x => ReferenceEquals(x.ListObject, item));
                if (r != null) { r.ClearChildren(); FireInitializeRow(r, true); RebuildDisplay(); return; }
            }
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted || e.ListChangedType == ListChangedType.PropertyDescriptorChanged) { Bind(false); return; }
            ReloadRows();
        }

        /// <summary>Re-reads the bound list into rows (new rows get InitializeRow).</summary>
        internal void ReloadRows()
        {
            if (rows == null) return;
            List<UltraGridRow> created = rows.Load(null);
            foreach (UltraGridRow r in created) FireInitializeRow(r, false);
            RebuildDisplay();
        }

        internal void FireInitializeRow(UltraGridRow row, bool reInitialize)
        {
            InitializeRow?.Invoke(this, new InitializeRowEventArgs(row, reInitialize));
        }

        internal void ApplySorting()
        {
            if (rows == null) return;
            rows.Sort();
            foreach (UltraGridRow r in rows) if (r.Expanded) foreach (UltraGridChildBand cb in r.ChildBands) cb.Rows.Sort();
            RebuildDisplay();
        }

        internal void OnRowExpansion(UltraGridRow row, bool expanded)
        {
            RebuildDisplay();
            if (expanded) OnAfterRowExpanded(row); else OnAfterRowCollapsed(row);
        }
        protected virtual void OnAfterRowExpanded(UltraGridRow row) { }
        protected virtual void OnAfterRowCollapsed(UltraGridRow row) { }

        private List<UltraGridColumn> shownColumns = new List<UltraGridColumn>();

        /// <summary>Lays the DataGridView's columns out from the first band's visible columns.</summary>
        internal void RebuildColumns()
        {
            if (!bound) return;
            UltraGridBand band = DisplayLayout.Bands[0];
            List<UltraGridColumn> cols = band.Columns.Where(c => !c.Hidden).OrderBy(c => c.Header.VisiblePosition).ThenBy(c => c.Index).ToList();
            bool same = cols.SequenceEqual(shownColumns) && base.Columns.Count == cols.Count;
            if (!same)
            {
                base.Columns.Clear();
                foreach (UltraGridColumn c in cols)
                {
                    Type t = c.DataType;
                    DataGridViewColumn dc = (c.Style == ColumnStyle.CheckBox || t == typeof(bool) || t == typeof(bool?)) ? new DataGridViewCheckBoxColumn()
                        : typeof(Image).IsAssignableFrom(t) ? new DataGridViewImageColumn()
                        : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                    dc.Name = c.Key;
                    dc.Tag = c;
                    base.Columns.Add(dc);
                }
                shownColumns = cols;
                RebuildDisplay(); // clearing the columns cleared the rows
            }
            bool anySort = DisplayLayout.Override.HeaderClickAction == HeaderClickAction.SortMulti || DisplayLayout.Override.HeaderClickAction == HeaderClickAction.SortSingle
                || band.Override.HeaderClickAction == HeaderClickAction.SortMulti || band.Override.HeaderClickAction == HeaderClickAction.SortSingle;
            AutoFitStyle fit = DisplayLayout.AutoFitStyle;
            for (int i = 0; i < base.Columns.Count; i++)
            {
                DataGridViewColumn dc = base.Columns[i];
                UltraGridColumn c = (UltraGridColumn)dc.Tag;
                dc.HeaderText = c.Header.Caption;
                if (c.Width > 0) dc.Width = c.Width;
                dc.SortMode = anySort ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.NotSortable;
                dc.ReadOnly = !IsEditable(c);
                dc.AutoSizeMode = fit == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnMode.Fill
                    : (fit == AutoFitStyle.ExtendLastColumn && i == base.Columns.Count - 1) ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.NotSet;
                c.Header.Appearance.ApplyTo(dc.HeaderCell.Style, Font);
                dc.HeaderCell.SortGlyphDirection = c.SortIndicator == SortIndicator.Ascending ? System.Windows.Forms.SortOrder.Ascending : c.SortIndicator == SortIndicator.Descending ? System.Windows.Forms.SortOrder.Descending : System.Windows.Forms.SortOrder.None;
            }
            ColumnHeadersVisible = band.ColHeadersVisible;
            RowHeadersVisible = DisplayLayout.Override.RowSelectors != DefaultableBoolean.False && band.Override.RowSelectors != DefaultableBoolean.False;
            SelectType st = band.Override.SelectTypeRow != SelectType.Default ? band.Override.SelectTypeRow : DisplayLayout.Override.SelectTypeRow;
            MultiSelect = st != SelectType.Single && st != SelectType.SingleAutoDrag && st != SelectType.None;
            CellClickAction cca = band.Override.CellClickAction != CellClickAction.Default ? band.Override.CellClickAction : DisplayLayout.Override.CellClickAction;
            SelectionMode = cca == CellClickAction.CellSelect || cca == CellClickAction.Edit || cca == CellClickAction.EditAndSelectText ? DataGridViewSelectionMode.RowHeaderSelect : DataGridViewSelectionMode.FullRowSelect;
            DisplayLayout.Appearance.ApplyTo(DefaultCellStyle, Font);
            if (!DisplayLayout.Appearance.BackColor.IsEmpty) BackgroundColor = DisplayLayout.Appearance.BackColor;
            Invalidate();
        }

        private bool IsEditable(UltraGridColumn c)
        {
            UltraGridOverride o = DisplayLayout.Override, bo = c.Band.Override;
            if (o.AllowUpdate == DefaultableBoolean.False || bo.AllowUpdate == DefaultableBoolean.False) return false;
            if (c.CellActivation == Activation.NoEdit || c.CellActivation == Activation.Disabled || c.CellActivation == Activation.ActivateOnly) return false;
            CellClickAction a = c.CellClickAction != CellClickAction.Default ? c.CellClickAction : bo.CellClickAction != CellClickAction.Default ? bo.CellClickAction : o.CellClickAction;
            if (a == CellClickAction.RowSelect || a == CellClickAction.CellSelect) return false;
            return c.Property == null || !c.Property.IsReadOnly;
        }

        /// <summary>Recomputes which rows are shown (hidden, filtered, expanded children) and refreshes the view.</summary>
        internal void RebuildDisplay()
        {
            if (!bound || rows == null) return;
            List<UltraGridRow> selected = GetSelectedRows().ToList();
            UltraGridRow active = activeRow;
            List<UltraGridRow> list = new List<UltraGridRow>();
            AddDisplayRows(rows, list);
            bool old = suppressEvents; suppressEvents = true;
            try
            {
                display = base.Columns.Count > 0 ? list : new List<UltraGridRow>(); // a DataGridView holds no rows without columns
                if (base.RowCount != display.Count) { base.Rows.Clear(); base.RowCount = display.Count; }
                ClearSelection();
                foreach (UltraGridRow r in selected) { int i = display.IndexOf(r); if (i >= 0) base.Rows[i].Selected = true; }
                int ai = active == null ? -1 : display.IndexOf(active);
                if (ai >= 0 && base.Columns.Count > 0 && (CurrentCell == null || CurrentCell.RowIndex != ai)) { try { CurrentCell = base.Rows[ai].Cells[FirstVisibleColumnIndex()]; base.Rows[ai].Selected = selected.Contains(active) || SelectionMode == DataGridViewSelectionMode.FullRowSelect; } catch (InvalidOperationException) { } }
                else if (ai < 0 && selected.Count == 0 && CurrentCell != null) { try { CurrentCell = null; } catch (InvalidOperationException) { } }
                activeRow = ai >= 0 ? active : null;
            }
            finally { suppressEvents = old; }
            for (int i = 0; i < display.Count; i++) base.Rows[i].HeaderCell.Value = display[i].HasChild() ? (display[i].Expanded ? "-" : "+") : null;
            Invalidate();
        }

        private int FirstVisibleColumnIndex() { for (int i = 0; i < base.Columns.Count; i++) if (base.Columns[i].Visible) return i; return 0; }

        private void AddDisplayRows(RowsCollection rc, List<UltraGridRow> list)
        {
            if (rc.Band.Hidden) return;
            foreach (UltraGridRow r in rc)
            {
                if (r.Hidden || r.IsFilteredOut) continue;
                list.Add(r);
                if (r.Expanded) foreach (UltraGridChildBand cb in r.ChildBands) AddDisplayRows(cb.Rows, list);
            }
        }

        internal int DisplayIndexOf(UltraGridRow row) { return display.IndexOf(row); }
        internal UltraGridRow DisplayRowAt(int index) { return index >= 0 && index < display.Count ? display[index] : null; }
        internal void InvalidateRow(UltraGridRow row) { int i = display.IndexOf(row); if (i >= 0 && i < base.RowCount) InvalidateRow(i); }
        internal void AutoResizeColumn(UltraGridColumn c) { foreach (DataGridViewColumn dc in base.Columns) if (dc.Tag == c) AutoResizeColumn(dc.Index, DataGridViewAutoSizeColumnMode.AllCells); }

        internal UltraGridCell CellAt(int rowIndex, int colIndex)
        {
            UltraGridRow r = DisplayRowAt(rowIndex);
            if (r == null || colIndex < 0 || colIndex >= base.Columns.Count) return null;
            UltraGridColumn c = (UltraGridColumn)base.Columns[colIndex].Tag;
            if (r.Band != c.Band)
            {
                // a child row: show its own visible columns in order under the first band's headers
                List<UltraGridColumn> own = r.Band.Columns.Where(x => !x.Hidden).OrderBy(x => x.Header.VisiblePosition).ToList();
                return colIndex < own.Count ? r.Cells[own[colIndex]] : null;
            }
            return r.Cells[c];
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null) { e.Value = null; return; }
            if (base.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) { object v = cell.Value; e.Value = v is bool ? v : false; }
            else if (base.Columns[e.ColumnIndex] is DataGridViewImageColumn) e.Value = cell.Value as Image;
            else e.Value = cell.Text;
        }

        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValuePushed(e);
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null) return;
            object newValue = e.Value;
            IValueList vl = cell.ValueListResolved;
            if (vl != null && e.Value is string s)
            {
                newValue = vl.GetValue(s) ?? s;
                vl.SelectedItemIndex = vl is ValueList list ? Array.FindIndex(list.ValueListItems.All, i => i.DisplayText == s) : vl is UltraCombo combo ? combo.FindStringExact(s) : -1;
            }
            BeforeCellUpdateEventArgs be = new BeforeCellUpdateEventArgs(cell, newValue);
            OnBeforeCellUpdate(be);
            if (be.Cancel) return;
            try { cell.Value = newValue; }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException || ex is OverflowException) { return; }
            if (vl != null) OnCellChange(new CellEventArgs(cell)); // a choice from a list counts as changed once made
            OnAfterCellUpdate(new CellEventArgs(cell));
        }

        protected virtual void OnBeforeCellUpdate(BeforeCellUpdateEventArgs e) { }
        protected virtual void OnAfterCellUpdate(CellEventArgs e) { }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null) return;
            UltraGridRow row = cell.Row;
            UltraGridOverride o = DisplayLayout.Override, bo = row.Band.Override;
            o.RowAppearance.ApplyTo(e.CellStyle, Font);
            bo.RowAppearance.ApplyTo(e.CellStyle, Font);
            if (e.RowIndex % 2 == 1) { o.RowAlternateAppearance.ApplyTo(e.CellStyle, Font); bo.RowAlternateAppearance.ApplyTo(e.CellStyle, Font); }
            o.CellAppearance.ApplyTo(e.CellStyle, Font);
            bo.CellAppearance.ApplyTo(e.CellStyle, Font);
            cell.Column.CellAppearance.ApplyTo(e.CellStyle, Font);
            row.Appearance.ApplyTo(e.CellStyle, Font);
            row.CellAppearance.ApplyTo(e.CellStyle, Font);
            cell.Appearance.ApplyTo(e.CellStyle, Font);
            if (row.Band.Index > 0 && e.ColumnIndex == FirstVisibleColumnIndex()) e.CellStyle.Padding = new Padding(16 * row.GetNestingLevel(), 0, 0, 0);
            if (!o.SelectedRowAppearance.BackColor.IsEmpty) e.CellStyle.SelectionBackColor = o.SelectedRowAppearance.BackColor;
            if (!o.ActiveRowAppearance.BackColor.IsEmpty && row == activeRow) e.CellStyle.SelectionBackColor = o.ActiveRowAppearance.BackColor;
            if (!o.ActiveRowAppearance.ForeColor.IsEmpty && row == activeRow) e.CellStyle.SelectionForeColor = o.ActiveRowAppearance.ForeColor;
            string tip = cell.ToolTipText ?? row.ToolTipText;
            if (tip != null) base.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = tip;
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.RowIndex == -1 && e.ColumnIndex >= 0 && CreationFilter != null) { PaintHeaderElements(e); return; }
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || base.Columns[e.ColumnIndex] is DataGridViewImageColumn) return;
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null) return;
            Image img = cell.Appearance.GetImage(ImageList as ImageList) ?? cell.Row.Appearance.GetImage(ImageList as ImageList) ?? cell.Column.CellAppearance.GetImage(ImageList as ImageList);
            if (img == null && cell.EditorResolved is EditorWithCombo combo && combo.HasButtonsLeft) img = combo.ButtonsLeft[0].Appearance.GetImage(ImageList as ImageList);
            if (img == null) return;
            e.PaintBackground(e.ClipBounds, true);
            bool sel = (e.State & DataGridViewElementStates.Selected) != 0;
            using (Brush back = new SolidBrush(sel ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor)) e.Graphics.FillRectangle(back, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width - 1, e.CellBounds.Height - 1); // the selection's colour under its text
            int size = Math.Min(16, e.CellBounds.Height - 2);
            e.Graphics.DrawImage(img, e.CellBounds.X + 2, e.CellBounds.Y + (e.CellBounds.Height - size) / 2, size, size);
            Rectangle textRect = new Rectangle(e.CellBounds.X + size + 4, e.CellBounds.Y, e.CellBounds.Width - size - 4, e.CellBounds.Height);
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font ?? Font, textRect, sel ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            e.Handled = true;
        }

        // a column header is made as it is drawn: the creation filter adds its elements to it, and a check box element draws, left of the caption
        private void PaintHeaderElements(DataGridViewCellPaintingEventArgs e)
        {
            HeaderUIElement header = new HeaderUIElement(new UIElement(this, ClientRectangle, DisplayLayout), (UltraGridColumn)base.Columns[e.ColumnIndex].Tag) { Control = this, Rect = e.CellBounds };
            CreationFilter.AfterCreateChildElements(header);
            CheckBoxUIElement box = header.ChildElements.OfType<CheckBoxUIElement>().FirstOrDefault();
            if (box == null) return;
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
            ControlPaint.DrawCheckBox(e.Graphics, new Rectangle(box.Rect.X + (box.Rect.Width - 13) / 2, box.Rect.Y + (box.Rect.Height - 13) / 2, 13, 13), box.CheckState == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal);
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font ?? Font, new Rectangle(box.Rect.Right, e.CellBounds.Y, e.CellBounds.Right - box.Rect.Right, e.CellBounds.Height), e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            e.Handled = true;
        }

        protected override void OnCurrentCellDirtyStateChanged(EventArgs e)
        {
            base.OnCurrentCellDirtyStateChanged(e);
            if (IsCurrentCellDirty && CurrentCell is DataGridViewCheckBoxCell) CommitEdit(DataGridViewDataErrorContexts.Commit);
            UltraGridCell cell = CurrentCell == null ? null : CellAt(CurrentCell.RowIndex, CurrentCell.ColumnIndex);
            if (cell != null && IsCurrentCellDirty && cell.ValueListResolved == null) OnCellChange(new CellEventArgs(cell));
        }
        protected virtual void OnCellChange(CellEventArgs e) { }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e) { e.Cancel = true; }

        private List<UltraGridRow> lastSelection = new List<UltraGridRow>();

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (suppressEvents) return;
            List<UltraGridRow> now = GetSelectedRows().ToList();
            if (now.SequenceEqual(lastSelection)) return;
            BeforeSelectChangeEventArgs be = new BeforeSelectChangeEventArgs(typeof(UltraGridRow), new Selected(now));
            OnBeforeSelectChange(be);
            if (be.Cancel)
            {
                suppressEvents = true;
                try { ClearSelection(); foreach (UltraGridRow r in lastSelection) { int i = display.IndexOf(r); if (i >= 0) base.Rows[i].Selected = true; } }
                finally { suppressEvents = false; }
                return;
            }
            lastSelection = now;
            OnAfterSelectChange(new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
        }
        protected virtual void OnBeforeSelectChange(BeforeSelectChangeEventArgs e) { }
        protected virtual void OnAfterSelectChange(AfterSelectChangeEventArgs e) { }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (suppressEvents) return;
            UltraGridRow r = CurrentCell == null ? null : DisplayRowAt(CurrentCell.RowIndex);
            if (r != activeRow) { activeRow = r; OnAfterRowActivate(EventArgs.Empty); }
        }
        protected virtual void OnAfterRowActivate(EventArgs e) { }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            UltraGridRow r = DisplayRowAt(e.RowIndex);
            if (r == null) return;
            if (e.ColumnIndex < 0 && r.HasChild()) return;
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell != null) OnDoubleClickCell(new DoubleClickCellEventArgs(cell));
            OnDoubleClickRow(new DoubleClickRowEventArgs(r, e.ColumnIndex < 0 ? RowArea.RowSelector : RowArea.Cell));
        }
        protected virtual void OnDoubleClickRow(DoubleClickRowEventArgs e) { }
        protected virtual void OnDoubleClickCell(DoubleClickCellEventArgs e) { }

        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell != null) OnClickCell(new ClickCellEventArgs(cell));
        }
        protected virtual void OnClickCell(ClickCellEventArgs e) { }

        protected override void OnRowHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnRowHeaderMouseClick(e);
            UltraGridRow r = DisplayRowAt(e.RowIndex);
            if (r != null && r.HasChild()) r.Expanded = !r.Expanded;
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            if (e.ColumnIndex < 0 || base.Columns[e.ColumnIndex].SortMode != DataGridViewColumnSortMode.Programmatic) return;
            UltraGridColumn c = (UltraGridColumn)base.Columns[e.ColumnIndex].Tag;
            UltraGridBand band = c.Band;
            BeforeSortChangeEventArgs be = new BeforeSortChangeEventArgs(band, band.SortedColumns);
            OnBeforeSortChange(be);
            if (be.Cancel) return;
            bool desc = c.SortIndicator == SortIndicator.Ascending;
            if ((ModifierKeys & Keys.Shift) == 0 || DisplayLayout.Override.HeaderClickAction != HeaderClickAction.SortMulti) band.SortedColumns.Clear();
            band.SortedColumns.Add(c, desc);
            RebuildColumns();
            OnAfterSortChange(new BandEventArgs(band));
        }
        protected virtual void OnBeforeSortChange(BeforeSortChangeEventArgs e) { }
        protected virtual void OnAfterSortChange(BandEventArgs e) { }

        internal IEnumerable<UltraGridRow> GetSelectedRows()
        {
            HashSet<int> idx = new HashSet<int>();
            foreach (DataGridViewRow r in SelectedRows) idx.Add(r.Index);
            if (SelectionMode != DataGridViewSelectionMode.FullRowSelect) foreach (DataGridViewCell c in SelectedCells) if (c.OwningColumn != null && c.OwningColumn.Index == (CurrentCell?.ColumnIndex ?? -2) && SelectedCells.Count == 1) idx.Add(c.RowIndex);
            return idx.OrderBy(i => i).Select(DisplayRowAt).Where(r => r != null);
        }

        internal IEnumerable<UltraGridCell> GetSelectedCells()
        {
            foreach (DataGridViewCell c in SelectedCells) { UltraGridCell uc = CellAt(c.RowIndex, c.ColumnIndex); if (uc != null) yield return uc; }
        }

        internal bool IsRowSelected(UltraGridRow row) { int i = display.IndexOf(row); return i >= 0 && i < base.RowCount && base.Rows[i].Selected; }
        internal void SelectRow(UltraGridRow row, bool value) { int i = display.IndexOf(row); if (i >= 0 && i < base.RowCount) base.Rows[i].Selected = value; }
        internal bool IsCellSelected(UltraGridCell cell)
        {
            int i = display.IndexOf(cell.Row);
            foreach (DataGridViewColumn dc in base.Columns) if (dc.Tag == cell.Column && i >= 0) return base.Rows[i].Cells[dc.Index].Selected;
            return false;
        }
        internal void SelectCell(UltraGridCell cell, bool value)
        {
            int i = display.IndexOf(cell.Row);
            foreach (DataGridViewColumn dc in base.Columns) if (dc.Tag == cell.Column && i >= 0) base.Rows[i].Cells[dc.Index].Selected = value;
        }

        /// <summary>The active (current) row.</summary>
        public UltraGridRow ActiveRow
        {
            get { return activeRow; }
            set
            {
                activeRow = value;
                int i = value == null ? -1 : display.IndexOf(value);
                List<UltraGridRow> selected = GetSelectedRows().ToList();
                bool old = suppressEvents; suppressEvents = true;
                try
                {
                    if (i >= 0 && base.Columns.Count > 0) CurrentCell = base.Rows[i].Cells[FirstVisibleColumnIndex()];
                    else if (value == null) CurrentCell = null;
                    // activating a row doesn't select it (the real grid's row.Selected = true then raises the select change events)
                    if (SelectionMode == DataGridViewSelectionMode.FullRowSelect) { ClearSelection(); foreach (UltraGridRow r in selected) SelectRow(r, true); }
                }
                catch (InvalidOperationException) { }
                finally { suppressEvents = old; }
                if (!suppressEvents) OnAfterRowActivate(EventArgs.Empty);
            }
        }

        public UltraGridCell ActiveCell
        {
            get { return CurrentCell == null ? null : CellAt(CurrentCell.RowIndex, CurrentCell.ColumnIndex); }
            set
            {
                if (value == null) { ActiveRow = null; return; }
                int i = display.IndexOf(value.Row);
                foreach (DataGridViewColumn dc in base.Columns) if (dc.Tag == value.Column && i >= 0) { try { CurrentCell = base.Rows[i].Cells[dc.Index]; } catch (InvalidOperationException) { } }
                activeRow = value.Row;
            }
        }

        public UltraGridRow ActiveRowScrollRegionFirstRow { get { return DisplayRowAt(FirstDisplayedScrollingRowIndex); } }

        /// <summary>What lies under a point: a row, a cell, a column header.</summary>
        public UIElement UIElement
        {
            get { return new UIElement(this, ClientRectangle, DisplayLayout) { HitTest = HitTestElement }; }
        }

        private UIElement HitTestElement(Point p)
        {
            HitTestInfo hit = HitTest(p.X, p.Y);
            UIElement root = new UIElement(this, ClientRectangle, DisplayLayout);
            if (hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader)
            {
                UltraGridRow r = DisplayRowAt(hit.RowIndex);
                UltraGridCell c = CellAt(hit.RowIndex, hit.ColumnIndex);
                UIElement rowEl = new RowUIElement(root) { Control = this, Rect = GetRowDisplayRectangle(hit.RowIndex, false) };
                rowEl.AddContext(r);
                if (c == null) return rowEl;
                UIElement cellEl = new CellUIElement(rowEl) { Control = this, Rect = GetCellDisplayRectangle(hit.ColumnIndex, hit.RowIndex, false) };
                cellEl.AddContext(c); cellEl.AddContext(c.Column);
                return new EditorWithTextUIElement(cellEl) { Control = this, Rect = cellEl.Rect, Text = c.Text };
            }
            if (hit.Type == DataGridViewHitTestType.ColumnHeader && hit.ColumnIndex >= 0)
            {
                UltraGridColumn col = (UltraGridColumn)base.Columns[hit.ColumnIndex].Tag;
                return new HeaderUIElement(root, col) { Control = this, Rect = GetColumnDisplayRectangle(hit.ColumnIndex, false) };
            }
            return new RowColRegionIntersectionUIElement(root) { Control = this, Rect = ClientRectangle };
        }

        public UltraGridRow GetRow(ChildRow which) { return rows == null || rows.Count == 0 ? null : which == ChildRow.First ? rows[0] : rows[rows.Count - 1]; }
        public bool PerformAction(UltraGridAction action)
        {
            if (action == UltraGridAction.ExitEditMode) return EndEdit();
            if (action == UltraGridAction.EnterEditMode) return BeginEdit(true);
            if (action == UltraGridAction.CommitRow) return EndEdit();
            int i = activeRow == null ? -1 : display.IndexOf(activeRow);
            if (action == UltraGridAction.NextRow && i + 1 < display.Count) { ActiveRow = display[i + 1]; return true; }
            if (action == UltraGridAction.PrevRow && i > 0) { ActiveRow = display[i - 1]; return true; }
            if (action == UltraGridAction.FirstRowInBand && display.Count > 0) { ActiveRow = display[0]; return true; }
            if (action == UltraGridAction.LastRowInBand && display.Count > 0) { ActiveRow = display[display.Count - 1]; return true; }
            return false;
        }
        public void DeleteSelectedRows() { DeleteSelectedRows(true); }
        public void DeleteSelectedRows(bool displayPrompt) { foreach (UltraGridRow r in GetSelectedRows().ToList()) r.Delete(false); }
        public void Print() { }
        public void PrintPreview() { }
        public void ResetDisplayLayout() { }
        public void ResetText() { Text = ""; }
        // as a list change: from another thread it runs on the grid's own thread, and not at all while the grid's handle is gone
        public new void Refresh() { if (InvokeRequired) { if (IsHandleCreated) BeginInvoke((Action)Refresh); return; } if (rows != null) ReloadRows(); base.Refresh(); }
        // a grid whose handle is made again (a dialog shown again) shows the rows its list has now
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); ReloadRows(); }
        // a disposed grid lets go of its list (a list that outlives the grid's window no longer reaches it)
        protected override void Dispose(bool disposing) { if (disposing && watchedList != null) { watchedList.ListChanged -= OnListChanged; watchedList = null; } base.Dispose(disposing); }

        public new Selected Selected { get { return new Selected(this); } }
    }

    public class HeaderUIElement : UIElement
    {
        public HeaderUIElement(UIElement parent, UltraGridColumn column) : base(parent) { AddContext(column); AddContext(column.Header); Column = column; }
        public UltraGridColumn Column { get; }
        public ColumnHeader Header { get { return Column.Header; } }
    }

    public class RowColRegionIntersectionUIElement : UIElement
    {
        public RowColRegionIntersectionUIElement(UIElement parent) : base(parent) { }
    }

    public class RowUIElement : UIElement { public RowUIElement(UIElement parent) : base(parent) { } }
    public class CellUIElement : UIElement
    {
        public CellUIElement(UIElement parent) : base(parent) { }
        public UltraGridCell Cell { get { return GetContext(typeof(UltraGridCell)) as UltraGridCell; } }
        public UltraGridColumn Column { get { return Cell?.Column; } }
        public UltraGridRow Row { get { return Cell?.Row; } }
    }

    /// <summary>The grid control, raising the events the views handle.</summary>
    public class UltraGrid : UltraGridBase
    {
        public event CellEventHandler CellChange;
        public event CellEventHandler AfterCellUpdate;
        public event CellEventHandler ClickCellButton;
        public event CellEventHandler AfterCellActivate;
        public event EventHandler AfterExitEditMode;
        public event CancelEventHandler BeforeEnterEditMode;
        public event CancelEventHandler BeforeExitEditMode;
        public event BeforeCellUpdateEventHandler BeforeCellUpdate;
        public event CancelableCellEventHandler BeforeCellActivate;
        public event DoubleClickRowEventHandler DoubleClickRow;
        public event DoubleClickCellEventHandler DoubleClickCell;
        public event ClickCellEventHandler ClickCell;
        public event AfterSelectChangeEventHandler AfterSelectChange;
        public event BeforeSelectChangeEventHandler BeforeSelectChange;
        public event BeforeSortChangeEventHandler BeforeSortChange;
        public event BandEventHandler AfterSortChange;
        public event RowEventHandler AfterRowUpdate;
        public event RowEventHandler AfterRowExpanded;
        public event RowEventHandler AfterRowCollapsed;
        public event CancelableRowEventHandler BeforeRowExpanded;
        public event CancelableRowEventHandler BeforeRowActivate;
        public event EventHandler AfterRowActivate;
        public event InitializeGroupByRowEventHandler InitializeGroupByRow;
        public event FilterRowEventHandler FilterRow;
        public event AfterColPosChangedEventHandler AfterColPosChanged;
        public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
        public event UIElementEventHandler MouseEnterElement;
        public event UIElementEventHandler MouseLeaveElement;
        public event CancelEventHandler SelectionDrag;
        public event EventHandler AfterRowsDeleted;

        protected override void OnCellChange(CellEventArgs e) { CellChange?.Invoke(this, e); }
        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e) { base.OnColumnWidthChanged(e); OnColPosChanged(PosChanged.Sized, e.Column); }
        protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e) { base.OnColumnDisplayIndexChanged(e); OnColPosChanged(PosChanged.Moved, e.Column); }
        private void OnColPosChanged(PosChanged how, DataGridViewColumn dc)
        {
            if (dc.Tag is UltraGridColumn c) AfterColPosChanged?.Invoke(this, new AfterColPosChangedEventArgs(how, new[] { c.Header }));
        }
        protected override void OnBeforeCellUpdate(BeforeCellUpdateEventArgs e) { BeforeCellUpdate?.Invoke(this, e); }
        protected override void OnAfterCellUpdate(CellEventArgs e) { AfterCellUpdate?.Invoke(this, e); AfterRowUpdate?.Invoke(this, new RowEventArgs(e.Cell.Row)); }
        protected override void OnDoubleClickRow(DoubleClickRowEventArgs e) { DoubleClickRow?.Invoke(this, e); }
        protected override void OnDoubleClickCell(DoubleClickCellEventArgs e) { DoubleClickCell?.Invoke(this, e); }
        protected override void OnClickCell(ClickCellEventArgs e)
        {
            ClickCell?.Invoke(this, e);
            if (e.Cell.Column.Style == ColumnStyle.Button || e.Cell.Column.Style == ColumnStyle.EditButton) ClickCellButton?.Invoke(this, new CellEventArgs(e.Cell));
        }
        protected override void OnAfterSelectChange(AfterSelectChangeEventArgs e) { AfterSelectChange?.Invoke(this, e); }
        protected override void OnBeforeSelectChange(BeforeSelectChangeEventArgs e) { BeforeSelectChange?.Invoke(this, e); }
        protected override void OnBeforeSortChange(BeforeSortChangeEventArgs e) { BeforeSortChange?.Invoke(this, e); }
        protected override void OnAfterSortChange(BandEventArgs e) { AfterSortChange?.Invoke(this, e); }
        protected override void OnAfterRowActivate(EventArgs e) { AfterRowActivate?.Invoke(this, e); }
        protected override void OnAfterRowExpanded(UltraGridRow row) { AfterRowExpanded?.Invoke(this, new RowEventArgs(row)); }
        protected override void OnAfterRowCollapsed(UltraGridRow row) { AfterRowCollapsed?.Invoke(this, new RowEventArgs(row)); }
        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            base.OnCellBeginEdit(e);
            CancelEventArgs ce = new CancelEventArgs();
            BeforeEnterEditMode?.Invoke(this, ce);
            e.Cancel = ce.Cancel;
        }
        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            base.OnCellEndEdit(e);
            CellAt(e.RowIndex, e.ColumnIndex)?.EditorResolved.ExitEditMode();
            AfterExitEditMode?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The cell's editor takes the editing box; a value list offers its texts as the box's suggestions.</summary>
        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);
            if (CurrentCell == null) return;
            UltraGridCell cell = CellAt(CurrentCell.RowIndex, CurrentCell.ColumnIndex);
            if (cell == null) return;
            cell.EditorResolved.EnterEditMode(EditorElement(cell, CurrentCell.RowIndex, CurrentCell.ColumnIndex), e.Control);
            if (e.Control is TextBox box)
            {
                IValueList vl = cell.ValueListResolved;
                box.AutoCompleteMode = vl == null ? System.Windows.Forms.AutoCompleteMode.None : System.Windows.Forms.AutoCompleteMode.SuggestAppend;
                if (vl == null) return;
                AutoCompleteStringCollection texts = new AutoCompleteStringCollection();
                if (vl is ValueList list) foreach (ValueListItem i in list.ValueListItems) texts.Add(i.DisplayText);
                else if (vl is UltraCombo combo) foreach (object i in combo.Items) texts.Add(i.ToString());
                box.AutoCompleteCustomSource = texts;
                box.AutoCompleteSource = AutoCompleteSource.CustomSource;
            }
        }

        /// <summary>A click on the left of a cell whose editor has left buttons clicks the first of them.</summary>
        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            UltraGridCell cell = e.RowIndex < 0 || e.ColumnIndex < 0 ? null : CellAt(e.RowIndex, e.ColumnIndex);
            if (cell != null && cell.EditorResolved is EditorWithCombo combo && combo.HasButtonsLeft && e.X < 18 && combo.ButtonsLeft[0] is Infragistics.Win.UltraWinEditors.EditorButton button)
            {
                combo.ElementBeingEdited = EditorElement(cell, e.RowIndex, e.ColumnIndex);
                button.PerformClick(cell);
            }
        }

        /// <summary>The editor's element of a cell (its OwnerContext the cell's element).</summary>
        private EditorWithTextUIElement EditorElement(UltraGridCell cell, int rowIndex, int colIndex)
        {
            UIElement cellEl = new CellUIElement(null) { Control = this, Rect = GetCellDisplayRectangle(colIndex, rowIndex, false) };
            cellEl.AddContext(cell); cellEl.AddContext(cell.Column);
            return new EditorWithTextUIElement(cellEl) { Control = this, Rect = cellEl.Rect };
        }
    }

    /// <summary>A drop-down list whose items are the rows of a bound list (a ComboBox underneath).</summary>
    public class UltraCombo : ComboBox, ISupportInitialize, IValueList
    {
        private object dataSource;
        private string dataMember;
        private IList list;

        public UltraCombo()
        {
            DisplayLayout = new UltraGridLayout();
            base.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public new UltraComboStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? UltraComboStyle.DropDownList : UltraComboStyle.DropDown; }
            set { base.DropDownStyle = value == UltraComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public new Infragistics.Win.AutoCompleteMode AutoCompleteMode
        {
            get { return base.AutoCompleteMode == System.Windows.Forms.AutoCompleteMode.None ? Infragistics.Win.AutoCompleteMode.None : (Infragistics.Win.AutoCompleteMode)Enum.Parse(typeof(Infragistics.Win.AutoCompleteMode), base.AutoCompleteMode.ToString()); }
            set { base.AutoCompleteMode = value == Infragistics.Win.AutoCompleteMode.Default ? System.Windows.Forms.AutoCompleteMode.None : (System.Windows.Forms.AutoCompleteMode)Enum.Parse(typeof(System.Windows.Forms.AutoCompleteMode), value.ToString()); }
        }

        /// <summary>The width of the drop-down list; 0 makes it as wide as the combo.</summary>
        public new int DropDownWidth
        {
            get { return base.DropDownWidth; }
            set { base.DropDownWidth = value > 0 ? value : Width; }
        }

        public UltraGridLayout DisplayLayout { get; }
        public new object DataSource { get { return dataSource; } set { SetDataBinding(value, dataMember); } }
        public new string DataMember { get { return dataMember; } set { dataMember = value; } }
        public new string DisplayMember { get; set; }
        public new string ValueMember { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public DefaultableBoolean AutoSuggestFilterMode { get; set; }
        public bool ReadOnly { get { return !Enabled; } set { Enabled = !value; } }
        public string NullText { get; set; }
        public ShowInkButton ShowInkButton { get; set; }
        public DropDownSearchMethod DropDownSearchMethod { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        /// <summary>The case typed letters take.</summary>
        public CharacterCasing CharacterCasing { get; set; }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (CharacterCasing == CharacterCasing.Upper) e.KeyChar = char.ToUpper(e.KeyChar);
            else if (CharacterCasing == CharacterCasing.Lower) e.KeyChar = char.ToLower(e.KeyChar);
            base.OnKeyPress(e);
        }

        public event RowSelectedEventHandler RowSelected;
        public event InitializeLayoutEventHandler InitializeLayout;
        public event InitializeRowEventHandler InitializeRow;
        public event EventHandler ValueChanged;

        public RowsCollection Rows { get; private set; }

        public void SetDataBinding(object source, string member)
        {
            dataSource = source; dataMember = member;
            list = source == null ? null : ListBindingHelper.GetList(source, member ?? "") as IList;
            // a column for each property of the bound rows, as the grid makes them (an empty list has them too)
            if (list != null)
                foreach (PropertyDescriptor pd in ListBindingHelper.GetListItemProperties(list))
                    if (!DisplayLayout.Bands[0].Columns.Exists(pd.Name)) DisplayLayout.Bands[0].Columns.Add(pd.Name);
            InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(DisplayLayout));
            Refill();
        }

        private void Refill()
        {
            BeginUpdate();
            Items.Clear();
            if (list != null) foreach (object o in list) Items.Add(new ComboRowItem(this, o));
            Rows = new RowsCollection(null, DisplayLayout.Bands[0], list, null) { Combo = this };
            EndUpdate();
        }

        private sealed class ComboRowItem
        {
            private readonly UltraCombo owner;
            public readonly object Item;
            public ComboRowItem(UltraCombo owner, object item) { this.owner = owner; Item = item; }
            public override string ToString() { return Convert.ToString(owner.Read(Item, owner.DisplayKey(Item))); }
        }

        // As the real combo: with no DisplayMember it shows the ValueMember, with neither the first column
        // (rows whose ToString is their type name; others keep showing it).
        private string DisplayKey(object item)
        {
            if (!string.IsNullOrEmpty(DisplayMember)) return DisplayMember;
            if (item == null || item.ToString() != item.GetType().ToString()) return null;
            if (!string.IsNullOrEmpty(ValueMember)) return ValueMember;
            return DisplayLayout.Bands[0].Columns.Count > 0 ? DisplayLayout.Bands[0].Columns[0].Key : null;
        }

        private object Read(object item, string member)
        {
            if (item == null || string.IsNullOrEmpty(member)) return item;
            PropertyDescriptor pd = TypeDescriptor.GetProperties(item).Find(member, true);
            return pd == null ? item : pd.GetValue(item);
        }

        /// <summary>The ValueMember value of the selected row.</summary>
        public object Value
        {
            get { return SelectedItem is ComboRowItem ri ? Read(ri.Item, ValueMember) : null; }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                    if (Equals(Read(((ComboRowItem)Items[i]).Item, ValueMember), value)) { SelectedIndex = i; return; }
                SelectedIndex = -1;
            }
        }

        /// <summary>The selected row: the row of Rows whose ListObject is the list item.</summary>
        public UltraGridRow SelectedRow
        {
            get { return SelectedItem is ComboRowItem ri ? Rows.FirstOrDefault(r => Equals(r.ListObject, ri.Item)) : null; }
            set { if (value == null) { SelectedIndex = -1; return; } for (int i = 0; i < Items.Count; i++) if (Equals(((ComboRowItem)Items[i]).Item, value.ListObject)) SelectedIndex = i; }
        }
        public UltraGridRow ActiveRow { get { return SelectedRow; } set { SelectedRow = value; } }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            RowSelected?.Invoke(this, new RowSelectedEventArgs(SelectedRow));
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>As a cell's value list: the text of the row whose ValueMember value is the cell's value.</summary>
        public string GetText(object dataValue)
        {
            foreach (ComboRowItem i in Items) if (Equals(Read(i.Item, ValueMember), dataValue)) return i.ToString();
            return dataValue == null ? "" : dataValue.ToString();
        }
        public object GetValue(string text)
        {
            foreach (ComboRowItem i in Items) if (i.ToString() == text) return string.IsNullOrEmpty(ValueMember) ? text : Read(i.Item, ValueMember);
            return null;
        }
        public int SelectedItemIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }

        public void BeginInit() { }
        public void EndInit() { }
        public void PerformAction(UltraComboAction action) { if (action == UltraComboAction.Dropdown) DroppedDown = true; else if (action == UltraComboAction.CloseDropdown) DroppedDown = false; }
    }

    public enum UltraComboAction { Dropdown, CloseDropdown, NextRow, PrevRow }
    public enum DropDownSearchMethod { Default, Linear, Binary }


    #endregion
}

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
    /// <summary>Writes a grid's visible rows to a file (tab-separated text; Excel opens it).</summary>
    public class UltraGridExcelExporter : Component
    {
        public UltraGridExcelExporter() { }
        public UltraGridExcelExporter(IContainer container) { container?.Add(this); }

        public object Export(UltraGrid grid, string fileName)
        {
            using (System.IO.StreamWriter w = new System.IO.StreamWriter(fileName))
            {
                UltraGridBand band = grid.DisplayLayout.Bands[0];
                List<UltraGridColumn> cols = band.Columns.Where(c => !c.Hidden).OrderBy(c => c.Header.VisiblePosition).ToList();
                w.WriteLine(string.Join("\t", cols.Select(c => c.Header.Caption)));
                foreach (UltraGridRow r in grid.Rows)
                    if (!r.HiddenResolved) w.WriteLine(string.Join("\t", cols.Select(c => r.Cells[c].Text.Replace('\t', ' ').Replace('\n', ' '))));
            }
            return null;
        }
    }
}
