// Stand-in for Infragistics NetAdvantage for WinForms: Misc, editors, masked edit, tabs, explorer bar, status bar,
// list view, progress bar, tool tips, formatted link label, scroll bar, layout, printing, app styling (a stand-in).
// Written from the callers: each control is the matching WinForms control with the members the views use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.Misc
{
    public class UltraLabel : Label, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance HotTrackAppearance { get; set; } = new Appearance();
        public new UIElementBorderStyle BorderStyle { get; set; }
        public UIElementBorderStyle BorderStyleOuter { get; set; }
        public UIElementBorderStyle BorderStyleInner { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public bool WrapText { get; set; } = true;
        public bool UseHotTracking { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public Size ImageSize { get; set; }
        /// <summary>The space around the text (horizontal, vertical).</summary>
        public new Size Padding
        {
            get { return new Size(base.Padding.Left, base.Padding.Top); }
            set { base.Padding = new System.Windows.Forms.Padding(value.Width, value.Height, value.Width, value.Height); }
        }
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Appearance.ApplyTo(this);
            if (Appearance.Image is Image img) { Image = img; ImageAlign = ContentAlignment.MiddleLeft; TextAlign = ContentAlignment.MiddleRight; }
            TextAlign = Appearance.TextHAlign == HAlign.Center ? ContentAlignment.MiddleCenter : Appearance.TextHAlign == HAlign.Right ? ContentAlignment.MiddleRight : TextAlign;
        }
    }

    public class UltraButton : Button, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance HotTrackAppearance { get; set; } = new Appearance();
        public Appearance PressedAppearance { get; set; } = new Appearance();
        public UIElementButtonStyle ButtonStyle { get; set; }
        public bool ShowFocusRect { get; set; }
        public bool ShowOutline { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public bool WrapText { get; set; }
        public bool UseHotTracking { get; set; }
        public Size ImageSize { get; set; }
        protected override void OnCreateControl() { base.OnCreateControl(); Appearance.ApplyTo(this); if (Appearance.Image is Image img) Image = img; }
        /// <summary>Mono's button draws no text below 22 pixels high (the views' buttons are often 21): the text is drawn here then.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Height < 22 && Image == null && !string.IsNullOrEmpty(Text))
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }


    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ContentAreaAppearance { get; set; } = new Appearance();
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public GroupBoxBorderStyle BorderStyle { get; set; }
        public GroupBoxViewStyle ViewStyle { get; set; }
        public GroupBoxHeaderPosition HeaderPosition { get; set; }
        public GroupBoxCaptionAlignment CaptionAlignment { get; set; }
        public GroupBoxVerticalTextOrientation VerticalTextOrientation { get; set; }
        public Margins ContentPadding { get; } = new Margins();
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public bool SupportThemes { get; set; }
        public string StyleSetName { get; set; }
        protected override void OnCreateControl() { base.OnCreateControl(); Appearance.ApplyTo(this); }
    }

    public class UltraExpandableGroupBoxPanel : Panel { }

    /// <summary>A group box whose header toggles its panel open and closed.</summary>
    public class UltraExpandableGroupBox : UltraGroupBox
    {
        private bool expanded = true;
        private int expandedHeight;
        public Size ExpandedSize { get; set; }
        public GroupBoxExpansionIndicator ExpansionIndicator { get; set; }
        public GroupBoxHeaderClickAction HeaderClickAction { get; set; }
        public UIElementBorderStyle HeaderBorderStyle { get; set; }
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value) return;
                ExpandedStateChangingEventArgs e = new ExpandedStateChangingEventArgs();
                ExpandedStateChanging?.Invoke(this, e);
                if (e.Cancel) return;
                expanded = value;
                if (!value) { expandedHeight = Height; Height = Font.Height + 8; }
                else if (expandedHeight > 0) Height = expandedHeight;
                else if (!ExpandedSize.IsEmpty) Height = ExpandedSize.Height;
                foreach (Control c in Controls) c.Visible = value;
                ExpandedStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public UltraExpandableGroupBoxPanel Panel
        {
            get { UltraExpandableGroupBoxPanel p = Controls.OfType<UltraExpandableGroupBoxPanel>().FirstOrDefault(); if (p == null) { p = new UltraExpandableGroupBoxPanel { Dock = DockStyle.Fill }; Controls.Add(p); } return p; }
        }
        public event ExpandedStateChangingEventHandler ExpandedStateChanging;
        public event EventHandler ExpandedStateChanged;
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Y < Font.Height + 6 && HeaderClickAction == GroupBoxHeaderClickAction.ToggleExpansion) Expanded = !Expanded;
        }
    }

    public class ExpandedStateChangingEventArgs : CancelEventArgs { }
    public delegate void ExpandedStateChangingEventHandler(object sender, ExpandedStateChangingEventArgs e);

    /// <summary>A panel laying its children out by GridBagConstraints (here: a plain panel keeping the designer bounds).</summary>
    public class UltraGridBagLayoutPanel : Panel, ISupportInitialize
    {
        private readonly Dictionary<Control, Infragistics.Win.Layout.GridBagConstraint> constraints = new Dictionary<Control, Infragistics.Win.Layout.GridBagConstraint>();
        private readonly Dictionary<Control, Size> preferred = new Dictionary<Control, Size>();
        public bool ExpandToFitHeight { get; set; }
        public bool ExpandToFitWidth { get; set; }
        public Infragistics.Win.Layout.GridBagConstraint GetGridBagConstraint(Control c) { constraints.TryGetValue(c, out Infragistics.Win.Layout.GridBagConstraint g); return g; }
        public void SetGridBagConstraint(Control c, Infragistics.Win.Layout.GridBagConstraint g) { constraints[c] = g; }
        public Size GetPreferredSize(Control c) { return preferred.TryGetValue(c, out Size s) ? s : c.Size; }
        public void SetPreferredSize(Control c, Size s) { preferred[c] = s; }
        public void BeginInit() { }
        public void EndInit() { }
    }


}

