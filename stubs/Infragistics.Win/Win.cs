// Stand-in for Infragistics NetAdvantage for WinForms (Infragistics.Win core: appearances, value lists, UI elements, tool tips).
// A stand-in written from the callers: plain colours and WinForms underneath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>Font settings of an appearance.</summary>
    public class FontData
    {
        public DefaultableBoolean Bold { get; set; }
        public DefaultableBoolean Italic { get; set; }
        public DefaultableBoolean Underline { get; set; }
        public DefaultableBoolean Strikeout { get; set; }
        public string Name { get; set; }
        public float SizeInPoints { get; set; }
        public string BoldAsString { get { return Bold.ToString(); } set { Bold = Parse(value); } }
        public string ItalicAsString { get { return Italic.ToString(); } set { Italic = Parse(value); } }
        public string UnderlineAsString { get { return Underline.ToString(); } set { Underline = Parse(value); } }
        public string StrikeoutAsString { get { return Strikeout.ToString(); } set { Strikeout = Parse(value); } }
        private static DefaultableBoolean Parse(string s) { return string.IsNullOrEmpty(s) ? DefaultableBoolean.Default : (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), s, true); }

        /// <summary>The font these settings make from a base font.</summary>
        public Font Apply(Font font)
        {
            if (font == null) return null;
            FontStyle style = font.Style;
            if (Bold == DefaultableBoolean.True) style |= FontStyle.Bold; else if (Bold == DefaultableBoolean.False) style &= ~FontStyle.Bold;
            if (Italic == DefaultableBoolean.True) style |= FontStyle.Italic;
            if (Underline == DefaultableBoolean.True) style |= FontStyle.Underline;
            if (Strikeout == DefaultableBoolean.True) style |= FontStyle.Strikeout;
            float size = SizeInPoints > 0 ? SizeInPoints : font.SizeInPoints;
            if (style == font.Style && size == font.SizeInPoints && string.IsNullOrEmpty(Name)) return font;
            return new Font(string.IsNullOrEmpty(Name) ? font.FontFamily.Name : Name, size, style);
        }

        public void Reset() { Bold = Italic = Underline = Strikeout = DefaultableBoolean.Default; Name = null; SizeInPoints = 0; }
    }

    public abstract class AppearanceBase
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BackColorDisabled { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderColor2 { get; set; }
        public Color BorderColor3DBase { get; set; }
        public Color ForeColor { get; set; }
        public Color ForeColorDisabled { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public BackHatchStyle BackHatchStyle { get; set; }
        public Alpha BackColorAlpha { get; set; }
        public Alpha ImageAlpha { get; set; }
        public Alpha ThemedElementAlpha { get; set; }
        public short AlphaLevel { get; set; }
        public object Image { get; set; }
        public Image ImageBackground { get; set; }
        public ImageBackgroundOrigin ImageBackgroundOrigin { get; set; }
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
        public HAlign TextHAlign { get; set; }
        public VAlign TextVAlign { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public Cursor Cursor { get; set; }
        public string ForceApplyResources { get; set; }
        public FontData FontData { get; } = new FontData();
        public object Clone() { return MemberwiseClone(); }

        public string TextHAlignAsString { get { return TextHAlign.ToString(); } set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value); } }
        public string TextVAlignAsString { get { return TextVAlign.ToString(); } set { TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value); } }

        /// <summary>The image as a bitmap (Image may hold an Image or an image-list index).</summary>
        public Image GetImage(ImageList list)
        {
            if (Image is Image img) return img;
            if (list != null && Image is int i && i >= 0 && i < list.Images.Count) return list.Images[i];
            if (list != null && Image is string key && list.Images.ContainsKey(key)) return list.Images[key];
            return null;
        }

        public void Reset()
        {
            BackColor = BackColor2 = BorderColor = ForeColor = Color.Empty;
            Image = null; ImageBackground = null; FontData.Reset();
            TextHAlign = HAlign.Default; TextVAlign = VAlign.Default;
        }

        public bool HasFontData { get { return FontData.Bold != DefaultableBoolean.Default || FontData.Italic != DefaultableBoolean.Default || FontData.Underline != DefaultableBoolean.Default || !string.IsNullOrEmpty(FontData.Name) || FontData.SizeInPoints > 0; } }

        /// <summary>Copies the set colours and font of this appearance onto a cell style.</summary>
        public void ApplyTo(DataGridViewCellStyle style, Font baseFont)
        {
            if (!BackColor.IsEmpty && BackColorAlpha != Alpha.Transparent) style.BackColor = BackColor;
            if (!ForeColor.IsEmpty) style.ForeColor = ForeColor;
            if (HasFontData) style.Font = FontData.Apply(style.Font ?? baseFont);
            if (TextHAlign == HAlign.Center) style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            else if (TextHAlign == HAlign.Right) style.Alignment = DataGridViewContentAlignment.MiddleRight;
            else if (TextHAlign == HAlign.Left) style.Alignment = DataGridViewContentAlignment.MiddleLeft;
        }

        /// <summary>Copies the set colours and font of this appearance onto a control.</summary>
        public void ApplyTo(Control control)
        {
            if (control == null) return;
            if (!BackColor.IsEmpty && BackColorAlpha != Alpha.Transparent) control.BackColor = BackColor;
            if (!ForeColor.IsEmpty) control.ForeColor = ForeColor;
            if (HasFontData) control.Font = FontData.Apply(control.Font);
        }
    }

    /// <summary>A set of colours, font and image settings.</summary>
    public class Appearance : AppearanceBase
    {
        public Appearance() { }
        public Appearance(string key) { Key = key; }
        public Appearance(string key, int hashCode) { Key = key; }
        public string Key { get; set; }
        public object Tag { get; set; }
    }

    public class AppearancesCollection : List<Appearance>
    {
        public new Appearance Add(Appearance a) { base.Add(a); return a; }
        public Appearance Add(string key) { Appearance a = new Appearance(key); base.Add(a); return a; }
        public Appearance this[string key] { get { return Find(a => a.Key == key); } }
    }

    /// <summary>One entry of a value list: a data value shown as a text.</summary>
    public class ValueListItem
    {
        public ValueListItem() { }
        public ValueListItem(object dataValue) { DataValue = dataValue; }
        public ValueListItem(object dataValue, string displayText) { DataValue = dataValue; DisplayText = displayText; }
        public object DataValue { get; set; }
        private string displayText;
        public string DisplayText { get { return displayText ?? (DataValue == null ? "" : DataValue.ToString()); } set { displayText = value; } }
        public Appearance Appearance { get; set; } = new Appearance();
        public object Tag { get; set; }
        public bool CheckState { get; set; }
        public int Index { get; internal set; }
        public ValueList ValueList { get; internal set; }
        public override string ToString() { return DisplayText; }
    }

    public class ValueListItemsCollection : IEnumerable<ValueListItem>, IEnumerable
    {
        private readonly List<ValueListItem> items = new List<ValueListItem>();
        private readonly ValueList owner;
        internal event EventHandler Changed;
        internal ValueListItemsCollection(ValueList owner) { this.owner = owner; }
        public int Count { get { return items.Count; } }
        public ValueListItem this[int index] { get { return items[index]; } }
        public ValueListItem Add(ValueListItem item) { item.ValueList = owner; items.Add(item); Renumber(); return item; }
        public ValueListItem Add(object dataValue) { return Add(new ValueListItem(dataValue)); }
        public ValueListItem Add(object dataValue, string displayText) { return Add(new ValueListItem(dataValue, displayText)); }
        public void AddRange(ValueListItem[] range) { foreach (ValueListItem i in range) items.Add(i); Renumber(); }
        public void Insert(int index, ValueListItem item) { items.Insert(index, item); Renumber(); }
        public ValueListItem Insert(int index, object dataValue, string displayText) { ValueListItem i = new ValueListItem(dataValue, displayText); Insert(index, i); return i; }
        public void Remove(ValueListItem item) { items.Remove(item); Renumber(); }
        public void RemoveAt(int index) { items.RemoveAt(index); Renumber(); }
        public void Remove(int index) { RemoveAt(index); }
        public void Clear() { items.Clear(); Renumber(); }
        public bool Contains(ValueListItem item) { return items.Contains(item); }
        public int IndexOf(ValueListItem item) { return items.IndexOf(item); }
        public ValueListItem[] All { get { return items.ToArray(); } }
        private void Renumber() { for (int i = 0; i < items.Count; i++) items[i].Index = i; Changed?.Invoke(this, EventArgs.Empty); }
        public IEnumerator<ValueListItem> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public enum ValueListSortStyle { None, Ascending, Descending, AscendingByValue, DescendingByValue }

    /// <summary>A list of data values with display texts (drop-down choices).</summary>
    public class ValueList : IValueList
    {
        public ValueList() { ValueListItems = new ValueListItemsCollection(this); }
        public ValueList(int key) : this() { Key = key.ToString(); }
        public string Key { get; set; }
        public ValueListItemsCollection ValueListItems { get; }
        public ValueListDisplayStyle DisplayStyle { get; set; }
        public int MaxDropDownItems { get; set; }
        public Size PreferredDropDownSize { get; set; }
        public ValueListSortStyle SortStyle { get; set; }
        public Appearance Appearance { get; } = new Appearance();
        public int SelectedIndex { get; set; } = -1;
        public int SelectedItemIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }
        public ValueListItem SelectedItem { get { return SelectedIndex >= 0 && SelectedIndex < ValueListItems.Count ? ValueListItems[SelectedIndex] : null; } }
        public object Tag { get; set; }
        public ValueListItem FindByDataValue(object dataValue)
        {
            foreach (ValueListItem i in ValueListItems) if (Equals(i.DataValue, dataValue)) return i;
            return null;
        }
        public string GetText(object dataValue) { ValueListItem i = FindByDataValue(dataValue); return i == null ? (dataValue == null ? "" : dataValue.ToString()) : i.DisplayText; }
        public object GetValue(string text)
        {
            foreach (ValueListItem i in ValueListItems) if (i.DisplayText == text) return i.DataValue;
            return null;
        }
    }

    public interface IValueList
    {
        string GetText(object dataValue);
        object GetValue(string text);
        /// <summary>The index of the chosen entry (-1: none).</summary>
        int SelectedItemIndex { get; set; }
    }

    public class ValueListsCollection : List<ValueList>
    {
        public ValueList Add(string key) { ValueList v = new ValueList { Key = key }; base.Add(v); return v; }
        public bool Exists(string key) { return Find(v => v.Key == key) != null; }
        public ValueList this[string key] { get { return Find(v => v.Key == key); } }
    }

    /// <summary>A piece of a control's surface, found by ElementFromPoint; it carries what lies under it (row, cell, node ...).</summary>
    public class UIElement
    {
        private readonly List<object> contexts = new List<object>();
        private readonly List<UIElement> children = new List<UIElement>();

        public UIElement() { }
        public UIElement(UIElement parent) { Parent = parent; }
        public UIElement(Control control, Rectangle rect, params object[] context)
        {
            Control = control; Rect = rect;
            foreach (object c in context) if (c != null) contexts.Add(c);
        }

        public UIElement Parent { get; set; }
        public Control Control { get; set; }
        public Rectangle Rect { get; set; }
        public Rectangle RectInsideBorders { get { return Rect; } }
        public List<UIElement> ChildElements { get { return children; } }
        public object SelectableItem { get { return contexts.Count > 0 ? contexts[0] : null; } }
        public bool Enabled { get { return Control == null || Control.Enabled; } }
        public virtual string Text { get; set; }
        /// <summary>The function that finds the element under a point of the owning control.</summary>
        public Func<Point, UIElement> HitTest { get; set; }

        public void AddContext(object context) { if (context != null) contexts.Add(context); }

        public object GetContext(Type type) { return GetContext(type, true); }
        public object GetContext(Type type, bool checkParentElementContexts)
        {
            foreach (object c in contexts) if (type == null || type.IsInstanceOfType(c)) return c;
            return checkParentElementContexts && Parent != null ? Parent.GetContext(type, true) : null;
        }
        public object GetContext() { return contexts.Count > 0 ? contexts[0] : null; }

        public UIElement GetAncestor(Type type)
        {
            for (UIElement e = Parent; e != null; e = e.Parent) if (type.IsInstanceOfType(e)) return e;
            return null;
        }

        public UIElement GetDescendant(Type type)
        {
            foreach (UIElement c in children) { if (type.IsInstanceOfType(c)) return c; UIElement d = c.GetDescendant(type); if (d != null) return d; }
            return null;
        }

        public UIElement ElementFromPoint(Point point)
        {
            return HitTest != null ? HitTest(point) : this;
        }

        public void Invalidate() { Control?.Invalidate(); }
        public void DirtyChildElements() { Control?.Invalidate(); }
    }

    public class ImageUIElement : UIElement
    {
        public ImageUIElement(UIElement parent, Image image) : base(parent) { Image = image; }
        public Image Image { get; set; }
    }

    public class TextUIElement : UIElement
    {
        public TextUIElement(UIElement parent, string text) : base(parent) { Text = text; }
    }

    public class ButtonUIElement : UIElement
    {
        public ButtonUIElement(UIElement parent) : base(parent) { }
    }

    public class CheckBoxUIElement : UIElement
    {
        public CheckBoxUIElement(UIElement parent) : base(parent) { }
        public CheckState CheckState { get; set; }
    }

    /// <summary>The element an editor shows a value in; OwnerContext is what the owner gave it (a grid's cell element).</summary>
    public class EmbeddableUIElementBase : UIElement
    {
        public EmbeddableUIElementBase(UIElement parent) : base(parent) { OwnerContext = parent; }
        public object OwnerContext { get; set; }
    }

    public class EditorWithTextUIElement : EmbeddableUIElementBase
    {
        public EditorWithTextUIElement(UIElement parent) : base(parent) { }
    }

    public class UIElementEventArgs : EventArgs
    {
        public UIElementEventArgs(UIElement element) { Element = element; }
        public UIElement Element { get; }
    }
    public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);

    public interface IUIElementCreationFilter
    {
        void AfterCreateChildElements(UIElement parent);
        bool BeforeCreateChildElements(UIElement parent);
    }

    [Flags]
    public enum DrawPhase { None = 0, BeforeDrawElement = 1, BeforeDrawBackColor = 2, BeforeDrawImageBackground = 4, BeforeDrawBorders = 8, BeforeDrawForeground = 16, BeforeDrawImage = 32, AfterDrawElement = 64, BeforeDrawChildElements = 128, AfterDrawChildElements = 256, BeforeDrawFocus = 512, AfterDrawForeground = 1024 }

    public struct UIElementDrawParams
    {
        public UIElement Element { get; set; }
        public Graphics Graphics { get; set; }
        public AppearanceBase AppearanceData { get; set; }
        public Rectangle ElementDrawingRect { get; set; }
    }

    public interface IUIElementDrawFilter
    {
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
    }

    /// <summary>Spacing around a content area.</summary>
    public class Margins { public int Left { get; set; } public int Right { get; set; } public int Top { get; set; } public int Bottom { get; set; } }

    /// <summary>A tool tip shown over a control.</summary>
    public class ToolTip : IDisposable
    {
        private readonly Control owner;
        private readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
        public ToolTip(Control owner) { this.owner = owner; }
        public string ToolTipText { get; set; }
        public string ToolTipTitle { get { return tip.ToolTipTitle; } set { tip.ToolTipTitle = value; } }
        public ToolTipImage ToolTipImage { get; set; }
        public ToolTipDisplayStyle DisplayStyle { get; set; }
        public int AutoPopDelay { get; set; }
        public int InitialDelay { get; set; }
        public Appearance Appearance { get; } = new Appearance();
        public Font Font { get; set; }
        public int MaxWidth { get; set; }
        public bool IsVisible { get; private set; }
        public void Show() { Show(owner == null ? Point.Empty : owner.PointToClient(Cursor.Position)); }
        public void Show(Point location)
        {
            if (owner == null) return;
            tip.IsBalloon = DisplayStyle == ToolTipDisplayStyle.BalloonTip;
            tip.ToolTipIcon = ToolTipImage == ToolTipImage.Error ? ToolTipIcon.Error : ToolTipImage == ToolTipImage.Warning ? ToolTipIcon.Warning : ToolTipIcon.None;
            tip.Show(ToolTipText ?? "", owner, location.X, location.Y + 20, AutoPopDelay > 0 ? AutoPopDelay : 5000);
            IsVisible = true;
        }
        public void Show(Rectangle rect) { Show(rect.Location); }
        public void Hide() { if (owner != null) tip.Hide(owner); IsVisible = false; }
        public void Dispose() { tip.Dispose(); }
    }

    /// <summary>The operating system's visual style.</summary>
    public static class XPThemes
    {
        public static bool ThemesSupported { get { return System.Windows.Forms.VisualStyles.VisualStyleInformation.IsSupportedByOS && System.Windows.Forms.VisualStyles.VisualStyleInformation.IsEnabledByUser; } }
        public static string CurrentThemeName { get { try { return ThemesSupported ? System.Windows.Forms.VisualStyles.VisualStyleInformation.ColorScheme : ""; } catch (Exception) { return ""; } } }
    }

    public static class DrawUtility
    {
        public static Bitmap IconToBitmap(Icon icon) { return icon == null ? null : icon.ToBitmap(); }
    }

    /// <summary>Common ground of the stand-in controls: appearance, border, UI element.</summary>
    public class UltraControlBase : Control, ISupportInitialize
    {
        private UIElement element;
        public UltraControlBase() { Appearance = new Appearance(); }
        public Appearance Appearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public bool SupportThemes { get; set; }
        public bool UseFlatMode { get; set; }
        public IUIElementCreationFilter CreationFilter { get; set; }
        public IUIElementDrawFilter DrawFilter { get; set; }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public string StyleLibraryName { get; set; }
        public string StyleSetName { get; set; }

        /// <summary>The control's surface; ElementFromPoint finds what lies under a point.</summary>
        public UIElement UIElement
        {
            get
            {
                if (element == null) element = new UIElement(this, ClientRectangle, this) { HitTest = p => HitTestElement(p) };
                element.Rect = ClientRectangle;
                return element;
            }
        }

        /// <summary>Controls override this to say what lies under a point.</summary>
        protected virtual UIElement HitTestElement(Point point) { return new UIElement(this, ClientRectangle, this) { Parent = element }; }

        protected override void OnCreateControl() { base.OnCreateControl(); ApplyAppearance(); }
        protected virtual void ApplyAppearance() { Appearance?.ApplyTo(this); }

        public virtual void BeginInit() { }
        public virtual void EndInit() { ApplyAppearance(); }
        public void ResetAppearance() { Appearance = new Appearance(); }
    }
}
