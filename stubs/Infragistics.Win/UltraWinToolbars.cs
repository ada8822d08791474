// Stand-in for Infragistics NetAdvantage for WinForms: UltraWinToolbars (toolbars manager, tools, dock areas).
// A stand-in written from the callers: toolbars are ToolStrips/MenuStrips in the dock areas, popup menus are ContextMenuStrips.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum ToolbarStyle { Default, Office2000, OfficeXP, Office2003, VisualStudio2005, Office2007 }
    public enum MenuAnimationStyle { Default, None, Random, Unfold, Slide, Fade }

    public class AppearancesHolder
    {
        internal ToolBase Tool;
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance AppearanceOnToolbar { get; set; } = new Appearance();
        public Appearance AppearanceOnMenu { get; set; } = new Appearance();
        public Appearance HotTrackAppearance { get; set; } = new Appearance();
        public Appearance PressedAppearance { get; set; } = new Appearance();
    }

    /// <summary>Properties shared by every instance of a tool (the root tool's).</summary>
    public class SharedProps
    {
        internal ToolBase Tool;
        private string caption, toolTipText;
        private bool enabled = true, visible = true;
        private ToolDisplayStyle displayStyle;
        private Shortcut shortcut;
        public string Caption { get { return caption; } set { caption = value; Changed(); } }
        public string CustomizerCaption { get; set; }
        public string CustomizerDescription { get; set; }
        public string Category { get; set; }
        public string ToolTipText { get { return toolTipText; } set { toolTipText = value; Changed(); } }
        public string ToolTipTitle { get; set; }
        public string StatusText { get; set; }
        public string DescriptionOnMenu { get; set; }
        public bool Enabled { get { return enabled; } set { if (enabled != value) { enabled = value; Changed(); } } }
        public bool Visible { get { return visible; } set { if (visible != value) { visible = value; Changed(); } } }
        public bool AllowMultipleInstances { get; set; }
        public ToolDisplayStyle DisplayStyle { get { return displayStyle; } set { displayStyle = value; Changed(); } }
        public Shortcut Shortcut { get { return shortcut; } set { shortcut = value; Changed(); } }
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public int Priority { get; set; }
        public bool Spring { get; set; }
        public bool ShowInCustomizer { get; set; } = true;
        public Appearance Appearance { get { return AppearancesSmall.Appearance; } set { AppearancesSmall.Appearance = value; } }
        public AppearancesHolder AppearancesSmall { get; } = new AppearancesHolder();
        public AppearancesHolder AppearancesLarge { get; } = new AppearancesHolder();
        private void Changed() { Tool?.Manager?.Invalidate(); }
    }

    /// <summary>Properties of one placement of a tool.</summary>
    public class InstanceProps
    {
        public bool IsFirstInGroup { get; set; }
        public ToolDisplayStyle DisplayStyle { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public DefaultableBoolean Spring { get; set; }
        public bool Visible { get; set; } = true;
        public DefaultableBoolean VisibleResolved { get; set; }
        public AppearancesHolder AppearancesSmall { get; } = new AppearancesHolder();
        public AppearancesHolder AppearancesLarge { get; } = new AppearancesHolder();
        public int Order { get; set; }
    }

    /// <summary>A tool: a button, menu, label, combo ... placed on toolbars and menus by key.</summary>
    public abstract class ToolBase : ICloneable
    {
        private readonly SharedProps ownProps;
        protected ToolBase(string key)
        {
            Key = key;
            ownProps = new SharedProps { Tool = this };
            ownProps.AppearancesSmall.Tool = this; ownProps.AppearancesLarge.Tool = this;
        }
        public string Key { get; set; }
        public object Tag { get; set; }
        public UltraToolbarsManager Manager { get; internal set; }
        public UltraToolbarsManager ToolbarsManager { get { return Manager; } }
        public UltraToolbar OwningToolbar { get; internal set; }
        public PopupMenuTool OwningMenu { get; internal set; }
        public InstanceProps InstanceProps { get; private set; } = new InstanceProps();
        public bool IsRootTool { get { return Manager != null && Manager.Tools.Contains(this); } }
        /// <summary>The position in the collection it was last placed in.</summary>
        public int Index { get { ToolsCollection c = OwningMenu?.Tools ?? OwningToolbar?.Tools ?? (ToolsCollection)Manager?.Tools; return c == null ? -1 : c.IndexOf(this); } }
        /// <summary>Raised when this tool is clicked (besides the manager's ToolClick); a further placement's handlers are its root's.</summary>
        public event ToolClickEventHandler ToolClick { add { if (placedFrom != null) placedFrom.ToolClick += value; else toolClick += value; } remove { if (placedFrom != null) placedFrom.ToolClick -= value; else toolClick -= value; } }
        private ToolClickEventHandler toolClick;
        private ToolBase placedFrom;
        /// <summary>Another placement of this tool in a collection that holds it already: its own instance properties.</summary>
        internal ToolBase Placement() { ToolBase t = (ToolBase)MemberwiseClone(); t.InstanceProps = new InstanceProps(); t.toolClick = null; t.placedFrom = this; return t; }
        public event BeforeToolDropdownEventHandler BeforeToolDropdown;
        internal void RaiseToolClick(ToolClickEventArgs e) { toolClick?.Invoke(this, e); }
        internal void RaiseBeforeToolDropdown(BeforeToolDropdownEventArgs e) { BeforeToolDropdown?.Invoke(this, e); }

        /// <summary>The shared properties: the root tool's when this is a placement of it.</summary>
        public SharedProps SharedProps
        {
            get
            {
                ToolBase root = RootTool;
                return root != null && root != this ? root.ownProps : ownProps;
            }
        }
        public SharedProps SharedPropsInternal { get { return ownProps; } }
        public ToolBase RootTool { get { return Manager != null && Manager.Tools.Exists(Key) ? Manager.Tools[Key] : null; } }
        public bool EnabledResolved { get { return SharedProps.Enabled; } }
        public bool VisibleResolved { get { return SharedProps.Visible && InstanceProps.Visible; } }
        public string CaptionResolved { get { return InstanceProps.Caption ?? SharedProps.Caption ?? ownProps.Caption ?? Key; } }
        public virtual bool IsMenu { get { return false; } }

        public object Clone() { return Clone(false); }
        public virtual ToolBase Clone(bool cloneNewInstance) { ToolBase t = (ToolBase)MemberwiseClone(); return t; }
        public void ResetSharedProps() { }

        internal Image ResolveImage(UltraToolbarsManager m)
        {
            SharedProps p = SharedProps;
            object img = p.AppearancesSmall.Appearance.Image ?? p.AppearancesSmall.AppearanceOnToolbar.Image ?? p.AppearancesSmall.AppearanceOnMenu.Image
                ?? p.AppearancesLarge.Appearance.Image ?? ownProps.AppearancesSmall.Appearance.Image ?? InstanceProps.AppearancesSmall.Appearance.Image;
            if (img is Image i) return i;
            ImageList list = m?.ImageListSmall as ImageList ?? m?.ImageListLarge as ImageList;
            if (list != null && img is int n && n >= 0 && n < list.Images.Count) return list.Images[n];
            if (list != null && img is string k && list.Images.ContainsKey(k)) return list.Images[k];
            return null;
        }

        /// <summary>The WinForms item showing this tool.</summary>
        internal abstract ToolStripItem CreateItem(UltraToolbarsManager m, bool onMenu);

        // Mono leaves a toolbar's overflow open after a click in a menu shown from it: close the menus the item stands in.
        protected static void CloseMenus(ToolStripItem item)
        {
            for (ToolStripItem i = item; i != null && (i.GetCurrentParent() ?? i.Owner) is ToolStripDropDown menu; i = menu.OwnerItem) menu.Close();
        }

        protected void Setup(ToolStripItem item, UltraToolbarsManager m, bool onMenu)
        {
            item.Text = CaptionResolved.Replace("&&", "\u0001").Replace("\u0001", "&&");
            item.Name = Key;
            item.Tag = this;
            item.Enabled = EnabledResolved;
            item.Visible = VisibleResolved;
            item.ToolTipText = SharedProps.ToolTipText;
            item.Image = ResolveImage(m);
            ToolDisplayStyle ds = InstanceProps.DisplayStyle != ToolDisplayStyle.DefaultForToolType ? InstanceProps.DisplayStyle : SharedProps.DisplayStyle;
            item.DisplayStyle = ds == ToolDisplayStyle.TextOnlyAlways || ds == ToolDisplayStyle.TextOnlyInMenus && onMenu ? ToolStripItemDisplayStyle.Text
                : ds == ToolDisplayStyle.ImageOnlyOnToolbars && !onMenu ? ToolStripItemDisplayStyle.Image
                : item.Image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            if (item is ToolStripMenuItem mi && SharedProps.Shortcut != Shortcut.None) { try { mi.ShortcutKeys = (Keys)SharedProps.Shortcut; } catch (InvalidEnumArgumentException) { } }
        }
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }
        internal override ToolStripItem CreateItem(UltraToolbarsManager m, bool onMenu)
        {
            ToolStripItem item = onMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            Setup(item, m, onMenu);
            item.Click += (s, e) => { CloseMenus(item); m.OnToolClick(this); };
            return item;
        }
    }

    public class StateButtonTool : ButtonTool
    {
        private bool isChecked;
        public StateButtonTool(string key) : base(key) { }
        public StateButtonTool(string key, string optionSetKey) : base(key) { OptionSetKey = optionSetKey; }
        public string OptionSetKey { get; set; }
        public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }
        public OptionSet OptionSet { get { return Manager?.OptionSets[OptionSetKey]; } }

        public bool Checked
        {
            get { ToolBase r = RootTool; return r is StateButtonTool s && s != this ? s.Checked : isChecked; }
            set { InitializeChecked(value); }
        }

        public void InitializeChecked(bool value)
        {
            if (RootTool is StateButtonTool s && s != this) { s.InitializeChecked(value); return; }
            if (isChecked == value) return;
            isChecked = value;
            if (value && !string.IsNullOrEmpty(OptionSetKey) && Manager != null)
                foreach (StateButtonTool other in Manager.Tools.OfType<StateButtonTool>()) if (other != this && other.OptionSetKey == OptionSetKey) other.isChecked = false;
            Manager?.Invalidate();
            Manager?.OnToolValueChanged(this);
        }

        internal override ToolStripItem CreateItem(UltraToolbarsManager m, bool onMenu)
        {
            ToolStripItem item;
            if (onMenu) { ToolStripMenuItem mi = new ToolStripMenuItem { Checked = Checked }; item = mi; }
            else item = new ToolStripButton { Checked = Checked };
            Setup(item, m, onMenu);
            item.Click += (s, e) =>
            {
                bool group = !string.IsNullOrEmpty(OptionSetKey);
                if (!group || !Checked) Checked = group ? true : !Checked;
                CloseMenus(item);
                m.OnToolClick(this);
            };
            return item;
        }
    }

    public enum StateButtonMenuDisplayStyle { DisplayCheckmark, DisplayToolImage }

    public class LabelTool : ToolBase
    {
        public LabelTool(string key) : base(key) { }
        internal override ToolStripItem CreateItem(UltraToolbarsManager m, bool onMenu)
        {
            ToolStripLabel l = new ToolStripLabel();
            Setup(l, m, onMenu);
            if (InstanceProps.Spring == DefaultableBoolean.True && l is ToolStripStatusLabel s) s.Spring = true;
            return l;
        }
    }


    /// <summary>A combo on a toolbar: its items are a value list.</summary>
    public class ComboBoxTool : ToolBase
    {
        private int selectedIndex = -1;
        public ComboBoxTool(string key) : base(key) { }
        public ValueList ValueList { get; set; } = new ValueList();
        public Infragistics.Win.DropDownStyle DropDownStyle { get; set; }
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { if (selectedIndex != value) { selectedIndex = value; Manager?.Invalidate(); Manager?.OnToolValueChanged(this); } }
        }
        public ValueListItem SelectedItem { get { return selectedIndex >= 0 && selectedIndex < ValueList.ValueListItems.Count ? ValueList.ValueListItems[selectedIndex] : null; } }
        public object Value
        {
            get { return SelectedItem?.DataValue; }
            set { ValueListItem i = ValueList.FindByDataValue(value); SelectedIndex = i == null ? -1 : i.Index; }
        }
        public string Text
        {
            get { return SelectedItem?.DisplayText ?? ""; }
            set { SelectedIndex = ValueList.ValueListItems.Cast<ValueListItem>().ToList().FindIndex(i => i.DisplayText == value); }
        }
        internal override ToolStripItem CreateItem(UltraToolbarsManager m, bool onMenu)
        {
            ToolStripComboBox c = new ToolStripComboBox { Name = Key, Tag = this, Enabled = EnabledResolved, Visible = VisibleResolved, DropDownStyle = ComboBoxStyle.DropDownList };
            if (InstanceProps.Width > 0) c.Width = InstanceProps.Width;
            foreach (ValueListItem i in ValueList.ValueListItems) c.Items.Add(i.DisplayText);
            if (selectedIndex < c.Items.Count) c.SelectedIndex = selectedIndex;
            c.SelectedIndexChanged += (s, e) => { selectedIndex = c.SelectedIndex; m.OnToolValueChanged(this); };
            return c;
        }
    }

    public class ControlContainerTool : ToolBase
    {
        public ControlContainerTool(string key) : base(key) { }
        public Control Control { get; set; }
        internal override ToolStripItem CreateItem(UltraToolbarsManager m, bool onMenu)
        {
            if (Control == null) return new ToolStripLabel();
            Control.Parent?.Controls.Remove(Control);
            return new ToolStripControlHost(Control) { Name = Key, Tag = this };
        }
    }


    /// <summary>A menu: on a toolbar a drop-down, on a menu a sub-menu; also shown as a context menu.</summary>
    public class PopupMenuTool : ToolBase
    {
        public PopupMenuTool(string key) : base(key) { Tools = new ToolsCollection(this); }
        public ToolsCollection Tools { get; }
        public override bool IsMenu { get { return true; } }
        public PopupMenuSettings Settings { get; } = new PopupMenuSettings();
        public bool IsOpen { get; internal set; }
        public ToolsCollection EffectiveTools { get { PopupMenuTool r = RootTool as PopupMenuTool; return r != null && r != this && Tools.Count == 0 ? r.Tools : Tools; } }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }

        internal override ToolStripItem CreateItem(UltraToolbarsManager m, bool onMenu)
        {
            ToolStripDropDownItem item = onMenu || m.IsMenuBarRendering ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            Setup(item, m, onMenu);
            m.FillMenu(item.DropDownItems, EffectiveTools);
            item.DropDownOpening += (s, e) => { IsOpen = true; m.OnBeforeToolDropdown(this); item.DropDownItems.Clear(); m.FillMenu(item.DropDownItems, EffectiveTools); };
            item.DropDownClosed += (s, e) => { IsOpen = false; m.OnAfterToolCloseup(this); };
            return item;
        }

        public void ShowPopup() { Manager?.ShowPopup(Key); }
        public void ShowPopup(Point location) { Manager?.ShowPopup(Key, location); }
        public void ClosePopup() { Manager?.ClosePopups(); }
    }

    public enum DropDownArrowStyle { Default, None, Standard, Segmented }

    public class PopupMenuSettings
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance SideStripAppearance { get; set; } = new Appearance();
    }

    public class OptionSet
    {
        public OptionSet(string key) { Key = key; }
        public string Key { get; }
        public bool AllowAllUp { get; set; } = true;
    }

    public class OptionSetsCollection
    {
        private readonly Dictionary<string, OptionSet> sets = new Dictionary<string, OptionSet>();
        public OptionSet this[string key] { get { if (key == null) return null; if (!sets.TryGetValue(key, out OptionSet s)) sets[key] = s = new OptionSet(key); return s; } }
        public OptionSet Add(string key) { return this[key]; }
        public OptionSet Add(OptionSet set) { sets[set.Key] = set; return set; }
        public bool Exists(string key) { return sets.ContainsKey(key); }
    }

    /// <summary>The tools on a toolbar or in a menu (placements of root tools), or the root tools.</summary>
    public class ToolsCollection : IEnumerable<ToolBase>, IEnumerable
    {
        protected readonly List<ToolBase> tools = new List<ToolBase>();
        internal PopupMenuTool OwnerMenu;
        internal UltraToolbar OwnerToolbar;
        internal UltraToolbarsManager OwnerManager;
        internal ToolsCollection() { }
        internal ToolsCollection(PopupMenuTool menu) { OwnerMenu = menu; }
        internal ToolsCollection(UltraToolbar toolbar) { OwnerToolbar = toolbar; }

        protected UltraToolbarsManager Manager { get { return OwnerManager ?? OwnerMenu?.Manager ?? OwnerToolbar?.Manager; } }
        public int Count { get { return tools.Count; } }
        public ToolBase this[int index] { get { return tools[index]; } }
        public ToolBase this[string key]
        {
            get
            {
                ToolBase t = tools.FirstOrDefault(x => x.Key == key);
                if (t == null) throw new KeyNotFoundException("Key not found: " + key);
                return t;
            }
        }
        public bool Exists(string key) { return tools.Any(x => x.Key == key); }
        public bool Contains(ToolBase tool) { return tools.Contains(tool); }
        public bool Contains(string key) { return Exists(key); }
        public int IndexOf(ToolBase tool) { return tools.IndexOf(tool); }
        public int IndexOf(string key) { return tools.FindIndex(x => x.Key == key); }

        public virtual ToolBase Add(ToolBase tool) { Attach(tool); tools.Add(tool); Manager?.Invalidate(); return tool; }
        public void AddRange(ToolBase[] range) { foreach (ToolBase t in range) { Attach(t); tools.Add(t); } Manager?.Invalidate(); }
        public ToolBase Insert(int index, ToolBase tool) { Attach(tool); tools.Insert(Math.Max(0, Math.Min(index, tools.Count)), tool); Manager?.Invalidate(); return tool; }
        /// <summary>Places the root tool with this key here.</summary>
        public ToolBase AddTool(string key) { return Add(RootFor(key)); }
        public void AddToolRange(string[] keys) { foreach (string k in keys) AddTool(k); }
        public ToolBase InsertTool(int index, string key) { ToolBase root = RootFor(key); return Insert(index, tools.Contains(root) ? root.Placement() : root); }
        public void Remove(ToolBase tool) { tools.Remove(tool); Manager?.Invalidate(); }
        public void Remove(string key) { tools.RemoveAll(t => t.Key == key); Manager?.Invalidate(); }
        public void RemoveAt(int index) { tools.RemoveAt(index); Manager?.Invalidate(); }
        public void Clear() { tools.Clear(); Manager?.Invalidate(); }
        public ToolBase[] All { get { return tools.ToArray(); } }

        private ToolBase RootFor(string key)
        {
            UltraToolbarsManager m = Manager;
            if (m == null || !m.Tools.Exists(key)) throw new KeyNotFoundException("No root tool: " + key);
            return m.Tools[key];
        }

        protected virtual void Attach(ToolBase tool)
        {
            if (tool.Manager == null) tool.Manager = Manager;
            if (OwnerMenu != null) tool.OwningMenu = OwnerMenu;
            if (OwnerToolbar != null) tool.OwningToolbar = OwnerToolbar;
            if (tool is PopupMenuTool pm) foreach (ToolBase c in pm.Tools) if (c.Manager == null) c.Manager = tool.Manager;
        }

        internal void SetManager(UltraToolbarsManager m) { foreach (ToolBase t in tools) { t.Manager = m; if (t is PopupMenuTool pm) pm.Tools.SetManager(m); } }

        public IEnumerator<ToolBase> GetEnumerator() { return tools.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return tools.GetEnumerator(); }
    }

    public class RootToolsCollection : ToolsCollection
    {
        internal RootToolsCollection(UltraToolbarsManager m) { OwnerManager = m; }
        protected override void Attach(ToolBase tool) { tool.Manager = OwnerManager; if (tool is PopupMenuTool pm) pm.Tools.SetManager(OwnerManager); }
        /// <summary>Removing a root tool removes its instances from the toolbars too.</summary>
        public new void Remove(ToolBase tool) { base.Remove(tool); foreach (UltraToolbar t in OwnerManager.Toolbars) t.Tools.Remove(tool.Key); }
    }

    public class ToolbarSettings
    {
        public DefaultableBoolean AllowCustomize { get; set; }
        public DefaultableBoolean AllowFloating { get; set; }
        public DefaultableBoolean AllowHiding { get; set; }
        public DefaultableBoolean AllowDockTop { get; set; }
        public DefaultableBoolean AllowDockBottom { get; set; }
        public DefaultableBoolean AllowDockLeft { get; set; }
        public DefaultableBoolean AllowDockRight { get; set; }
        public DefaultableBoolean FillEntireRow { get; set; }
        public DefaultableBoolean ShowToolTips { get; set; }
        public GrabHandleStyle GrabHandleStyle { get; set; }
        public ToolDisplayStyle ToolDisplayStyle { get; set; }
        public TextPlacement CaptionPlacement { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance DockedAppearance { get; set; } = new Appearance();
        public Appearance ToolAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyleDocked { get; set; }
        public UIElementBorderStyle BorderStyleFloating { get; set; }
        public int ToolSpacing { get; set; }
        public int PaddingTop { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public bool UseLargeImages { get; set; }
        public bool ForceSerialization { get; set; }
    }

    /// <summary>A toolbar (or the main menu bar) in one of the dock areas.</summary>
    public class UltraToolbar
    {
        public UltraToolbar(string key) { Key = key; Tools = new ToolsCollection(this); Text = key; }
        public string Key { get; set; }
        private string text;
        public string Text { get { return text; } set { text = value; Manager?.Invalidate(); } }
        public UltraToolbarsManager Manager { get; internal set; }
        public UltraToolbarsManager ToolbarsManager { get { return Manager; } }
        public ToolsCollection Tools { get; }
        public ToolsCollection NonInheritedTools { get { return Tools; } }
        public ToolbarSettings Settings { get; } = new ToolbarSettings();
        public DockedPosition DockedPosition { get; set; } = DockedPosition.Top;
        public int DockedRow { get; set; }
        public int DockedColumn { get; set; }
        public Point FloatingLocation { get; set; }
        public Size FloatingSize { get; set; }
        public bool IsMainMenuBar { get; set; }
        public bool IsStockToolbar { get; set; }
        private bool visible = true;
        public bool Visible { get { return visible; } set { visible = value; Manager?.Invalidate(); } }
        public bool ShowInToolbarList { get; set; } = true;
        public object Tag { get; set; }
        public int Index { get { return Manager == null ? -1 : Manager.Toolbars.IndexOf(this); } }
    }

    public class ToolbarsCollection : IEnumerable<UltraToolbar>, IEnumerable
    {
        private readonly List<UltraToolbar> toolbars = new List<UltraToolbar>();
        private readonly UltraToolbarsManager manager;
        internal ToolbarsCollection(UltraToolbarsManager manager) { this.manager = manager; }
        public int Count { get { return toolbars.Count; } }
        public UltraToolbar this[int index] { get { return toolbars[index]; } }
        public UltraToolbar this[string key]
        {
            get { UltraToolbar t = toolbars.FirstOrDefault(x => x.Key == key); if (t == null) throw new KeyNotFoundException("Key not found: " + key); return t; }
        }
        public bool Exists(string key) { return toolbars.Any(x => x.Key == key); }
        public int IndexOf(UltraToolbar t) { return toolbars.IndexOf(t); }
        public int IndexOf(string key) { return toolbars.FindIndex(x => x.Key == key); }
        public UltraToolbar Add(string key) { UltraToolbar t = new UltraToolbar(key); Add(t); return t; }
        public void Add(UltraToolbar t) { t.Manager = manager; t.Tools.SetManager(manager); toolbars.Add(t); manager.Invalidate(); }
        public void AddRange(UltraToolbar[] range) { foreach (UltraToolbar t in range) Add(t); }
        public void Remove(UltraToolbar t) { toolbars.Remove(t); manager.Invalidate(); }
        public void Clear() { toolbars.Clear(); manager.Invalidate(); }
        public IEnumerator<UltraToolbar> GetEnumerator() { return toolbars.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return toolbars.GetEnumerator(); }
    }

    public class MenuSettings
    {
        public bool ForceSerialization { get; set; }
        public ToolDisplayStyle ToolDisplayStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance HotTrackAppearance { get; set; } = new Appearance();
        public Appearance SideStripAppearance { get; set; } = new Appearance();
        public bool IsSideStripVisible { get; set; }
        public DefaultableBoolean UseLargeImages { get; set; }
    }

    public class ToolClickEventArgs : ToolEventArgs
    {
        public ToolClickEventArgs(ToolBase tool, object listToolItem) : base(tool) { ListToolItem = listToolItem; }
        public object ListToolItem { get; }
    }
    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public class ToolEventArgs : EventArgs
    {
        public ToolEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; }
    }
    public delegate void ToolEventHandler(object sender, ToolEventArgs e);

    public class CancelableToolEventArgs : CancelEventArgs
    {
        public CancelableToolEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; }
    }
    public delegate void CancelableToolEventHandler(object sender, CancelableToolEventArgs e);

    public class BeforeToolDropdownEventArgs : CancelableToolEventArgs
    {
        public BeforeToolDropdownEventArgs(ToolBase tool) : base(tool) { }
        public Control SourceControl { get; set; }
    }
    public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

    public class ToolDropdownEventArgs : ToolEventArgs
    {
        public ToolDropdownEventArgs(ToolBase tool) : base(tool) { }
    }
    public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);

    public class BeforeToolbarListDropdownEventArgs : CancelEventArgs
    {
        public BeforeToolbarListDropdownEventArgs(PopupMenuTool menu) { PopupMenu = menu; }
        public PopupMenuTool PopupMenu { get; }
        public bool ShowQuickCustomizeButton { get; set; }
        public bool ShowLockToolbarsMenuItem { get; set; }
    }
    public delegate void BeforeToolbarListDropdownEventHandler(object sender, BeforeToolbarListDropdownEventArgs e);

    /// <summary>Owns the tools and toolbars of a form and draws them into its dock areas.</summary>
    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private readonly List<UltraToolbarsDockArea> dockAreas = new List<UltraToolbarsDockArea>();
        private readonly Dictionary<Control, string> contextMenus = new Dictionary<Control, string>();
        private ContextMenuStrip openPopup;
        private bool pending, initializing;
        private Control container;
        internal bool IsMenuBarRendering;

        public UltraToolbarsManager() { Tools = new RootToolsCollection(this); Toolbars = new ToolbarsCollection(this); }
        public UltraToolbarsManager(IContainer container) : this() { container?.Add(this); }

        public RootToolsCollection Tools { get; }
        public ToolbarsCollection Toolbars { get; }
        public OptionSetsCollection OptionSets { get; } = new OptionSetsCollection();
        public MenuSettings MenuSettings { get; } = new MenuSettings();
        public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
        public Appearance Appearance { get; set; } = new Appearance();
        public ToolbarStyle Style { get; set; }
        public int ShowFullMenusDelay { get; set; }
        public int DesignerFlags { get; set; }
        public bool ShowQuickCustomizeButton { get; set; }
        public bool ShowShortcutsInToolTips { get; set; }
        public bool ShowToolTips { get; set; } = true;
        public bool LockToolbars { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public bool UseLargeImagesOnToolbar { get; set; }
        public bool AlwaysShowMenusExpanded { get; set; }
        public MenuAnimationStyle MenuAnimationStyle { get; set; }
        public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }
        public object ImageListSmall { get; set; }
        public object ImageListLarge { get; set; }
        public Size ImageSizeSmall { get; set; }
        public Size ImageSizeLarge { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public Type DockWithinContainerBaseType { get; set; }
        public bool MdiMergeable { get; set; }
        public object Ribbon { get; set; }
        public bool IsDisposedOrDisposing { get; private set; }

        /// <summary>The form or control whose dock areas show the toolbars.</summary>
        public Control DockWithinContainer
        {
            get { return container; }
            set { container = value; Invalidate(); }
        }

        public event ToolClickEventHandler ToolClick;
        public event ToolEventHandler ToolValueChanged;
        public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown;
        public event BeforeToolDropdownEventHandler BeforeToolDropdown;
        public event ToolDropdownEventHandler AfterToolCloseup;
        public event ToolEventHandler AfterToolActivate;
        public event ToolEventHandler AfterToolDeactivate;

        internal void OnToolClick(ToolBase tool)
        {
            ToolClickEventArgs e = new ToolClickEventArgs(tool, null);
            tool.RaiseToolClick(e);
            if (tool.RootTool != null && tool.RootTool != tool) tool.RootTool.RaiseToolClick(e);
            ToolClick?.Invoke(this, e);
        }
        internal void OnToolValueChanged(ToolBase tool) { ToolValueChanged?.Invoke(this, new ToolEventArgs(tool)); }
        internal void OnBeforeToolDropdown(ToolBase tool) { OnBeforeToolDropdown(new BeforeToolDropdownEventArgs(tool)); }
        internal void OnBeforeToolDropdown(BeforeToolDropdownEventArgs e)
        {
            e.Tool.RaiseBeforeToolDropdown(e);
            if (e.Tool.RootTool != null && e.Tool.RootTool != e.Tool) e.Tool.RootTool.RaiseBeforeToolDropdown(e);
            BeforeToolDropdown?.Invoke(this, e);
        }
        internal void OnAfterToolCloseup(ToolBase tool) { AfterToolCloseup?.Invoke(this, new ToolDropdownEventArgs(tool)); }

        internal void Register(UltraToolbarsDockArea area) { if (!dockAreas.Contains(area)) dockAreas.Add(area); Invalidate(); }

        /// <summary>Redraws the toolbars soon (after the current event).</summary>
        internal void Invalidate()
        {
            if (initializing || pending) return;
            UltraToolbarsDockArea any = dockAreas.FirstOrDefault(a => a.IsHandleCreated && !a.IsDisposed);
            if (any != null) { pending = true; any.BeginInvoke((Action)(() => { pending = false; Render(); })); }
            else Render();
        }

        /// <summary>Fills each dock area with its toolbars.</summary>
        internal void Render()
        {
            EnsureDockAreas();
            foreach (UltraToolbarsDockArea area in dockAreas)
            {
                if (area.IsDisposed) continue;
                area.SuspendLayout();
                area.ClearStrips();
                foreach (UltraToolbar tb in Toolbars.Where(t => t.DockedPosition == area.DockedPosition && t.Visible).OrderByDescending(t => t.DockedRow).ThenByDescending(t => t.DockedColumn))
                {
                    ToolStrip strip;
                    IsMenuBarRendering = tb.IsMainMenuBar;
                    if (tb.IsMainMenuBar) strip = new MenuStrip();
                    else strip = new ToolStrip { GripStyle = tb.Settings.GrabHandleStyle == GrabHandleStyle.None || tb.Settings.GrabHandleStyle == GrabHandleStyle.Hidden ? ToolStripGripStyle.Hidden : ToolStripGripStyle.Visible };
                    strip.Name = tb.Key; strip.Tag = tb; strip.Text = tb.Text;
                    strip.ShowItemToolTips = ShowToolTips;
                    if (area.DockedPosition == DockedPosition.Left || area.DockedPosition == DockedPosition.Right) { strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow; strip.Dock = DockStyle.Left; }
                    else strip.Dock = DockStyle.Top;
                    FillItems(strip.Items, tb.Tools, tb.IsMainMenuBar);
                    IsMenuBarRendering = false;
                    area.AddStrip(strip);
                }
                area.ResumeLayout(true);
            }
            foreach (KeyValuePair<Control, string> kv in contextMenus.ToList()) AttachContextMenu(kv.Key, kv.Value);
        }

        private void EnsureDockAreas()
        {
            if (container == null) return;
            foreach (DockedPosition p in new[] { DockedPosition.Top, DockedPosition.Bottom, DockedPosition.Left, DockedPosition.Right })
            {
                if (!Toolbars.Any(t => t.DockedPosition == p)) continue;
                if (dockAreas.Any(a => a.DockedPosition == p && !a.IsDisposed)) continue;
                UltraToolbarsDockArea a = new UltraToolbarsDockArea { DockedPosition = p };
                dockAreas.Add(a); a.manager = this;
                container.Controls.Add(a);
            }
        }

        private void FillItems(ToolStripItemCollection items, ToolsCollection tools, bool onMenu)
        {
            foreach (ToolBase t in tools)
            {
                if (t.InstanceProps.IsFirstInGroup && items.Count > 0) items.Add(new ToolStripSeparator());
                items.Add(t.CreateItem(this, onMenu));
            }
        }

        internal void FillMenu(ToolStripItemCollection items, ToolsCollection tools) { FillItems(items, tools, true); }

        /// <summary>Shows a popup menu tool at the cursor.</summary>
        public void ShowPopup(string key) { ShowPopup(key, Cursor.Position); }
        public void ShowPopup(string key, Control owner) { ShowPopup(key, Cursor.Position); }
        public void ShowPopup(string key, Point screenLocation)
        {
            if (!(Tools.Exists(key) && Tools[key] is PopupMenuTool pm)) return;
            ContextMenuStrip cms = BuildContextMenu(pm);
            openPopup = cms;
            cms.Show(screenLocation);
        }
        public void ShowPopup(PopupMenuTool tool) { ShowPopup(tool.Key); }

        public void ClosePopups() { openPopup?.Close(); }

        private ContextMenuStrip BuildContextMenu(PopupMenuTool pm)
        {
            ContextMenuStrip cms = new ContextMenuStrip();
            FillMenu(cms.Items, pm.EffectiveTools);
            cms.Opening += (s, e) =>
            {
                BeforeToolDropdownEventArgs be = new BeforeToolDropdownEventArgs(pm) { SourceControl = cms.SourceControl };
                OnBeforeToolDropdown(be);
                e.Cancel = be.Cancel;
                cms.Items.Clear(); FillMenu(cms.Items, pm.EffectiveTools);
                if (cms.Items.Count == 0) e.Cancel = true;
            };
            return cms;
        }

        /// <summary>Shows the popup menu tool with this key as the control's context menu.</summary>
        public void SetContextMenuUltra(Control control, string key)
        {
            if (control == null) return;
            if (string.IsNullOrEmpty(key)) { contextMenus.Remove(control); control.ContextMenuStrip = null; return; }
            contextMenus[control] = key;
            AttachContextMenu(control, key);
        }
        public string GetContextMenuUltra(Control control) { return control != null && contextMenus.TryGetValue(control, out string k) ? k : null; }

        private void AttachContextMenu(Control control, string key)
        {
            if (Tools.Exists(key) && Tools[key] is PopupMenuTool pm) control.ContextMenuStrip = BuildContextMenu(pm);
        }

        private readonly Dictionary<Control, System.Windows.Forms.ToolTip> tips = new Dictionary<Control, System.Windows.Forms.ToolTip>();
        public void SetUltraToolTip(Control control, Infragistics.Win.UltraWinToolTip.UltraToolTipInfo info)
        {
            if (control == null) return;
            if (!tips.TryGetValue(control, out System.Windows.Forms.ToolTip t)) tips[control] = t = new System.Windows.Forms.ToolTip();
            t.ToolTipTitle = info?.ToolTipTitle ?? "";
            t.SetToolTip(control, info?.ToolTipText);
        }
        public Infragistics.Win.UltraWinToolTip.UltraToolTipInfo GetUltraToolTip(Control control) { return new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(); }
        public void ShowToolTip(Control control) { }
        public void HideToolTip() { }
        public void SetEnabled(string key, bool enabled) { if (Tools.Exists(key)) Tools[key].SharedProps.Enabled = enabled; }

        public void BeginUpdate() { initializing = true; }
        public void EndUpdate() { initializing = false; Invalidate(); }
        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; Invalidate(); }
        protected override void Dispose(bool disposing) { IsDisposedOrDisposing = true; base.Dispose(disposing); }
    }

    /// <summary>A docked strip of a form holding the toolbars of one side.</summary>
    public class UltraToolbarsDockArea : Panel
    {
        internal UltraToolbarsManager manager;
        private DockedPosition position;
        public UltraToolbarsDockArea() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; Dock = DockStyle.Top; }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return manager; }
            set { manager = value; value?.Register(this); }
        }

        public DockedPosition DockedPosition
        {
            get { return position; }
            set
            {
                position = value;
                Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : value == DockedPosition.Right ? DockStyle.Right : DockStyle.None;
            }
        }

        public bool UseAppStyling { get; set; }
        internal void ClearStrips() { Controls.Clear(); }
        internal void AddStrip(ToolStrip strip) { Controls.Add(strip); }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); manager?.Render(); }
    }
}