namespace Infragistics.Win.Layout
{
    public class GridBagConstraint
    {
        public GridBagConstraint() { }
        public int OriginX { get; set; }
        public int OriginY { get; set; }
        public int SpanX { get; set; } = 1;
        public int SpanY { get; set; } = 1;
        public float WeightX { get; set; }
        public float WeightY { get; set; }
        public FillType Fill { get; set; }
        public AnchorType Anchor { get; set; }
        public Insets Insets { get; set; } = new Insets();
    }
    public class Insets { public int Left { get; set; } public int Right { get; set; } public int Top { get; set; } public int Bottom { get; set; } }
    public enum AnchorType { Center, Top, Bottom, Left, Right, TopLeft, TopRight, BottomLeft, BottomRight }
}

namespace Infragistics.Win.UltraWinEditors
{
    public class EditorButtonEventArgs : EventArgs
    {
        public EditorButtonEventArgs(EditorButtonBase button, object context) { Button = button; Context = context; }
        public EditorButtonBase Button { get; }
        public object Context { get; }
    }
    public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);

    public class EditorButtonBase { public string Key { get; set; } public Appearance Appearance { get; set; } = new Appearance(); public bool Visible { get; set; } = true; public bool Enabled { get; set; } = true; }
    public class EditorButton : EditorButtonBase
    {
        public EditorButton() { }
        public EditorButton(string key) { Key = key; }
        public string Text { get; set; }
        public event EditorButtonEventHandler Click;
        public void PerformClick() { PerformClick(null); }
        internal void PerformClick(object context) { Click?.Invoke(this, new EditorButtonEventArgs(this, context)); }
    }
    public class EditorButtonsCollection : List<EditorButtonBase>
    {
        public EditorButtonBase this[string key] { get { return Find(b => b.Key == key); } }
    }

    /// <summary>Common part of the editors: appearance, buttons, read-only.</summary>
    public interface IUltraEditorCommon { Appearance Appearance { get; set; } }

    public class UltraTextEditor : TextBox, ISupportInitialize
    {
        public UltraTextEditor() { }
        public Appearance Appearance { get; set; } = new Appearance();
        private UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;
        /// <summary>None draws no border; the other styles the text box's single or sunken border.</summary>
        public new UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : value == UIElementBorderStyle.Inset || value == UIElementBorderStyle.InsetSoft || value == UIElementBorderStyle.Default ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        /// <summary>The look of NullText, shown while the editor is empty.</summary>
        public Appearance NullTextAppearance { get; set; } = new Appearance();
        public ScrollBars Scrollbars { get { return ScrollBars; } set { ScrollBars = value; } }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public EditorButtonsCollection ButtonsRight { get; } = new EditorButtonsCollection();
        public EditorButtonsCollection ButtonsLeft { get; } = new EditorButtonsCollection();
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public ShowInkButton ShowInkButton { get; set; }
        public bool AlwaysInEditMode { get; set; }
        public object Value { get { return Text; } set { Text = Convert.ToString(value); } }
        public string NullText { get; set; }
        public event EditorButtonEventHandler EditorButtonClick;
        public event EventHandler ValueChanged;
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); ValueChanged?.Invoke(this, e); }
        protected override void OnCreateControl() { base.OnCreateControl(); Appearance.ApplyTo(this); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A combo whose items are ValueListItems (value + text).</summary>
    public class UltraComboEditor : ComboBox, ISupportInitialize
    {
        private ValueList items = new ValueList();
        public UltraComboEditor() { base.DropDownStyle = ComboBoxStyle.DropDownList; Hook(); }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ItemAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public ShowInkButton ShowInkButton { get; set; }
        public bool ReadOnly { get; set; }
        public string NullText { get; set; }
        public SortStyle SortStyle { get; set; }
        public bool AlwaysInEditMode { get; set; }
        public EditorButtonsCollection ButtonsRight { get; } = new EditorButtonsCollection();
        public bool HasMRUList { get; set; }

        public new Infragistics.Win.DropDownStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? Infragistics.Win.DropDownStyle.DropDownList : Infragistics.Win.DropDownStyle.DropDown; }
            set { base.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        /// <summary>The items; changes show at once.</summary>
        public new ValueListItemsCollection Items { get { return items.ValueListItems; } }
        public ValueList ValueList { get { return items; } set { items = value ?? new ValueList(); Hook(); Refill(); } }

        private void Hook() { items.ValueListItems.Changed -= OnItemsChanged; items.ValueListItems.Changed += OnItemsChanged; }
        private void OnItemsChanged(object sender, EventArgs e) { Refill(); }
        private void Refill()
        {
            int sel = base.SelectedIndex;
            base.Items.Clear();
            foreach (ValueListItem i in items.ValueListItems) base.Items.Add(i);
            if (sel < base.Items.Count) base.SelectedIndex = sel;
        }

        public new ValueListItem SelectedItem { get { return base.SelectedItem as ValueListItem; } set { base.SelectedItem = value; } }
        public object Value
        {
            get { return SelectedItem?.DataValue ?? (base.DropDownStyle == ComboBoxStyle.DropDownList ? null : Text); }
            set
            {
                for (int i = 0; i < base.Items.Count; i++) if (Equals(((ValueListItem)base.Items[i]).DataValue, value)) { base.SelectedIndex = i; return; }
                base.SelectedIndex = -1;
                if (base.DropDownStyle != ComboBoxStyle.DropDownList) Text = Convert.ToString(value);
            }
        }
        public event EventHandler ValueChanged;
        public event EditorButtonEventHandler EditorButtonClick;
        protected override void OnSelectedIndexChanged(EventArgs e) { base.OnSelectedIndexChanged(e); ValueChanged?.Invoke(this, e); }
        protected override void OnCreateControl() { base.OnCreateControl(); Appearance.ApplyTo(this); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public enum SortStyle { None, Ascending, Descending }

    public class UltraNumericEditor : NumericUpDown, ISupportInitialize
    {
        public UltraNumericEditor() { Maximum = int.MaxValue; Minimum = int.MinValue; }
        public Appearance Appearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public ShowInkButton ShowInkButton { get; set; }
        public string MaskInput { get; set; }
        public NumericType NumericType { get; set; }
        public object MinValue { get { return Minimum; } set { Minimum = Convert.ToDecimal(value); } }
        public object MaxValue { get { return Maximum; } set { Maximum = Convert.ToDecimal(value); } }
        public new object Value { get { return NumericType == NumericType.Integer ? (object)(int)base.Value : base.Value; } set { decimal d = Convert.ToDecimal(value); base.Value = Math.Max(Minimum, Math.Min(Maximum, d)); } }
        public void SelectAll() { Select(0, Text.Length); }
        public new void BeginInit() { base.BeginInit(); }
        public new void EndInit() { base.EndInit(); }
    }

    public enum NumericType { Integer, Double, Decimal }

    public class UltraCheckEditor : CheckBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public Appearance Appearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public GlyphStyle GlyphStyle { get; set; }
        /// <summary>Raised when the checked value changes (with CheckedChanged).</summary>
        public event EventHandler CheckedValueChanged;
        protected override void OnCheckedChanged(EventArgs e) { base.OnCheckedChanged(e); CheckedValueChanged?.Invoke(this, e); }
        protected override void OnCreateControl() { base.OnCreateControl(); Appearance.ApplyTo(this); }
    }

    public enum GlyphStyle { Default, Standard }

    /// <summary>A set of radio buttons from a value list.</summary>
    public class UltraOptionSet : FlowLayoutPanel, ISupportInitialize
    {
        private readonly ValueList list = new ValueList();
        private int checkedIndex = -1;
        public UltraOptionSet() { list.ValueListItems.Changed += (s, e) => Refill(); AutoSize = false; }
        public ValueListItemsCollection Items { get { return list.ValueListItems; } }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ItemAppearance { get; set; } = new Appearance();
        public new UIElementBorderStyle BorderStyle { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public int ItemSpacingVertical { get; set; }
        public int ItemSpacingHorizontal { get; set; }
        public ItemOrigin ItemOrigin { get; set; }
        public GlyphStyle GlyphStyle { get; set; }
        public bool ReadOnly { get; set; }
        public bool UseMnemonics { get; set; }
        /// <summary>The option set takes the focus as a whole: focused while one of its items has it.</summary>
        public new bool Focused { get { return ContainsFocus; } }
        public ValueListItem CheckedItem { get { return checkedIndex >= 0 && checkedIndex < Items.Count ? Items[checkedIndex] : null; } set { CheckedIndex = value == null ? -1 : value.Index; } }
        public int CheckedIndex
        {
            get { return checkedIndex; }
            set
            {
                if (checkedIndex == value) return;
                checkedIndex = value;
                int i = 0; foreach (RadioButton rb in Controls.OfType<RadioButton>()) rb.Checked = i++ == value;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        private object unlistedValue; // a value set that no item carries: nothing is checked, and it reads back as set
        public object Value
        {
            get { return CheckedItem != null ? CheckedItem.DataValue : unlistedValue; }
            set { ValueListItem i = list.FindByDataValue(value); unlistedValue = i == null ? value : null; CheckedIndex = i == null ? -1 : i.Index; }
        }
        public event EventHandler ValueChanged;
        private void Refill()
        {
            Controls.Clear();
            int i = 0;
            foreach (ValueListItem item in Items)
            {
                int idx = i++;
                RadioButton rb = new RadioButton { Text = item.DisplayText, AutoSize = true, Checked = idx == checkedIndex, Enabled = !ReadOnly }; // a disabled parent (the set or a panel above it) disables them itself
                rb.CheckedChanged += (s, e) => { if (rb.Checked) CheckedIndex = idx; };
                rb.MouseDown += (s, e) => rb.Focus(); // the set has the focus before a click changes its value, as on Windows (Mono's radio button takes it after)
                Controls.Add(rb);
            }
        }
        public void BeginInit() { }
        public void EndInit() { Refill(); }
    }

    public enum ItemOrigin { TopLeft }

    public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public Appearance Appearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; }
        public string MaskInput { get; set; }
        public new object Value { get { return base.Value; } set { if (value is DateTime d) base.Value = d; } }
        public DateTime DateTime { get { return base.Value; } set { base.Value = value; } }
    }

    public class UltraPictureBox : PictureBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public Appearance Appearance { get; set; } = new Appearance();
        public new UIElementBorderStyle BorderStyle { get; set; }
        public bool UseAppStyling { get; set; }
    }

    public class UltraCurrencyEditor : Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit
    {
        public string MaskInput { get { return InputMask; } set { InputMask = value; } }
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayMode { get { return DisplayMode; } set { DisplayMode = value; } }
        public new decimal Value { get { decimal.TryParse(Text, System.Globalization.NumberStyles.Currency, null, out decimal d); return d; } set { Text = value.ToString("C"); } }
    }
}

namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>A text box taking the text its EditAs type accepts.</summary>
    public class UltraMaskedEdit : TextBox, ISupportInitialize
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public new UIElementBorderStyle BorderStyle { get; set; }
        public EditAsType EditAs { get; set; }
        public string InputMask { get; set; }
        public char PromptChar { get; set; } = '_';
        public MaskMode DataMode { get; set; }
        public MaskMode DisplayMode { get; set; }
        public MaskMode ClipMode { get; set; }
        public MaskSelectAllBehavior SelectAllBehavior { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public ShowInkButton ShowInkButton { get; set; }
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public object Value
        {
            get
            {
                if (EditAs == EditAsType.Integer) { int.TryParse(Text, out int i); return i; }
                if (EditAs == EditAsType.Double) { double.TryParse(Text, out double d); return d; }
                return Text;
            }
            set { Text = Convert.ToString(value); }
        }
        public event EventHandler ValueChanged;
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); ValueChanged?.Invoke(this, e); }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if ((EditAs == EditAsType.Integer || EditAs == EditAsType.UnsignedInteger) && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && !(e.KeyChar == '-' && EditAs == EditAsType.Integer)) e.Handled = true;
            base.OnKeyPress(e);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinTabs
{
    public enum TabStyle { Default, Flat, Office2007Ribbon, VisualStudio }
    public class TabItemUIElement : UIElement
    {
        public TabItemUIElement(UIElement parent) : base(parent) { }
        /// <summary>The tab this element draws.</summary>
        public object TabItem { get { return GetContext(null); } }
    }
}

namespace Infragistics.Win.UltraWinTabControl
{
    /// <summary>A tab: its page holds the controls.</summary>
    public class UltraTab
    {
        public UltraTab() { }
        public UltraTab(bool createTabPage) { }
        public UltraTab(string key, string text) { Key = key; text0 = text; }
        private string text0;
        public string Key { get; set; }
        public string Text { get { return TabPage?.Text ?? text0; } set { text0 = value; if (TabPage != null) TabPage.Text = value; } }
        // a tab made with its text before its page (Tabs.Add(key, text)) shows that text on the page
        private UltraTabPageControl tabPage;
        public UltraTabPageControl TabPage { get { return tabPage; } set { tabPage = value; if (value != null && text0 != null) value.Text = text0; } }
        public int Index { get { return Control == null ? -1 : Control.Tabs.IndexOf(this); } }
        public UltraTabControl Control { get; internal set; }
        public object Tag { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ActiveAppearance { get; set; } = new Appearance();
        public Appearance SelectedAppearance { get; set; } = new Appearance();
        public string ToolTipText { get; set; }
        private bool visible = true;
        public bool Visible { get { return visible; } set { visible = value; Control?.SyncPages(); } }
        public bool Enabled { get; set; } = true;
        public int FixedWidth { get; set; }
        public bool Selected { get { return Control != null && Control.SelectedTab == this; } set { if (value && Control != null) Control.SelectedTab = this; } }
        public bool Active { get { return Selected; } }
        public bool IsInView { get { return Visible; } }
        public void EnsureTabInView() { }
    }

    public class UltraTabsCollection : IEnumerable<UltraTab>, IEnumerable
    {
        private readonly List<UltraTab> tabs = new List<UltraTab>();
        private readonly UltraTabControl owner;
        internal UltraTabsCollection(UltraTabControl owner) { this.owner = owner; }
        public int Count { get { return tabs.Count; } }
        public UltraTab this[int i] { get { return tabs[i]; } }
        public UltraTab this[string key] { get { return tabs.FirstOrDefault(t => t.Key == key); } }
        public bool Exists(string key) { return tabs.Any(t => t.Key == key); }
        public int IndexOf(UltraTab t) { return tabs.IndexOf(t); }
        public UltraTab Add(string key, string text) { UltraTab t = new UltraTab(key, text); Add(t); return t; }
        public UltraTab Add(string key) { return Add(key, key); }
        public UltraTab Add() { return Add("Tab" + tabs.Count); }
        public void Add(UltraTab t)
        {
            t.Control = owner; tabs.Add(t);
            if (t.TabPage == null) t.TabPage = new UltraTabPageControl();
            t.TabPage.Tab = t;
            owner.SyncPages();
        }
        public void AddRange(UltraTab[] range) { foreach (UltraTab t in range) Add(t); }
        public void Remove(UltraTab t) { tabs.Remove(t); owner.SyncPages(); }
        public void RemoveAt(int i) { tabs.RemoveAt(i); owner.SyncPages(); }
        public void Clear() { tabs.Clear(); owner.SyncPages(); }
        public IEnumerator<UltraTab> GetEnumerator() { return tabs.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return tabs.GetEnumerator(); }
    }

    public class UltraTabPageControl : TabPage
    {
        public UltraTab Tab { get; set; }
    }

    public class UltraTabSharedControlsPage : Panel { }

    public class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs(UltraTab prev, UltraTab tab) { PreviousSelectedTab = prev; Tab = tab; }
        public UltraTab PreviousSelectedTab { get; }
        public UltraTab Tab { get; }
    }
    public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

    public class SelectedTabChangingEventArgs : CancelEventArgs
    {
        public SelectedTabChangingEventArgs(UltraTab tab) { Tab = tab; }
        public UltraTab Tab { get; }
    }
    public delegate void SelectedTabChangingEventHandler(object sender, SelectedTabChangingEventArgs e);

    public class ActiveTabChangedEventArgs : EventArgs
    {
        public ActiveTabChangedEventArgs(UltraTab prev, UltraTab tab) { PreviousActiveTab = prev; Tab = tab; }
        public UltraTab PreviousActiveTab { get; }
        public UltraTab Tab { get; }
    }
    public delegate void ActiveTabChangedEventHandler(object sender, ActiveTabChangedEventArgs e);

    /// <summary>The tab control: a TabControl whose pages are the tabs' UltraTabPageControls.</summary>
    public class UltraTabControl : TabControl, ISupportInitialize
    {
        private UltraTab lastSelected;
        private bool syncing;
        public UltraTabControl() { Tabs = new UltraTabsCollection(this); }
        // the designers add the shared-controls page to the control: it is no tab page, it holds the controls shared by the tabs
        protected override Control.ControlCollection CreateControlsInstance() { return new TabControlControls(this); }
        private class TabControlControls : TabControl.ControlCollection
        {
            public TabControlControls(TabControl owner) : base(owner) { }
            public override void Add(Control value) { if (!(value is UltraTabSharedControlsPage)) base.Add(value); }
        }
        public UltraTabsCollection Tabs { get; }
        public UltraTabSharedControlsPage SharedControlsPage { get; set; } = new UltraTabSharedControlsPage();
        public Control.ControlCollection SharedControls { get { return SharedControlsPage.Controls; } }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ClientAreaAppearance { get; set; } = new Appearance();
        public Appearance ActiveTabAppearance { get; set; } = new Appearance();
        public Appearance SelectedTabAppearance { get; set; } = new Appearance();
        public Appearance HotTrackAppearance { get; set; } = new Appearance();
        public Appearance TabHeaderAreaAppearance { get; set; } = new Appearance();
        public Appearance TabListButtonAppearance { get; set; } = new Appearance();
        public UltraTabControlStyle Style { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public Infragistics.Win.UltraWinTabs.TabOrientation TabOrientation { get; set; }
        public Infragistics.Win.UltraWinTabs.TabLayoutStyle TabLayoutStyle { get; set; }
        public Infragistics.Win.UltraWinTabs.TextOrientation TextOrientation { get; set; }
        public Infragistics.Win.UltraWinTabs.TabStyle TabStyle { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool UseAppStyling { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public DefaultableBoolean ShowTabListButton { get; set; }
        public bool ShowButtonSeparators { get; set; }
        public Size TabSize { get; set; }
        public int MinTabWidth { get; set; }
        public int SpaceBeforeTabs { get; set; }
        public int SpaceAfterTabs { get; set; }
        public UIElementButtonStyle TabButtonStyle { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public DefaultableBoolean UseHotTracking { get; set; }
        public Margins TabPageMargins { get; } = new Margins();

        public UltraTab SelectedTab
        {
            get { return base.SelectedTab is UltraTabPageControl p ? p.Tab : null; }
            set { if (value?.TabPage != null && TabPages.Contains(value.TabPage)) base.SelectedTab = value.TabPage; }
        }
        public UltraTab ActiveTab { get { return SelectedTab; } set { SelectedTab = value; } }

        public event SelectedTabChangedEventHandler SelectedTabChanged;
        public event SelectedTabChangingEventHandler SelectedTabChanging;
        public event ActiveTabChangedEventHandler ActiveTabChanged;

        internal void SyncPages()
        {
            syncing = true;
            try
            {
                List<TabPage> want = Tabs.Where(t => t.Visible && t.TabPage != null).Select(t => (TabPage)t.TabPage).ToList();
                if (TabPages.Cast<TabPage>().SequenceEqual(want)) return;
                UltraTab sel = SelectedTab;
                TabPages.Clear();
                foreach (TabPage p in want) { ((UltraTabPageControl)p).Text = ((UltraTabPageControl)p).Tab.Text; TabPages.Add(p); }
                if (sel != null && sel.Visible) SelectedTab = sel;
            }
            finally { syncing = false; }
            FireChanged();
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (syncing || !(e.TabPage is UltraTabPageControl p)) return;
            SelectedTabChangingEventArgs ce = new SelectedTabChangingEventArgs(p.Tab);
            SelectedTabChanging?.Invoke(this, ce);
            e.Cancel = ce.Cancel;
        }

        protected override void OnSelectedIndexChanged(EventArgs e) { base.OnSelectedIndexChanged(e); FireChanged(); }

        private void FireChanged()
        {
            UltraTab now = SelectedTab;
            if (now == lastSelected) return;
            UltraTab prev = lastSelected; lastSelected = now;
            SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(prev, now));
            ActiveTabChanged?.Invoke(this, new ActiveTabChangedEventArgs(prev, now));
        }

        /// <summary>What lies under a point: the tab whose header is there.</summary>
        public UIElement UIElement
        {
            get
            {
                return new UIElement(this, ClientRectangle, this)
                {
                    HitTest = p =>
                    {
                        for (int i = 0; i < TabPages.Count; i++)
                            if (GetTabRect(i).Contains(p)) return new Infragistics.Win.UltraWinTabs.TabItemUIElement(new UIElement(this, ClientRectangle, ((UltraTabPageControl)TabPages[i]).Tab)) { Control = this, Rect = GetTabRect(i) };
                        return new UIElement(this, ClientRectangle, this);
                    }
                };
            }
        }

        public void BeginInit() { }
        public void EndInit() { SyncPages(); }
        public void PerformAction(UltraTabControlAction action) { if (action == UltraTabControlAction.SelectNextTab && SelectedIndex < TabCount - 1) SelectedIndex++; else if (action == UltraTabControlAction.SelectPreviousTab && SelectedIndex > 0) SelectedIndex--; }
    }

    public enum UltraTabControlAction { SelectNextTab, SelectPreviousTab, SelectFirstTab, SelectLastTab }
}

namespace Infragistics.Win.UltraWinStatusBar
{
    public class UltraStatusPanel
    {
        public UltraStatusPanel() { }
        public UltraStatusPanel(string key) { Key = key; }
        internal ToolStripStatusLabel Label = new ToolStripStatusLabel();
        public string Key { get; set; }
        public string Text { get { return Label.Text; } set { Label.Text = value; } }
        public PanelStyle Style { get; set; }
        public PanelSizingMode SizingMode { get { return Label.Spring ? PanelSizingMode.Spring : PanelSizingMode.Fixed; } set { Label.Spring = value == PanelSizingMode.Spring; } }
        public int Width { get { return Label.Width; } set { Label.AutoSize = false; Label.Width = value; } }
        public int MinWidth { get; set; }
        public bool Visible { get { return Label.Visible; } set { Label.Visible = value; } }
        // a disabled panel still takes clicks (the shell's logging panels are turned on by a click): it shows greyed
        private bool enabled = true;
        public bool Enabled { get { return enabled; } set { enabled = value; ShowImage(); } }
        internal void ShowImage()
        {
            Image img = Appearance.Image as Image;
            Label.Image = img == null || enabled ? img : ToolStripRenderer.CreateDisabledImage(img);
            Label.ForeColor = enabled ? SystemColors.ControlText : SystemColors.GrayText;
        }
        public string ToolTipText { get { return Label.ToolTipText; } set { Label.ToolTipText = value; } }
        public object Tag { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public int Index { get; internal set; }
        public object ProgressBarInfo { get; set; }
        public Control Control { get; set; }
    }

    public class PanelsCollection : IEnumerable<UltraStatusPanel>, IEnumerable
    {
        private readonly List<UltraStatusPanel> panels = new List<UltraStatusPanel>();
        private readonly UltraStatusBar owner;
        internal PanelsCollection(UltraStatusBar owner) { this.owner = owner; }
        public int Count { get { return panels.Count; } }
        public UltraStatusPanel this[int i] { get { return panels[i]; } }
        public UltraStatusPanel this[string key] { get { return panels.FirstOrDefault(p => p.Key == key); } }
        public bool Exists(string key) { return panels.Any(p => p.Key == key); }
        public UltraStatusPanel Add(string key) { UltraStatusPanel p = new UltraStatusPanel(key); Add(p); return p; }
        public UltraStatusPanel Add(string key, PanelStyle style) { UltraStatusPanel p = Add(key); p.Style = style; return p; }
        public void Add(UltraStatusPanel p)
        {
            p.Index = panels.Count; panels.Add(p);
            p.Label.MouseUp += (s, e) => owner.OnPanelClick(p, e.Button);
            p.ShowImage();
            owner.Items.Add(p.Label);
        }
        public void AddRange(UltraStatusPanel[] range) { foreach (UltraStatusPanel p in range) Add(p); }
        public void Clear() { panels.Clear(); owner.Items.Clear(); }
        public IEnumerator<UltraStatusPanel> GetEnumerator() { return panels.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return panels.GetEnumerator(); }
    }

    public class PanelEventArgs : EventArgs
    {
        public PanelEventArgs(UltraStatusPanel panel) { Panel = panel; }
        public UltraStatusPanel Panel { get; }
    }
    public delegate void PanelEventHandler(object sender, PanelEventArgs e);

    public class PanelClickEventArgs : PanelEventArgs
    {
        public PanelClickEventArgs(UltraStatusPanel panel, MouseButtons button) : base(panel) { Button = button; }
        public MouseButtons Button { get; }
    }
    public delegate void PanelClickEventHandler(object sender, PanelClickEventArgs e);

    public class UltraStatusBar : StatusStrip, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public UltraStatusBar() { Panels = new PanelsCollection(this); }
        public PanelsCollection Panels { get; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance PanelAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStylePanel { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public bool UseAppStyling { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public bool WrapText { get; set; }
        public event PanelClickEventHandler PanelClick;
        public event PanelEventHandler ButtonClick;
        internal void OnPanelClick(UltraStatusPanel p, MouseButtons button)
        {
            PanelClick?.Invoke(this, new PanelClickEventArgs(p, button));
            if (p.Style == PanelStyle.Button && button == MouseButtons.Left) ButtonClick?.Invoke(this, new PanelEventArgs(p));
        }
    }

}

namespace Infragistics.Win.UltraWinProgressBar
{
    public class UltraProgressBar : ProgressBar, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public AppearanceBase Appearance { get; set; } = new Appearance();
        public AppearanceBase FillAppearance { get; set; } = new Appearance();
        public DefaultableBoolean UseOsThemes { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public new ProgressBarStyle Style { get; set; }
        public bool UseAppStyling { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
    }
}

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipInfo
    {
        public UltraToolTipInfo() { }
        public UltraToolTipInfo(string text, ToolTipImage image, string title, DefaultableBoolean enabled) { ToolTipText = text; ToolTipImage = image; ToolTipTitle = title; Enabled = enabled; }
        public string ToolTipText { get; set; }
        public string ToolTipTitle { get; set; }
        public ToolTipImage ToolTipImage { get; set; }
        public DefaultableBoolean Enabled { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ToolTipTitleAppearance { get; set; } = new Appearance();
        public ToolTipTextStyle ToolTipTextStyle { get; set; }
    }

    public enum ToolTipTextStyle { Default, Raw, Formatted }

    /// <summary>Gives controls tool tips (a WinForms ToolTip underneath).</summary>
    public class UltraToolTipManager : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        private readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
        private readonly Dictionary<Control, UltraToolTipInfo> infos = new Dictionary<Control, UltraToolTipInfo>();
        public UltraToolTipManager() { }
        public UltraToolTipManager(IContainer container) { container?.Add(this); }
        public Control ContainingControl { get; set; }
        public ToolTipDisplayStyle DisplayStyle { get; set; }
        public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }
        public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
        public ToolTipImage ToolTipImage { get; set; }
        public string ToolTipTitle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public bool Enabled { get { return tip.Active; } set { tip.Active = value; } }
        public UltraToolTipInfo GetUltraToolTip(Control c) { if (!infos.TryGetValue(c, out UltraToolTipInfo i)) infos[c] = i = new UltraToolTipInfo(); return i; }
        public void SetUltraToolTip(Control c, UltraToolTipInfo info) { infos[c] = info; tip.ToolTipTitle = info?.ToolTipTitle ?? ""; tip.SetToolTip(c, info?.ToolTipText); }
        public void ShowToolTip(Control c) { if (infos.TryGetValue(c, out UltraToolTipInfo i)) tip.Show(i.ToolTipText ?? "", c, 0, c.Height); }
        public void ShowToolTip(Control c, Point p) { if (infos.TryGetValue(c, out UltraToolTipInfo i)) tip.Show(i.ToolTipText ?? "", c, c.PointToClient(p)); }
        public void HideToolTip() { foreach (Control c in infos.Keys) tip.Hide(c); }
        /// <summary>Takes the control's tool tip away.</summary>
        public void ResetUltraToolTip(Control c) { infos.Remove(c); tip.SetToolTip(c, null); }
    }
}

namespace Infragistics.Win.UltraWinScrollBar
{
    public class ScrollBarLook
    {
        public ScrollBarViewStyle ViewStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ButtonAppearance { get; set; } = new Appearance();
        public Appearance ThumbAppearance { get; set; } = new Appearance();
        public Appearance TrackAppearance { get; set; } = new Appearance();
        public Appearance AppearanceHorizontal { get; set; } = new Appearance();
    }
}

namespace Infragistics.Win.FormattedLinkLabel
{
    public class LinkClickedEventArgs : EventArgs
    {
        public LinkClickedEventArgs(string linkText, string linkRef) { LinkText = linkText; LinkRef = linkRef; }
        public string LinkText { get; }
        public string LinkRef { get; }
        public bool OpenLink { get; set; }
    }
    public delegate void LinkClickedEventHandler(object sender, LinkClickedEventArgs e);

    /// <summary>A link label; formatted text is shown without its tags.</summary>
    public class UltraFormattedLinkLabel : LinkLabel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        private string value0;
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance LinkAppearance { get; set; } = new Appearance();
        public Appearance ActiveLinkAppearance { get; set; } = new Appearance();
        public Appearance VisitedLinkAppearance { get; set; } = new Appearance();
        public Appearance HotTrackLinkAppearance { get; set; } = new Appearance();
        public TreatValueAs TreatValueAs { get; set; }
        public UnderlineLink UnderlineLink { get; set; }
        public bool UseAppStyling { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public bool WrapText { get; set; }
        public bool AutoSizeHeightOnly { get; set; }
        /// <summary>Where relative links of the value point from.</summary>
        public string BaseURL { get; set; }
        public new event LinkClickedEventHandler LinkClicked;

        public object Value
        {
            get { return value0; }
            set
            {
                value0 = Convert.ToString(value);
                Text = System.Text.RegularExpressions.Regex.Replace(value0 ?? "", "<[^>]+>", "").Replace("&nbsp;", " ").Replace("&amp;", "&").Replace("&lt;", "<").Replace("&gt;", ">");
                LinkArea = new LinkArea(0, Text.Length);
            }
        }

        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            string href = null;
            if (value0 != null) { System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(value0, "href=[\"']([^\"']*)[\"']"); if (m.Success) href = m.Groups[1].Value; }
            if (href != null && !string.IsNullOrEmpty(BaseURL) && !Uri.IsWellFormedUriString(href, UriKind.Absolute) && !System.IO.Path.IsPathRooted(href)) href = System.IO.Path.Combine(BaseURL, href);
            LinkClicked?.Invoke(this, new LinkClickedEventArgs(Text, href ?? (TreatValueAs == TreatValueAs.URL ? value0 : null)));
        }
    }
}

namespace Infragistics.Win.Printing
{
    /// <summary>A print preview dialog showing a print document.</summary>
    public class UltraPrintPreviewDialog : Component
    {
        public UltraPrintPreviewDialog() { }
        public UltraPrintPreviewDialog(IContainer container) { container?.Add(this); }
        public System.Drawing.Printing.PrintDocument Document { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public DialogResult ShowDialog() { return ShowDialog(null); }
        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (PrintPreviewDialog d = new PrintPreviewDialog { Document = Document, Text = Text })
                return d.ShowDialog(owner);
        }
    }
}

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>Prints a grid's visible rows as a plain table.</summary>
    public class UltraGridPrintDocument : System.Drawing.Printing.PrintDocument
    {
        private int next;
        public UltraGridPrintDocument() { }
        public UltraGridPrintDocument(IContainer container) { container?.Add(this); }
        public UltraGrid Grid { get; set; }
        protected override void OnBeginPrint(System.Drawing.Printing.PrintEventArgs e) { base.OnBeginPrint(e); next = 0; }
        protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            if (Grid == null) { e.HasMorePages = false; return; }
            List<UltraGridColumn> cols = Grid.DisplayLayout.Bands[0].Columns.Where(c => !c.Hidden).OrderBy(c => c.Header.VisiblePosition).ToList();
            List<UltraGridRow> rows = Grid.Rows.Where(r => !r.HiddenResolved).ToList();
            using (Font f = new Font(FontFamily.GenericSansSerif, 8))
            {
                float y = e.MarginBounds.Top, w = cols.Count == 0 ? 0 : e.MarginBounds.Width / (float)cols.Count;
                for (int i = 0; i < cols.Count; i++) e.Graphics.DrawString(cols[i].Header.Caption, f, Brushes.Black, e.MarginBounds.Left + i * w, y);
                y += f.Height * 1.5f;
                while (next < rows.Count && y < e.MarginBounds.Bottom)
                {
                    for (int i = 0; i < cols.Count; i++) e.Graphics.DrawString(rows[next].Cells[cols[i]].Text, f, Brushes.Black, new RectangleF(e.MarginBounds.Left + i * w, y, w, f.Height));
                    y += f.Height; next++;
                }
            }
            e.HasMorePages = next < rows.Count;
        }
    }
}

namespace Infragistics.Win.AppStyling
{
    // The callers import this namespace without using a type from it.
    internal static class NamespaceMarker { }
}

namespace Infragistics.Shared
{
    // The callers import this namespace without using a type from it.
    internal static class NamespaceMarker { }
}
