// Stand-in for Infragistics NetAdvantage for WinForms: UltraWinDock (dock manager, panes), UltraWinExplorerBar,
// UltraWinListView and UltraWinSchedule (calendar views, appointments, recurrences) (a stand-in).
// Written from the callers: docked panes are panels with a caption at the host's sides, the explorer bar is a stack of
// group buttons over their containers, the list view is a ListView, the calendar views list their appointments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
    public enum WindowStyle { Default, Standard, VisualStudio2005, Office2003, Office2007 }
    public enum PaneButton { Close, Pin, Maximize, Menu }
    public enum DockChangeType { Docked, Floating, Pinned, Unpinned, Closed }

    public class PaneSettings
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance CaptionAppearance { get; set; } = new Appearance();
        public Appearance ActiveCaptionAppearance { get; set; } = new Appearance();
        public DefaultableBoolean AllowClose { get; set; }
        public DefaultableBoolean AllowPin { get; set; }
        public DefaultableBoolean AllowFloating { get; set; }
        public DefaultableBoolean AllowDockLeft { get; set; }
        public DefaultableBoolean AllowDockRight { get; set; }
        public DefaultableBoolean AllowDockTop { get; set; }
        public DefaultableBoolean AllowDockBottom { get; set; }
        public DefaultableBoolean AllowDragging { get; set; }
        public DefaultableBoolean AllowResize { get; set; }
        public DefaultableBoolean ShowCaption { get; set; }
        public DefaultableBoolean AllowMaximize { get; set; }
        public DefaultableBoolean AllowMinimize { get; set; }
        public DefaultableBoolean AllowDockAsTab { get; set; }
        public PaneDoubleClickAction DoubleClickAction { get; set; }
    }

    public abstract class DockablePaneBase
    {
        public string Key { get; set; }
        public object Tag { get; set; }
        public PaneSettings Settings { get; } = new PaneSettings();
        public UltraDockManager Manager { get; internal set; }
        public DockAreaPane DockAreaPane { get; internal set; }
        public DockablePaneBase Parent { get { return DockAreaPane; } }
        public virtual string Text { get; set; }
        public Size Size { get; set; }
    }

    /// <summary>A pane holding one control: shown in a panel with a caption at a side of the host.</summary>
    public class DockableControlPane : DockablePaneBase
    {
        internal readonly Panel Frame = new Panel { Dock = System.Windows.Forms.DockStyle.Fill };
        internal readonly Label Caption = new Label { Dock = System.Windows.Forms.DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText };
        private bool closed, pinned = true;

        public DockableControlPane() { Frame.Controls.Add(Caption); }
        public DockableControlPane(Control control) : this() { Control = control; }
        public DockableControlPane(string key, string text, Control control) : this(control) { Key = key; Text = text; }

        private Control control;
        public Control Control
        {
            get { return control; }
            set
            {
                if (control != null) Frame.Controls.Remove(control);
                control = value;
                if (value != null) { value.Dock = System.Windows.Forms.DockStyle.Fill; Frame.Controls.Add(value); value.BringToFront(); }
            }
        }

        public override string Text { get { return Caption.Text; } set { Caption.Text = value; } }
        public string TextTab { get; set; }
        public bool Closed
        {
            get { return closed; }
            // set by code (a workspace hiding its smart part): no closing listeners to ask, as a user's Close has
            set { if (closed != value) { if (value) { closed = true; DockAreaPane?.Layout(); Manager?.OnPaneHidden(this); } else Show(); } }
        }
        public bool Pinned { get { return pinned; } set { pinned = value; } }
        public bool IsVisible { get { return !closed; } }
        public bool IsActive { get { return Frame.ContainsFocus; } }
        public bool IsInView { get { return !closed; } }
        public DockedState DockedState { get; set; }

        public void Close()
        {
            if (closed) return;
            CancelablePaneEventArgs e = new CancelablePaneEventArgs(this);
            Manager?.OnPaneClosing(e);
            if (e.Cancel) return;
            closed = true;
            DockAreaPane?.Layout();
            Manager?.OnPaneHidden(this);
        }
        public void Show()
        {
            closed = false;
            DockAreaPane?.Layout();
            Manager?.OnPaneDisplayed(this);
        }
        public void Activate() { Show(); control?.Focus(); Manager?.OnActivePaneChanged(this); }
        public void Unpin() { pinned = false; }
        public bool IsFlyoutPaneDisplayed { get { return false; } }
        public void Flyout(bool activate, bool animate) { Show(); if (activate) Activate(); }
        public void Flyout(bool activate) { Flyout(activate, true); }
        public void Pin() { pinned = true; }
        public void Float() { }
        public void Float(bool b) { }
        public void Dock() { Show(); }
        public void Dock(bool b) { Show(); }
        public void Repaint() { Frame.Invalidate(true); }
        internal void ApplySettings()
        {
            Caption.Visible = Settings.ShowCaption != DefaultableBoolean.False && (DockAreaPane?.ChildPaneStyle != ChildPaneStyle.TabGroup);
        }
    }

    public enum DockedState { Docked, Floating }
    public enum DockedSide { Left, Right, Top, Bottom }
    public enum PaneDoubleClickAction { Default, None, ToggleDockedState, Maximize }

    public enum Location { Top, Bottom, Left, Right }
    public class DockGroupSettings { public Location TabLocation { get; set; } }

    /// <summary>A pane holding other panes.</summary>
    public abstract class DockableGroupPane : DockablePaneBase
    {
        public DockGroupSettings GroupSettings { get; } = new DockGroupSettings();
        public abstract DockablePanesCollection Panes { get; }
        public abstract ChildPaneStyle ChildPaneStyle { get; set; }
    }

    /// <summary>A side area of the host holding panes (stacked, or as tabs).</summary>
    public class DockAreaPane : DockableGroupPane
    {
        internal readonly Panel Area = new Panel();
        private readonly Splitter splitter = new Splitter();
        private DockedLocation location;
        private readonly DockablePanesCollection panes;
        private ChildPaneStyle childPaneStyle;
        public DockAreaPane() { panes = new DockablePanesCollection(this); splitter.SplitterMoved += (s, e) => base.Size = Area.Size; }
        public DockAreaPane(DockedLocation location) : this() { DockedLocation = location; }
        public DockAreaPane(DockedLocation location, string key) : this(location) { Key = key; }

        public override DockablePanesCollection Panes { get { return panes; } }
        public override ChildPaneStyle ChildPaneStyle { get { return childPaneStyle; } set { childPaneStyle = value; Layout(); } }
        public DockedLocation DockedLocation
        {
            get { return location; }
            set
            {
                location = value;
                // an area that fills the host (FillContainer) keeps filling it when a loaded layout names its side
                Area.Dock = Fill ? System.Windows.Forms.DockStyle.Fill : value == DockedLocation.DockedLeft ? System.Windows.Forms.DockStyle.Left : value == DockedLocation.DockedRight ? System.Windows.Forms.DockStyle.Right
                    : value == DockedLocation.DockedTop ? System.Windows.Forms.DockStyle.Top : value == DockedLocation.DockedBottom ? System.Windows.Forms.DockStyle.Bottom : System.Windows.Forms.DockStyle.Fill;
                if (!Fill) splitter.Dock = Area.Dock;
            }
        }
        public new Size Size { get { return Area.Size; } set { Area.Size = value; base.Size = value; } }
        public bool Closed { get { return Panes.Cast<DockableControlPane>().All(p => p.Closed); } }
        public void Unpin() { foreach (DockableControlPane p in Panes.OfType<DockableControlPane>()) p.Unpin(); }
        public void Pin() { foreach (DockableControlPane p in Panes.OfType<DockableControlPane>()) p.Pin(); }
        /// <summary>Docks the area at a side of the host.</summary>
        public void Dock(DockedSide side)
        {
            DockedLocation = side == DockedSide.Left ? DockedLocation.DockedLeft : side == DockedSide.Right ? DockedLocation.DockedRight : side == DockedSide.Top ? DockedLocation.DockedTop : DockedLocation.DockedBottom;
            Layout();
        }

        internal bool Fill;
        internal void Attach(Control host)
        {
            if (Fill) { Area.Dock = System.Windows.Forms.DockStyle.Fill; splitter.Visible = false; }
            if (Area.Parent == host) return;
            if (Area.Width < 50 && (location == DockedLocation.DockedLeft || location == DockedLocation.DockedRight)) Area.Width = base.Size.Width > 0 ? base.Size.Width : 250;
            if (Area.Height < 50 && (location == DockedLocation.DockedTop || location == DockedLocation.DockedBottom)) Area.Height = base.Size.Height > 0 ? base.Size.Height : 200;
            host.Controls.Add(splitter);
            host.Controls.Add(Area);
            host.SizeChanged += (s, e) => FitIn();
            if (Fill) Area.BringToFront(); else { splitter.SendToBack(); Area.SendToBack(); }
            Layout();
        }

        /// <summary>Stacks the visible panes (or shows them as tabs) and hides the area when all are closed.</summary>
        internal void Layout()
        {
            Area.SuspendLayout();
            Area.Controls.Clear();
            List<DockableControlPane> shown = Panes.Cast<DockableControlPane>().Where(p => !p.Closed).ToList();
            if (ChildPaneStyle == ChildPaneStyle.TabGroup && shown.Count > 1)
            {
                TabControl tabs = new TabControl { Dock = System.Windows.Forms.DockStyle.Fill, Alignment = TabAlignment.Bottom };
                foreach (DockableControlPane p in shown) { p.ApplySettings(); TabPage page = new TabPage(p.TextTab ?? p.Text); page.Controls.Add(p.Frame); tabs.TabPages.Add(page); }
                Area.Controls.Add(tabs);
            }
            else
            {
                bool vertical = ChildPaneStyle != ChildPaneStyle.VerticalSplit;
                for (int i = shown.Count - 1; i >= 0; i--)
                {
                    DockableControlPane p = shown[i];
                    p.ApplySettings();
                    p.Frame.Dock = i == shown.Count - 1 ? System.Windows.Forms.DockStyle.Fill : (vertical ? System.Windows.Forms.DockStyle.Top : System.Windows.Forms.DockStyle.Left);
                    if (i < shown.Count - 1) { if (vertical) p.Frame.Height = Math.Max(100, Area.Height / shown.Count); else p.Frame.Width = Math.Max(100, Area.Width / shown.Count); }
                    Area.Controls.Add(p.Frame);
                }
            }
            Area.ResumeLayout(true);
            Area.Visible = shown.Count > 0;
            splitter.Visible = shown.Count > 0 && Area.Dock != System.Windows.Forms.DockStyle.Fill;
            FitIn();
        }

        /// <summary>Keeps the area (its size as set, loaded or dragged) within its host: a layout saved in a larger window would push its top or side out of sight.</summary>
        private void FitIn()
        {
            Control host = Area.Parent;
            if (host == null || Area.Dock == System.Windows.Forms.DockStyle.Fill) return;
            if (base.Size.IsEmpty) base.Size = Area.Size;
            if (Area.Dock == System.Windows.Forms.DockStyle.Top || Area.Dock == System.Windows.Forms.DockStyle.Bottom)
                Area.Height = Math.Min(base.Size.Height, Math.Max(50, host.ClientSize.Height - splitter.Height));
            else
                Area.Width = Math.Min(base.Size.Width, Math.Max(50, host.ClientSize.Width - splitter.Width));
        }
    }

    public class DockablePanesCollection : IEnumerable<DockablePaneBase>, IEnumerable
    {
        private readonly List<DockablePaneBase> panes = new List<DockablePaneBase>();
        private readonly DockAreaPane owner;
        internal DockablePanesCollection(DockAreaPane owner) { this.owner = owner; }
        public int Count { get { return panes.Count; } }
        public DockablePaneBase this[int i] { get { return panes[i]; } }
        public DockablePaneBase this[string key] { get { return panes.FirstOrDefault(p => p.Key == key); } }
        public bool Exists(string key) { return panes.Any(p => p.Key == key); }
        public void Add(DockablePaneBase pane) { pane.DockAreaPane = owner; pane.Manager = owner.Manager; panes.Add(pane); owner.Layout(); }
        public void AddRange(DockablePaneBase[] range) { foreach (DockablePaneBase p in range) Add(p); }
        public void Remove(DockablePaneBase pane) { panes.Remove(pane); owner.Layout(); }
        public IEnumerator<DockablePaneBase> GetEnumerator() { return panes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return panes.GetEnumerator(); }
    }

    public class DockAreasCollection : List<DockAreaPane>
    {
        private readonly UltraDockManager manager;
        internal DockAreasCollection(UltraDockManager manager) { this.manager = manager; }
        public new void Add(DockAreaPane area) { area.Manager = manager; base.Add(area); foreach (DockablePaneBase p in area.Panes) p.Manager = manager; manager.AttachArea(area); }
        public void AddRange(DockAreaPane[] range) { foreach (DockAreaPane a in range) Add(a); }
        public DockAreaPane this[string key] { get { return Find(a => a.Key == key); } }
    }

    public class ControlPanesCollection : IEnumerable<DockableControlPane>, IEnumerable
    {
        private readonly UltraDockManager manager;
        internal ControlPanesCollection(UltraDockManager manager) { this.manager = manager; }
        private IEnumerable<DockableControlPane> All { get { return manager.DockAreas.SelectMany(a => a.Panes.OfType<DockableControlPane>()); } }
        public int Count { get { return All.Count(); } }
        public DockableControlPane this[int i] { get { return All.ElementAt(i); } }
        public DockableControlPane this[string key] { get { return All.FirstOrDefault(p => p.Key == key); } }
        public DockableControlPane this[Control c] { get { return All.FirstOrDefault(p => p.Control == c); } }
        public bool Exists(string key) { return All.Any(p => p.Key == key); }
        public IEnumerator<DockableControlPane> GetEnumerator() { return All.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class PaneEventArgs : EventArgs
    {
        public PaneEventArgs(DockableControlPane pane) { Pane = pane; }
        public DockableControlPane Pane { get; }
    }
    public delegate void PaneEventHandler(object sender, PaneEventArgs e);

    public class CancelablePaneEventArgs : CancelEventArgs
    {
        public CancelablePaneEventArgs(DockableControlPane pane) { Pane = pane; }
        public DockableControlPane Pane { get; }
    }
    public delegate void CancelablePaneEventHandler(object sender, CancelablePaneEventArgs e);

    public class BeforeDockChangeEventArgs : CancelablePaneEventArgs
    {
        public BeforeDockChangeEventArgs(DockableControlPane pane, DockChangeType type) : base(pane) { ChangeType = type; }
        public DockChangeType ChangeType { get; }
    }
    public delegate void BeforeDockChangeEventHandler(object sender, BeforeDockChangeEventArgs e);

    public class PaneButtonEventArgs : EventArgs
    {
        public PaneButtonEventArgs(DockableControlPane pane, PaneButton button) { Pane = pane; Button = button; }
        public DockableControlPane Pane { get; }
        public PaneButton Button { get; }
    }
    public delegate void PaneButtonEventHandler(object sender, PaneButtonEventArgs e);

    public class CancelablePaneButtonEventArgs : CancelEventArgs
    {
        public CancelablePaneButtonEventArgs(DockableControlPane pane, PaneButton button) { Pane = pane; Button = button; }
        public DockableControlPane Pane { get; }
        public PaneButton Button { get; }
    }
    public delegate void CancelablePaneButtonEventHandler(object sender, CancelablePaneButtonEventArgs e);

    /// <summary>Docks controls at the sides of a host control as captioned panes.</summary>
    public class UltraDockManager : Component, ISupportInitialize
    {
        private Control host;
        public UltraDockManager() { DockAreas = new DockAreasCollection(this); ControlPanes = new ControlPanesCollection(this); }
        public UltraDockManager(IContainer container) : this() { container?.Add(this); }

        public DockAreasCollection DockAreas { get; }
        public ControlPanesCollection ControlPanes { get; }
        public Control HostControl { get { return host; } set { host = value; foreach (DockAreaPane a in DockAreas) AttachArea(a); } }
        public PaneSettings DefaultPaneSettings { get; } = new PaneSettings();
        public WindowStyle WindowStyle { get; set; }
        public DragWindowStyle DragWindowStyle { get; set; }
        /// <summary>Moves to the pane after the active one (the navigator's next pane), if there are panes.</summary>
        public void ShowNavigator()
        {
            List<DockableControlPane> panes = ControlPanes.Where(p => !p.Closed).ToList();
            if (panes.Count == 0) return;
            panes[(panes.IndexOf(ActivePane) + 1) % panes.Count].Activate();
        }
        /// <summary>FillContainer: the dock area added last fills the host.</summary>
        public DockAreaLayoutStyle LayoutStyle { get; set; }
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowPinButton { get; set; } = true;
        public bool ShowMaximizeButton { get; set; }
        public bool ShowMenuButton { get; set; }
        public bool ShowDisabledButtons { get; set; }
        public bool UseDefaultContextMenus { get; set; }
        public DefaultableBoolean ShowUnpinnedTabAreas { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public bool UseAppStyling { get; set; }
        public bool AnimationEnabled { get; set; }
        public Appearance CaptionAppearance { get; set; } = new Appearance();
        public Appearance Appearance { get; set; } = new Appearance();
        public DockableControlPane ActivePane { get; private set; }
        public object ImageList { get; set; }

        public event BeforeDockChangeEventHandler BeforeDockChange;
        public event CancelablePaneEventHandler BeforeToggleDockState;
        public event PaneButtonEventHandler AfterPaneButtonClick;
        public event CancelablePaneButtonEventHandler BeforePaneButtonClick;
        public event PaneEventHandler PaneHidden;
        public event PaneEventHandler PaneDisplayed;
        public event EventHandler ActivePaneChanged;
        public event CancelablePaneEventHandler BeforeClosePane;

        internal void AttachArea(DockAreaPane a)
        {
            if (host == null) return;
            if (LayoutStyle == DockAreaLayoutStyle.FillContainer) a.Fill = true;
            a.Attach(host);
        }

        internal void OnPaneClosing(CancelablePaneEventArgs e)
        {
            BeforeClosePane?.Invoke(this, e);
            if (!e.Cancel && BeforeDockChange != null) { BeforeDockChangeEventArgs be = new BeforeDockChangeEventArgs(e.Pane, DockChangeType.Closed); BeforeDockChange(this, be); e.Cancel = be.Cancel; }
        }
        internal void OnPaneHidden(DockableControlPane p) { PaneHidden?.Invoke(this, new PaneEventArgs(p)); AfterPaneButtonClick?.Invoke(this, new PaneButtonEventArgs(p, PaneButton.Close)); }
        internal void OnPaneDisplayed(DockableControlPane p) { PaneDisplayed?.Invoke(this, new PaneEventArgs(p)); }
        internal void OnActivePaneChanged(DockableControlPane p) { ActivePane = p; ActivePaneChanged?.Invoke(this, EventArgs.Empty); }

        /// <summary>Docks controls together at one side; each gets a pane.</summary>
        public DockAreaPane DockControls(Control[] controls, DockedLocation location, ChildPaneStyle style)
        {
            DockAreaPane area = new DockAreaPane(location) { ChildPaneStyle = style, Manager = this };
            foreach (Control c in controls) area.Panes.Add(new DockableControlPane(c.Name, c.Text, c));
            DockAreas.Add(area);
            return area;
        }
        public DockAreaPane DockControls(Control[] controls, DockedLocation location) { return DockControls(controls, location, ChildPaneStyle.VerticalSplit); }

        public DockableControlPane PaneFromControl(Control control) { return ControlPanes[control]; }
        public DockablePaneBase PaneFromKey(string key) { return ControlPanes[key]; }

        /// <summary>Closes a pane after asking listeners (BeforeToggleDockState/BeforeDockChange).</summary>
        public void TogglePane(DockableControlPane p)
        {
            CancelablePaneEventArgs e = new CancelablePaneEventArgs(p);
            BeforeToggleDockState?.Invoke(this, e);
            if (!e.Cancel) p.Closed = !p.Closed;
        }

        public void FlyIn(bool animate) { }
        public void ShowAll() { foreach (DockableControlPane p in ControlPanes) p.Show(); }
        public void CloseAll() { foreach (DockableControlPane p in ControlPanes) p.Close(); }
        public void BeginUpdate() { }
        public void EndUpdate() { foreach (DockAreaPane a in DockAreas) a.Layout(); }
        public void BeginInit() { }
        public void EndInit() { }
        public void SaveAsXML(string file) { using (System.IO.Stream s = System.IO.File.Create(file)) SaveAsXML(s); }
        public void LoadFromXML(string file) { using (System.IO.Stream s = System.IO.File.OpenRead(file)) LoadFromXML(s); }
        /// <summary>The layout: each dock area's side and size, with its panes (which panes show is the workspace's: not loaded).</summary>
        public void SaveAsXML(System.IO.Stream s)
        {
            new System.Xml.Linq.XElement("DockLayout", DockAreas.Select(a => new System.Xml.Linq.XElement("Area",
                new System.Xml.Linq.XAttribute("Location", a.DockedLocation), new System.Xml.Linq.XAttribute("Width", a.Size.Width), new System.Xml.Linq.XAttribute("Height", a.Size.Height),
                a.Panes.Select(p => new System.Xml.Linq.XElement("Pane", new System.Xml.Linq.XAttribute("Key", p.Key ?? "")))))).Save(s);
        }
        public void LoadFromXML(System.IO.Stream s)
        {
            List<System.Xml.Linq.XElement> areas = System.Xml.Linq.XElement.Load(s).Elements("Area").ToList();
            for (int i = 0; i < areas.Count && i < DockAreas.Count; i++)
            {
                DockAreaPane a = DockAreas[i];
                a.DockedLocation = (DockedLocation)Enum.Parse(typeof(DockedLocation), (string)areas[i].Attribute("Location"));
                a.Size = new Size((int)areas[i].Attribute("Width"), (int)areas[i].Attribute("Height"));
            }
        }
    }

    /// <summary>The strip where unpinned panes show their tabs (kept empty here).</summary>
    public class UnpinnedTabArea : Control
    {
        public UltraDockManager Owner { get; set; }
    }

    public class AutoHideControl : Control
    {
        public UltraDockManager Owner { get; set; }
    }

    public class WindowDockingArea : Panel
    {
        public UltraDockManager Owner { get; set; }
    }

    public class DockableWindow : Panel
    {
        public UltraDockManager Owner { get; set; }
    }
}

namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum ItemClickAction { None, SelectItem }
    public enum GroupAnimationStyle { Default, None }

    public class ExplorerBarMargins
    {
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }

    public class GroupSettings
    {
        public GroupStyle Style { get; set; }
        public int ContainerHeight { get; set; }
        public DefaultableBoolean HeaderVisible { get; set; }
        public ExplorerBarMargins ItemAreaOuterMargins { get; } = new ExplorerBarMargins();
        public ExplorerBarMargins ItemAreaInnerMargins { get; } = new ExplorerBarMargins();
        public DefaultableBoolean ShowExpansionIndicator { get; set; }
        public ShowInkButton ShowInkButton { get; set; }
        public DefaultableBoolean AllowEdit { get; set; }
        public DefaultableBoolean AllowDrag { get; set; }
        public DefaultableBoolean AllowItemDrop { get; set; }
        public DefaultableBoolean UseLargeImages { get; set; }
        public DefaultableBoolean Enabled { get; set; }
        public DefaultableBoolean ShowToolTips { get; set; }
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public Appearance ItemAreaAppearance { get; set; } = new Appearance();
        public Appearance HotTrackAppearance { get; set; } = new Appearance();
        public Appearance SelectedAppearance { get; set; } = new Appearance();
        public Appearance ActiveAppearance { get; set; } = new Appearance();
        public Appearance ActiveHeaderAppearance { get; set; } = new Appearance();
        public Appearance SelectedHeaderAppearance { get; set; } = new Appearance();
        public AppearancesSmallHolder AppearancesSmall { get; } = new AppearancesSmallHolder();
        public AppearancesSmallHolder AppearancesLarge { get; } = new AppearancesSmallHolder();
    }

    public class AppearancesSmallHolder
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public Appearance ItemAppearance { get; set; } = new Appearance();
        public Appearance ActiveHeaderAppearance { get; set; } = new Appearance();
        public Appearance NavigationPaneHeaderAppearance { get; set; } = new Appearance();
    }

    /// <summary>The panel a control-container group shows.</summary>
    public class UltraExplorerBarContainerControl : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public UltraExplorerBarGroup Group { get; set; }
    }

    public class UltraExplorerBarItem
    {
        public UltraExplorerBarItem() { }
        public UltraExplorerBarItem(string key) { Key = key; Text = key; }
        public string Key { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public bool Visible { get; set; } = true;
        public UltraExplorerBarGroup Group { get; internal set; }
    }

    public class ItemsCollection : List<UltraExplorerBarItem>
    {
        internal UltraExplorerBarGroup Group;
        public UltraExplorerBarItem Add(string key, string text) { UltraExplorerBarItem i = new UltraExplorerBarItem(key) { Text = text, Group = Group }; base.Add(i); Group?.Bar?.Relayout(); return i; }
        public UltraExplorerBarItem this[string key] { get { return Find(i => i.Key == key); } }
        public bool Exists(string key) { return Find(i => i.Key == key) != null; }
    }

    /// <summary>A group: a header button that shows its container (or its items).</summary>
    public class UltraExplorerBarGroup
    {
        private bool visible = true, expanded = true;
        public UltraExplorerBarGroup() { Items = new ItemsCollection { Group = this }; }
        public UltraExplorerBarGroup(string key) : this() { Key = key; Text = key; }
        public string Key { get; set; }
        private string text;
        public string Text { get { return text; } set { text = value; Bar?.Relayout(); } }
        public override string ToString() { return Text; } // as the real group: My Jobs' Goto Inventory/Repository pick the group by its text
        public object Tag { get; set; }
        public UltraExplorerBar Bar { get; internal set; }
        public UltraExplorerBar ExplorerBar { get { return Bar; } }
        public GroupSettings Settings { get; } = new GroupSettings();
        public Appearance Appearance { get; set; } = new Appearance();
        public ItemsCollection Items { get; }
        public int Index { get { return Bar == null ? -1 : Bar.Groups.IndexOf(this); } }
        public string ToolTipText { get; set; }
        private UltraExplorerBarContainerControl container;
        public UltraExplorerBarContainerControl Container
        {
            get { return container; }
            set { container = value; if (value != null) value.Group = this; Bar?.Relayout(); }
        }
        public bool Visible { get { return visible; } set { visible = value; Bar?.Relayout(); } }
        public bool Expanded { get { return expanded; } set { expanded = value; Bar?.Relayout(); } }
        public bool Enabled { get; set; } = true;
        public bool Selected
        {
            get { return Bar != null && Bar.SelectedGroup == this; }
            set { if (value && Bar != null) Bar.SelectedGroup = this; }
        }
        public bool Active { get { return Selected; } set { Selected = value; } }
        /// <summary>The group's surface; its header element and (for the shown group) its item area are children.</summary>
        public UIElement UIElement
        {
            get
            {
                UIElement e = new UIElement(Bar, Bar == null ? Rectangle.Empty : Bar.HeaderRect(this), this);
                e.ChildElements.Add(new UltraExplorerBarGroupHeaderUIElement(e) { Control = Bar, Rect = e.Rect });
                if (Bar != null && Bar.SelectedGroup == this) e.ChildElements.Add(new ItemAreaOuterUIElement(e) { Control = Bar, Rect = Bar.ItemAreaRect });
                return e;
            }
        }
    }

    public class GroupsCollection : IEnumerable<UltraExplorerBarGroup>, IEnumerable
    {
        private readonly List<UltraExplorerBarGroup> groups = new List<UltraExplorerBarGroup>();
        private readonly UltraExplorerBar bar;
        internal GroupsCollection(UltraExplorerBar bar) { this.bar = bar; }
        public int Count { get { return groups.Count; } }
        public UltraExplorerBarGroup this[int i] { get { return groups[i]; } }
        public UltraExplorerBarGroup this[string key] { get { return groups.FirstOrDefault(g => g.Key == key); } }
        public bool Exists(string key) { return groups.Any(g => g.Key == key); }
        public int IndexOf(UltraExplorerBarGroup g) { return groups.IndexOf(g); }
        public int IndexOf(string key) { return groups.FindIndex(g => g.Key == key); }
        public UltraExplorerBarGroup Add(string key, string text) { UltraExplorerBarGroup g = new UltraExplorerBarGroup(key) { Text = text }; Add(g); return g; }
        public UltraExplorerBarGroup Add(string key) { return Add(key, key); }
        public UltraExplorerBarGroup Add(UltraExplorerBarGroup g) { g.Bar = bar; groups.Add(g); bar.Relayout(); return g; }
        public void AddRange(UltraExplorerBarGroup[] range) { foreach (UltraExplorerBarGroup g in range) { g.Bar = bar; groups.Add(g); } bar.Relayout(); }
        public UltraExplorerBarGroup Insert(int index, UltraExplorerBarGroup g) { g.Bar = bar; groups.Insert(index, g); bar.Relayout(); return g; }
        public void Remove(UltraExplorerBarGroup g) { groups.Remove(g); bar.Relayout(); }
        public void Clear() { groups.Clear(); bar.Relayout(); }
        public IEnumerator<UltraExplorerBarGroup> GetEnumerator() { return groups.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return groups.GetEnumerator(); }
    }

    public class ItemAreaOuterUIElement : UIElement { public ItemAreaOuterUIElement(UIElement parent) : base(parent) { } }
    public class UltraExplorerBarGroupHeaderUIElement : UIElement { public UltraExplorerBarGroupHeaderUIElement(UIElement parent) : base(parent) { } }
    public class NavigationOverflowButtonAreaUIElement : UIElement { public NavigationOverflowButtonAreaUIElement(UIElement parent) : base(parent) { } }
    public class NavigationOverflowQuickCustomizeButtonUIElement : UIElement { public NavigationOverflowQuickCustomizeButtonUIElement(UIElement parent) : base(parent) { } }

    public class CancelableContextMenuInitializingEventArgs : CancelEventArgs
    {
        public CancelableContextMenuInitializingEventArgs(object item, ContextMenuStrip menu) { SelectedItem = item; ContextMenuStrip = menu; }
        public object SelectedItem { get; }
        public ContextMenuStrip ContextMenuStrip { get; }
        public ContextMenu ContextMenu { get; set; }
    }
    public delegate void ContextMenuInitializingEventHandler(object sender, CancelableContextMenuInitializingEventArgs e);

    public class GroupEventArgs : EventArgs
    {
        public GroupEventArgs(UltraExplorerBarGroup group) { Group = group; }
        public UltraExplorerBarGroup Group { get; }
    }
    public delegate void GroupEventHandler(object sender, GroupEventArgs e);

    public class CancelableGroupEventArgs : CancelEventArgs
    {
        public CancelableGroupEventArgs(UltraExplorerBarGroup group) { Group = group; }
        public UltraExplorerBarGroup Group { get; }
    }
    public delegate void CancelableGroupEventHandler(object sender, CancelableGroupEventArgs e);

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(UltraExplorerBarItem item) { Item = item; }
        public UltraExplorerBarItem Item { get; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);

    /// <summary>An Outlook-style bar: the selected group's container fills the bar, the group headers are buttons below.</summary>
    public class UltraExplorerBar : Control, ISupportInitialize
    {
        private readonly Panel content = new Panel { Dock = System.Windows.Forms.DockStyle.Fill };
        private readonly FlowLayoutPanel headers = new FlowLayoutPanel { Dock = System.Windows.Forms.DockStyle.Bottom, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true };
        private UltraExplorerBarGroup selected;
        private bool initializing;

        public UltraExplorerBar()
        {
            Groups = new GroupsCollection(this);
            Controls.Add(content); Controls.Add(headers);
        }

        public GroupsCollection Groups { get; }
        public GroupSettings GroupSettings { get; } = new GroupSettings();
        public UltraExplorerBarStyle Style { get; set; }
        public ScrollbarStyle Scrollbars { get; set; }
        public ItemSettings ItemSettings { get; } = new ItemSettings();
        public ViewSettings ViewSettings { get; } = new ViewSettings();
        public NavigationPaneOptions NavigationOptions { get; } = new NavigationPaneOptions();
        public int GroupSpacing { get; set; }
        public ExplorerBarMargins Margins { get; } = new ExplorerBarMargins();
        public DefaultableBoolean UseLargeGroupHeaderImages { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public IUIElementCreationFilter CreationFilter { get; set; }
        public IUIElementDrawFilter DrawFilter { get; set; }
        public object ImageListSmall { get; set; }
        public object ImageListLarge { get; set; }
        public int NavigationMaxGroupHeaders { get; set; } = -1;
        public bool ShowDefaultContextMenu { get; set; }
        public UltraExplorerBarGroup ActiveGroup { get { return selected; } set { SelectedGroup = value; } }

        public event ContextMenuInitializingEventHandler ContextMenuInitializing;
        public event GroupEventHandler SelectedGroupChanged;
        public event CancelableGroupEventHandler SelectedGroupChanging;
        public event GroupEventHandler ActiveGroupChanged;
        public event GroupEventHandler GroupClick;
        public event ItemClickEventHandler ItemClick;

        public UltraExplorerBarGroup SelectedGroup
        {
            get { return selected; }
            set
            {
                if (selected == value) return;
                if (value != null)
                {
                    CancelableGroupEventArgs ce = new CancelableGroupEventArgs(value);
                    SelectedGroupChanging?.Invoke(this, ce);
                    if (ce.Cancel) return;
                }
                selected = value;
                Relayout();
                SelectedGroupChanged?.Invoke(this, new GroupEventArgs(value));
                ActiveGroupChanged?.Invoke(this, new GroupEventArgs(value));
            }
        }

        /// <summary>Shows the selected group's container and a header button for each visible group.</summary>
        internal void Relayout()
        {
            if (initializing) return;
            if (selected == null || !Groups.Contains(selected) || !selected.Visible) selected = Groups.FirstOrDefault(g => g.Visible);
            SuspendLayout();
            content.Controls.Clear();
            if (selected != null)
            {
                if (selected.Container != null) { selected.Container.Dock = System.Windows.Forms.DockStyle.Fill; selected.Container.Visible = true; content.Controls.Add(selected.Container); }
                else
                {
                    ListBox items = new ListBox { Dock = System.Windows.Forms.DockStyle.Fill, IntegralHeight = false };
                    foreach (UltraExplorerBarItem i in selected.Items) if (i.Visible) items.Items.Add(i.Text);
                    UltraExplorerBarGroup g = selected;
                    items.Click += (s, e) => { if (items.SelectedIndex >= 0) ItemClick?.Invoke(this, new ItemEventArgs(g.Items.Where(x => x.Visible).ElementAt(items.SelectedIndex))); };
                    content.Controls.Add(items);
                }
            }
            headers.Controls.Clear();
            foreach (UltraExplorerBarGroup g in Groups)
            {
                if (!g.Visible) continue;
                UltraExplorerBarGroup grp = g;
                Button b = new Button { Text = g.Text, Width = Math.Max(50, ClientSize.Width - 6), Height = 28, FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft, Tag = g, Enabled = g.Enabled };
                if (g == selected) b.Font = new Font(Font, FontStyle.Bold);
                if (g.Settings.AppearancesSmall.Appearance.Image is Image img || GroupSettings.AppearancesSmall.Appearance.Image is Image) { b.Image = g.Settings.AppearancesSmall.Appearance.Image as Image; b.ImageAlign = ContentAlignment.MiddleLeft; b.TextImageRelation = TextImageRelation.ImageBeforeText; }
                b.Click += (s, e) => { SelectedGroup = grp; GroupClick?.Invoke(this, new GroupEventArgs(grp)); };
                b.MouseUp += (s, e) =>
                {
                    if (e.Button != MouseButtons.Right) return;
                    ContextMenuStrip cms = new ContextMenuStrip();
                    CancelableContextMenuInitializingEventArgs ce = new CancelableContextMenuInitializingEventArgs(grp, cms);
                    ContextMenuInitializing?.Invoke(this, ce);
                    if (!ce.Cancel && cms.Items.Count > 0) cms.Show(b, e.Location);
                };
                headers.Controls.Add(b);
            }
            ResumeLayout(true);
        }

        protected override void OnClientSizeChanged(EventArgs e) { base.OnClientSizeChanged(e); foreach (Control b in headers.Controls) b.Width = Math.Max(50, ClientSize.Width - 6); }

        internal Rectangle ItemAreaRect { get { return content.Bounds; } }

        internal Rectangle HeaderRect(UltraExplorerBarGroup g)
        {
            foreach (Control b in headers.Controls) if (b.Tag == g) return RectangleToClient(b.RectangleToScreen(b.ClientRectangle));
            return Rectangle.Empty;
        }

        public UIElement UIElement
        {
            get
            {
                return new UIElement(this, ClientRectangle, this)
                {
                    HitTest = p =>
                    {
                        foreach (UltraExplorerBarGroup g in Groups) if (HeaderRect(g).Contains(p)) return new UIElement(this, HeaderRect(g), g);
                        return new UIElement(this, ClientRectangle, this);
                    }
                };
            }
        }

        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; Relayout(); }
    }

    public class ItemSettings
    {
        public Appearance HotTrackAppearance { get; set; } = new Appearance();
        public Appearance SelectedAppearance { get; set; } = new Appearance();
        public Appearance ActiveAppearance { get; set; } = new Appearance();
        public Appearance Appearance { get; set; } = new Appearance();
        public DefaultableBoolean ShowToolTips { get; set; }
        public ItemClickAction ItemClickAction { get; set; }
    }

    public class ViewSettings
    {
        public Appearance Appearance { get; set; } = new Appearance();
    }

    public class NavigationPaneOptions
    {
        public bool ShowOverflowButtons { get; set; } = true;
    }
}

namespace Infragistics.Win.UltraWinListView
{
    public enum ItemSelectionType { Default, None, Single, Extended }
    public enum Sorting { None, Ascending, Descending }

    public class UltraListViewColumnBase
    {
        internal System.Windows.Forms.ColumnHeader Header = new System.Windows.Forms.ColumnHeader();
        public string Key { get; set; }
        public string Text { get { return Header.Text; } set { Header.Text = value; } }
        public int Width { get { return Header.Width; } set { Header.Width = value; } }
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public Appearance ItemAppearance { get; set; } = new Appearance();
        public Appearance SubItemAppearance { get; set; } = new Appearance();
        public object Tag { get; set; }
        public Type DataType { get; set; } = typeof(string);
        public string Format { get; set; }
        public IComparer SortComparer { get; set; }
        public DefaultableBoolean VisibleInDetailsView { get; set; }
        public int Index { get; internal set; }
        public bool Visible { get; set; } = true;
        public DefaultableBoolean ShowSortIndicators { get; set; }
        public DefaultableBoolean VisibleInTilesView { get; set; }
        public DefaultableBoolean VisibleInToolTip { get; set; }
        public Sorting Sorting { get; set; }
        /// <summary>The editor of the column's values (null: the default; this list view edits none).</summary>
        public object Editor { get; set; }
    }
    public class UltraListViewMainColumn : UltraListViewColumnBase { }
    public class UltraListViewSubItemColumn : UltraListViewColumnBase { }

    public class UltraListViewSubItemColumnsCollection : List<UltraListViewSubItemColumn>
    {
        private readonly UltraListView owner;
        internal UltraListViewSubItemColumnsCollection(UltraListView owner) { this.owner = owner; }
        public UltraListViewSubItemColumn Add(string key) { UltraListViewSubItemColumn c = new UltraListViewSubItemColumn { Key = key, Text = key, Index = Count }; base.Add(c); owner.Rebuild(); return c; }
        public UltraListViewSubItemColumn Add(string key, string text) { UltraListViewSubItemColumn c = Add(key); c.Text = text; return c; }
        public new void Add(UltraListViewSubItemColumn c) { c.Index = Count; base.Add(c); owner.Rebuild(); }
        public void AddRange(UltraListViewSubItemColumn[] cols) { foreach (UltraListViewSubItemColumn c in cols) Add(c); }
        public new void Clear() { base.Clear(); owner.Rebuild(); }
        public UltraListViewSubItemColumn this[string key] { get { return Find(c => c.Key == key); } }
        public bool Exists(string key) { return Find(c => c.Key == key) != null; }
    }

    public class UltraListViewSubItem
    {
        internal UltraListViewItem Item;
        internal UltraListViewSubItemColumn Column;
        private object value;
        public object Value { get { return value; } set { this.value = value; Item?.Sync(); } }
        public string Text { get { return Convert.ToString(value); } }
        public Appearance Appearance { get; set; } = new Appearance();
        public string Key { get { return Column?.Key; } }
    }

    public class UltraListViewSubItemsCollection : IEnumerable<UltraListViewSubItem>, IEnumerable
    {
        private readonly UltraListViewItem item;
        private readonly Dictionary<UltraListViewSubItemColumn, UltraListViewSubItem> map = new Dictionary<UltraListViewSubItemColumn, UltraListViewSubItem>();
        internal UltraListViewSubItemsCollection(UltraListViewItem item) { this.item = item; }
        public UltraListViewSubItem this[UltraListViewSubItemColumn c] { get { if (!map.TryGetValue(c, out UltraListViewSubItem s)) map[c] = s = new UltraListViewSubItem { Item = item, Column = c }; return s; } }
        public UltraListViewSubItem this[string key] { get { return item.Control == null ? null : this[item.Control.SubItemColumns[key]]; } }
        public UltraListViewSubItem this[int index] { get { return this[item.Control.SubItemColumns[index]]; } }
        public int Count { get { return item.Control == null ? map.Count : item.Control.SubItemColumns.Count; } }
        public IEnumerator<UltraListViewSubItem> GetEnumerator() { return map.Values.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>An item: a ListViewItem with a key, a value and sub-item values by column.</summary>
    public class UltraListViewItem
    {
        internal readonly ListViewItem Inner = new ListViewItem();
        private object value;
        public UltraListViewItem() { Inner.Tag = this; SubItems = new UltraListViewSubItemsCollection(this); }
        public UltraListViewItem(object value, object[] subItemValues) : this() { Value = value; pending = subItemValues; }
        public UltraListViewItem(object value, object[] subItemValues, object tag) : this(value, subItemValues) { Tag = tag; }
        private object[] pending;
        public string Key { get; set; }
        public object Value { get { return value; } set { this.value = value; Inner.Text = Convert.ToString(value); } }
        public string Text { get { return Inner.Text; } }
        public object Tag { get; set; }
        public UltraListView Control { get; internal set; }
        public UltraListViewSubItemsCollection SubItems { get; }
        public Appearance Appearance { get; set; } = new Appearance();
        public int Index { get { return Inner.Index; } }
        public bool IsSelected { get { return Inner.Selected; } set { Inner.Selected = value; } }
        public bool IsActive { get { return Inner.Focused; } }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        private UltraListViewGroup group;
        public UltraListViewGroup Group { get { return group; } set { group = value; Inner.Group = value?.Inner; } }
        public bool IsInEditMode { get { return false; } }
        public void Dispose() { Control?.Items.Remove(this); }
        public CheckState CheckState { get { return Inner.Checked ? CheckState.Checked : CheckState.Unchecked; } set { Inner.Checked = value == CheckState.Checked; } }
        public void Activate() { Inner.Focused = true; }
        public void BringIntoView() { Inner.EnsureVisible(); }

        internal void Attach(UltraListView lv)
        {
            Control = lv;
            if (pending != null) { for (int i = 0; i < pending.Length && i < lv.SubItemColumns.Count; i++) SubItems[lv.SubItemColumns[i]].Value = pending[i] is UltraListViewSubItem ? ((UltraListViewSubItem)pending[i]).Value : pending[i]; pending = null; }
            Sync();
        }

        internal void Sync()
        {
            if (Control == null) return;
            while (Inner.SubItems.Count > 1) Inner.SubItems.RemoveAt(1);
            foreach (UltraListViewSubItemColumn c in Control.SubItemColumns) Inner.SubItems.Add(SubItems[c].Text);
            string key = Control.ImageKeyFor(Appearance.Image);
            if (key != null) Inner.ImageKey = key;
            if (!Appearance.ForeColor.IsEmpty) Inner.ForeColor = Appearance.ForeColor;
        }
    }

    public class UltraListViewItemsCollection : IEnumerable<UltraListViewItem>, IEnumerable
    {
        private readonly UltraListView owner;
        internal UltraListViewItemsCollection(UltraListView owner) { this.owner = owner; }
        private IEnumerable<UltraListViewItem> All { get { return owner.Inner.Items.Cast<ListViewItem>().Select(i => (UltraListViewItem)i.Tag); } }
        public int Count { get { return owner.Inner.Items.Count; } }
        public UltraListViewItem this[int i] { get { return (UltraListViewItem)owner.Inner.Items[i].Tag; } }
        public UltraListViewItem this[string key] { get { return All.FirstOrDefault(i => i.Key == key); } }
        public bool Exists(string key) { return All.Any(i => i.Key == key); }
        public bool Contains(UltraListViewItem i) { return owner.Inner.Items.Contains(i.Inner); }
        public int IndexOf(UltraListViewItem i) { return owner.Inner.Items.IndexOf(i.Inner); }
        public UltraListViewItem Add(string key, object value) { UltraListViewItem i = new UltraListViewItem { Key = key, Value = value }; return Add(i); }
        public UltraListViewItem Add(UltraListViewItem i) { owner.Inner.Items.Add(i.Inner); i.Attach(owner); return i; }
        public void AddRange(UltraListViewItem[] items) { owner.Inner.BeginUpdate(); foreach (UltraListViewItem i in items) Add(i); owner.Inner.EndUpdate(); }
        public UltraListViewItem Insert(int index, UltraListViewItem i) { owner.Inner.Items.Insert(index, i.Inner); i.Attach(owner); return i; }
        public void Remove(UltraListViewItem i) { owner.Inner.Items.Remove(i.Inner); }
        public void RemoveAt(int index) { owner.Inner.Items.RemoveAt(index); }
        public void Clear() { owner.Inner.Items.Clear(); }
        public IEnumerator<UltraListViewItem> GetEnumerator() { return All.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraListViewSelectedItemsCollection : IEnumerable<UltraListViewItem>, IEnumerable
    {
        private readonly UltraListView owner;
        internal UltraListViewSelectedItemsCollection(UltraListView owner) { this.owner = owner; }
        private IEnumerable<UltraListViewItem> All { get { return owner.Inner.SelectedItems.Cast<ListViewItem>().Select(i => (UltraListViewItem)i.Tag); } }
        public int Count { get { return owner.Inner.SelectedItems.Count; } }
        public UltraListViewItem this[int i] { get { return (UltraListViewItem)owner.Inner.SelectedItems[i].Tag; } }
        public void Clear() { foreach (ListViewItem i in owner.Inner.SelectedItems.Cast<ListViewItem>().ToList()) i.Selected = false; }
        public void Add(UltraListViewItem i) { i.IsSelected = true; }
        public void AddRange(UltraListViewItem[] items) { foreach (UltraListViewItem i in items) Add(i); }
        public void Remove(UltraListViewItem i) { i.IsSelected = false; }
        public IEnumerator<UltraListViewItem> GetEnumerator() { return All.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraListViewGroup
    {
        internal readonly ListViewGroup Inner = new ListViewGroup();
        public UltraListViewGroup() { }
        public UltraListViewGroup(string key, string text) { Key = key; Text = text; }
        public string Key { get { return Inner.Name; } set { Inner.Name = value; } }
        public string Text { get { return Inner.Header; } set { Inner.Header = value; } }
        public object Tag { get; set; }
    }

    /// <summary>The groups, by key, kept in the inner ListView's groups in the same order.</summary>
    public class UltraListViewGroupsCollection : List<UltraListViewGroup>
    {
        private readonly UltraListView owner;
        internal UltraListViewGroupsCollection(UltraListView owner) { this.owner = owner; }
        public bool Exists(string key) { return Find(g => g.Key == key) != null; }
        public UltraListViewGroup this[string key] { get { return Find(g => g.Key == key); } }
        public UltraListViewGroup Add(string key) { return Add(key, key); }
        public UltraListViewGroup Add(string key, string text) { UltraListViewGroup g = new UltraListViewGroup(key, text); Add(g); return g; }
        public new void Add(UltraListViewGroup g) { base.Add(g); owner.Inner.Groups.Add(g.Inner); }
        public new void Clear() { base.Clear(); owner.Inner.Groups.Clear(); }
        public new void Sort(IComparer<UltraListViewGroup> comparer)
        {
            base.Sort(comparer);
            List<ListViewItem>[] members = this.Select(g => g.Inner.Items.Cast<ListViewItem>().ToList()).ToArray();
            owner.Inner.BeginUpdate();
            owner.Inner.Groups.Clear();
            for (int i = 0; i < Count; i++) { owner.Inner.Groups.Add(this[i].Inner); foreach (ListViewItem item in members[i]) item.Group = this[i].Inner; }
            owner.Inner.EndUpdate();
        }
    }

    public class ViewSettingsTiles
    {
        public bool SubItemsVisibleByDefault { get; set; }
    }

    public class ToolTipDisplayingEventArgs : CancelEventArgs
    {
        public ToolTipDisplayingEventArgs(UltraListViewItem item, UltraListViewSubItem subItem, string toolTipText) { Item = item; SubItem = subItem; ToolTipText = toolTipText; }
        public UltraListViewItem Item { get; }
        public UltraListViewSubItem SubItem { get; }
        public bool IsToolTipForSubItem { get { return SubItem != null; } }
        public string ToolTipText { get; set; }
    }
    public delegate void ToolTipDisplayingEventHandler(object sender, ToolTipDisplayingEventArgs e);

    public class ViewSettingsDetails
    {
        internal UltraListView Owner;
        public Size ImageSize { get; set; }
        public Appearance ColumnHeaderAppearance { get; set; } = new Appearance();
        public bool SubItemColumnsVisibleByDefault { get; set; } = true;
        public ImageList ImageList { get { return Owner.Inner.SmallImageList; } set { Owner.Inner.SmallImageList = value; } }
        public bool FullRowSelect { get { return Owner.Inner.FullRowSelect; } set { Owner.Inner.FullRowSelect = value; } }
        public bool AllowColumnSizing { get; set; }
        public bool AllowColumnMoving { get; set; }
        public bool AllowColumnSorting { get; set; }
        public CheckBoxStyle CheckBoxStyle { get { return Owner.Inner.CheckBoxes ? CheckBoxStyle.CheckBox : CheckBoxStyle.None; } set { Owner.Inner.CheckBoxes = value == CheckBoxStyle.CheckBox; } }
        public DefaultableBoolean ColumnsShowSortIndicators { get; set; }
        public DefaultableBoolean ColumnHeadersVisible { get; set; }
    }

    public class ViewSettingsList
    {
        public Size ImageSize { get; set; }
        public ImageList ImageList { get; set; }
        public CheckBoxStyle CheckBoxStyle { get; set; }
        public bool MultiColumn { get; set; }
    }

    public class ItemSettings
    {
        public DefaultableBoolean AllowEdit { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance SelectedAppearance { get; set; } = new Appearance();
        public Appearance ActiveAppearance { get; set; } = new Appearance();
        public Appearance HotTrackingAppearance { get; set; } = new Appearance();
        public bool HideSelection { get; set; }
        public ItemSelectionType SelectionType { get; set; }
        public DefaultableBoolean HotTracking { get; set; }
        public Image DefaultImage { get; set; }
        public DefaultableBoolean ShowToolTips { get; set; }
        public bool SubItemsVisibleInToolTipByDefault { get; set; }
    }

    public class ItemDoubleClickEventArgs : EventArgs
    {
        public ItemDoubleClickEventArgs(UltraListViewItem item) { Item = item; }
        public UltraListViewItem Item { get; }
    }
    public delegate void ItemDoubleClickEventHandler(object sender, ItemDoubleClickEventArgs e);

    public class ItemSelectionChangedEventArgs : EventArgs
    {
        public ItemSelectionChangedEventArgs(UltraListViewSelectedItemsCollection selected) { SelectedItems = selected; }
        public UltraListViewSelectedItemsCollection SelectedItems { get; }
    }
    public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);

    public class ItemSelectionChangingEventArgs : CancelEventArgs
    {
        public ItemSelectionChangingEventArgs(UltraListViewSelectedItemsCollection selected) { SelectedItems = selected; }
        public UltraListViewSelectedItemsCollection SelectedItems { get; }
    }
    public delegate void ItemSelectionChangingEventHandler(object sender, ItemSelectionChangingEventArgs e);

    public class ItemActivatedEventArgs : EventArgs
    {
        public ItemActivatedEventArgs(UltraListViewItem item) { Item = item; }
        public UltraListViewItem Item { get; }
    }
    public delegate void ItemActivatedEventHandler(object sender, ItemActivatedEventArgs e);

    public class ItemCheckStateChangedEventArgs : EventArgs
    {
        public ItemCheckStateChangedEventArgs(UltraListViewItem item) { Item = item; }
        public UltraListViewItem Item { get; }
    }
    public delegate void ItemCheckStateChangedEventHandler(object sender, ItemCheckStateChangedEventArgs e);

    /// <summary>The list view: a ListView in details view with a main column and sub-item columns.</summary>
    public class UltraListView : Control, ISupportInitialize
    {
        internal readonly ListView Inner = new ListView { Dock = System.Windows.Forms.DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, HideSelection = false };
        private readonly ImageList ownImages = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
        private UltraListViewStyle view = UltraListViewStyle.Details;

        public UltraListView()
        {
            Controls.Add(Inner);
            Items = new UltraListViewItemsCollection(this);
            SelectedItems = new UltraListViewSelectedItemsCollection(this);
            SubItemColumns = new UltraListViewSubItemColumnsCollection(this);
            ViewSettingsDetails = new ViewSettingsDetails { Owner = this };
            Inner.Columns.Add(MainColumn.Header);
            Inner.DoubleClick += (s, e) => { if (ActiveItem != null) ItemDoubleClick?.Invoke(this, new ItemDoubleClickEventArgs(ActiveItem)); };
            Inner.SelectedIndexChanged += (s, e) => ItemSelectionChanged?.Invoke(this, new ItemSelectionChangedEventArgs(SelectedItems));
            Inner.ItemChecked += (s, e) => ItemCheckStateChanged?.Invoke(this, new ItemCheckStateChangedEventArgs((UltraListViewItem)e.Item.Tag));
            Inner.MouseDown += (s, e) => OnMouseDown(e);
            Inner.MouseUp += (s, e) => OnMouseUp(e);
            Inner.MouseMove += (s, e) => OnMouseMove(e);
            Inner.MouseClick += (s, e) => OnMouseClick(e);
            Inner.Click += (s, e) => OnClick(e);
            Inner.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            Inner.KeyDown += (s, e) => OnKeyDown(e);
            Inner.DragDrop += (s, e) => OnDragDrop(e);
            Inner.DragOver += (s, e) => OnDragOver(e);
            Inner.DragEnter += (s, e) => OnDragEnter(e);
            Inner.ItemDrag += (s, e) => OnItemDrag(e);
            Groups = new UltraListViewGroupsCollection(this);
            Inner.ShowItemToolTips = true;
            Inner.ItemMouseHover += (s, e) => OnItemMouseHover((UltraListViewItem)e.Item.Tag);
        }

        /// <summary>Raises ToolTipDisplaying for the item under the mouse; the text it leaves is the item's tool tip.</summary>
        private void OnItemMouseHover(UltraListViewItem item)
        {
            if (ItemSettings.ShowToolTips == DefaultableBoolean.False) return;
            string text = item.Text;
            if (ItemSettings.SubItemsVisibleInToolTipByDefault)
                foreach (UltraListViewSubItemColumn c in SubItemColumns) text += Environment.NewLine + c.Text + ": " + item.SubItems[c].Text;
            ToolTipDisplayingEventArgs e = new ToolTipDisplayingEventArgs(item, null, text);
            ToolTipDisplaying?.Invoke(this, e);
            item.Inner.ToolTipText = e.Cancel ? string.Empty : e.ToolTipText;
        }

        protected virtual void OnItemDrag(ItemDragEventArgs e) { }

        public UltraListViewMainColumn MainColumn { get; } = new UltraListViewMainColumn();
        public UltraListViewSubItemColumnsCollection SubItemColumns { get; }
        public UltraListViewItemsCollection Items { get; }
        public UltraListViewSelectedItemsCollection SelectedItems { get; }
        public UltraListViewGroupsCollection Groups { get; }
        public ViewSettingsTiles ViewSettingsTiles { get; } = new ViewSettingsTiles();
        public ViewSettingsDetails ViewSettingsDetails { get; }
        public Infragistics.Win.UltraWinScrollBar.ScrollBarLook ScrollBarLook { get; set; } = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
        public ViewSettingsList ViewSettingsList { get; } = new ViewSettingsList();
        public ViewSettingsList ViewSettingsIcons { get; } = new ViewSettingsList();
        public ItemSettings ItemSettings { get; } = new ItemSettings();
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public IUIElementDrawFilter DrawFilter { get; set; }
        public IUIElementCreationFilter CreationFilter { get; set; }
        public bool ShowGroups { get { return Inner.ShowGroups; } set { Inner.ShowGroups = value; } }
        public override bool AllowDrop { get { return Inner.AllowDrop; } set { Inner.AllowDrop = value; base.AllowDrop = value; } }
        public UltraListViewStyle View
        {
            get { return view; }
            set
            {
                bool changed = view != value;
                view = value;
                Inner.View = value == UltraListViewStyle.Details ? System.Windows.Forms.View.Details : value == UltraListViewStyle.List ? System.Windows.Forms.View.List
                    : value == UltraListViewStyle.Icons ? System.Windows.Forms.View.LargeIcon : value == UltraListViewStyle.Tiles ? System.Windows.Forms.View.Tile : System.Windows.Forms.View.SmallIcon;
                if (changed) ViewChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public UltraListViewItem ActiveItem
        {
            get { return Inner.FocusedItem?.Tag as UltraListViewItem; }
            set { if (value != null) value.Inner.Focused = true; }
        }

        public event ItemDoubleClickEventHandler ItemDoubleClick;
        public event ItemSelectionChangedEventHandler ItemSelectionChanged;
        public event ItemSelectionChangingEventHandler ItemSelectionChanging;
        public event ItemActivatedEventHandler ItemActivated;
        public event ItemCheckStateChangedEventHandler ItemCheckStateChanged;
        public event EventHandler ViewChanged;
        public event ToolTipDisplayingEventHandler ToolTipDisplaying;

        public UltraListViewItem ItemFromPoint(Point p) { return Inner.GetItemAt(p.X, p.Y)?.Tag as UltraListViewItem; }
        public UltraListViewItem ItemFromPoint(int x, int y) { return ItemFromPoint(new Point(x, y)); }
        public UltraListViewItem ItemFromPoint(Point p, bool selectableAreaOnly) { return ItemFromPoint(p); }

        public UIElement UIElement
        {
            get { return new UIElement(this, ClientRectangle, this) { HitTest = HitTestElement }; }
        }

        /// <summary>What lies under a point: a column header, or an item.</summary>
        private UIElement HitTestElement(Point p)
        {
            UIElement root = new UIElement(this, ClientRectangle, this);
            if (Inner.View == System.Windows.Forms.View.Details && Inner.HeaderStyle != ColumnHeaderStyle.None)
            {
                int headerBottom = Inner.TopItem != null ? Inner.TopItem.Bounds.Top : Font.Height + 8;
                if (p.Y < headerBottom) return new UltraListViewColumnHeaderUIElement(root) { Control = this, Rect = new Rectangle(0, 0, Width, headerBottom) };
            }
            UltraListViewItem item = ItemFromPoint(p);
            if (item == null) return root;
            UltraListViewItemUIElement itemEl = new UltraListViewItemUIElement(root) { Control = this, Rect = item.Inner.Bounds };
            itemEl.AddContext(item);
            return itemEl;
        }

        internal void Rebuild()
        {
            Inner.BeginUpdate();
            while (Inner.Columns.Count > 1) Inner.Columns.RemoveAt(1);
            foreach (UltraListViewSubItemColumn c in SubItemColumns) Inner.Columns.Add(c.Header);
            foreach (UltraListViewItem i in Items) i.Sync();
            Inner.EndUpdate();
        }

        internal string ImageKeyFor(object img)
        {
            if (img is string s) return s;
            if (!(img is Image image)) { if (ItemSettings.DefaultImage == null) return null; image = ItemSettings.DefaultImage; }
            if (Inner.SmallImageList == null) Inner.SmallImageList = ownImages;
            if (Inner.SmallImageList != ownImages) return null;
            string key = "img" + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(image);
            if (!ownImages.Images.ContainsKey(key)) ownImages.Images.Add(key, image);
            return key;
        }

        public void BeginUpdate() { Inner.BeginUpdate(); }
        public void EndUpdate() { Inner.EndUpdate(); }
        public void BeginInit() { }
        public void EndInit() { Rebuild(); }
        public void PerformAction(UltraListViewAction action) { }
    }

    public enum UltraListViewAction { None }

    public class UltraListViewItemUIElement : UIElement
    {
        public UltraListViewItemUIElement(UIElement parent) : base(parent) { }
        public UltraListViewItem Item { get { return GetContext(typeof(UltraListViewItem)) as UltraListViewItem; } }
    }
    public class UltraListViewColumnHeaderUIElement : UIElement
    {
        public UltraListViewColumnHeaderUIElement(UIElement parent) : base(parent) { }
        public UltraListViewColumnBase Column { get { return GetContext(typeof(UltraListViewColumnBase)) as UltraListViewColumnBase; } }
    }
    public class UltraListViewImageUIElement : ImageUIElement { public UltraListViewImageUIElement(UIElement parent, Image image) : base(parent, image) { } }
}

namespace Infragistics.Win.UltraWinSchedule
{
    public enum RecurrencePatternFrequency { Daily, Weekly, Monthly, Yearly }
    public enum RecurrencePatternType { ExplicitDate, CalculatedDate, Default, Weekdays }
    public enum RecurrenceRangeLimit { NoLimit, NoEndDate = NoLimit, AfterMaxOccurrences, AfterDate, EndDate = AfterDate } // the product casts these to ScheduleRangeLimitTypes (NoLimit, LimitByNumberOfOccurrences, LimitByDate)
    public enum RecurrencePatternOccurrenceOfDayInMonth { First, Second, Third, Fourth, Last }
    [Flags]
    public enum RecurrencePatternDaysOfWeek { None = 0, Sunday = 1, Monday = 2, Tuesday = 4, Wednesday = 8, Thursday = 16, Friday = 32, Saturday = 64, Weekday = 62, WeekendDay = 65, All = 127 }

    /// <summary>How an appointment repeats (pattern and range).</summary>
    public class AppointmentRecurrence
    {
        public AppointmentRecurrence() { RangeStartDate = DateTime.Today; RangeEndDate = DateTime.MaxValue.Date; PatternInterval = 1; RangeMaxOccurrences = 10; }
        public RecurrencePatternFrequency PatternFrequency { get; set; }
        public RecurrencePatternType PatternType { get; set; }
        public RecurrencePatternDaysOfWeek PatternDaysOfWeek { get; set; }
        public RecurrencePatternOccurrenceOfDayInMonth PatternOccurrenceOfDayInMonth { get; set; }
        public int PatternInterval { get; set; }
        public int PatternDayOfMonth { get; set; }
        public int PatternMonthOfYear { get; set; }
        public RecurrenceRangeLimit RangeLimit { get; set; }
        public DateTime RangeStartDate { get; set; }
        public DateTime RangeEndDate { get; set; }
        public int RangeMaxOccurrences { get; set; }
        public DateTime OccurrenceStartTime { get; set; }
        public TimeSpan OccurrenceDuration { get; set; }
        public Appointment RootAppointment { get; internal set; }
        public string Description { get { return PatternFrequency + " every " + PatternInterval; } }

        public void InitializeFrom(AppointmentRecurrence source, bool includeRootAppointment)
        {
            PatternFrequency = source.PatternFrequency; PatternType = source.PatternType; PatternDaysOfWeek = source.PatternDaysOfWeek;
            PatternOccurrenceOfDayInMonth = source.PatternOccurrenceOfDayInMonth; PatternInterval = source.PatternInterval;
            PatternDayOfMonth = source.PatternDayOfMonth; PatternMonthOfYear = source.PatternMonthOfYear; RangeLimit = source.RangeLimit;
            RangeStartDate = source.RangeStartDate; RangeEndDate = source.RangeEndDate; RangeMaxOccurrences = source.RangeMaxOccurrences;
            OccurrenceStartTime = source.OccurrenceStartTime; OccurrenceDuration = source.OccurrenceDuration;
            if (includeRootAppointment) RootAppointment = source.RootAppointment;
        }

        /// <summary>The start times of the occurrences between two dates (daily/weekly/monthly/yearly with interval).</summary>
        public IEnumerable<DateTime> GetOccurrences(DateTime from, DateTime to)
        {
            DateTime start = RootAppointment?.StartDateTime ?? RangeStartDate;
            DateTime d = start;
            int n = 0, interval = Math.Max(1, PatternInterval);
            while (d <= to && n < 10000)
            {
                if (RangeLimit == RecurrenceRangeLimit.AfterMaxOccurrences && n >= RangeMaxOccurrences) yield break;
                if ((RangeLimit == RecurrenceRangeLimit.AfterDate || RangeLimit == RecurrenceRangeLimit.EndDate) && d.Date > RangeEndDate.Date) yield break;
                bool dayOk = PatternFrequency != RecurrencePatternFrequency.Weekly || PatternDaysOfWeek == RecurrencePatternDaysOfWeek.None || (PatternDaysOfWeek & (RecurrencePatternDaysOfWeek)(1 << (int)d.DayOfWeek)) != 0;
                if (dayOk) { if (d >= from) yield return d; n++; }
                switch (PatternFrequency)
                {
                    case RecurrencePatternFrequency.Daily: d = d.AddDays(interval); break;
                    case RecurrencePatternFrequency.Weekly: d = d.AddDays(1); if (d.DayOfWeek == DayOfWeek.Sunday && interval > 1) d = d.AddDays(7 * (interval - 1)); break;
                    case RecurrencePatternFrequency.Monthly: d = d.AddMonths(interval); break;
                    default: d = d.AddYears(interval); break;
                }
            }
        }
    }

    /// <summary>A calendar entry.</summary>
    public class Appointment
    {
        public Appointment() { }
        public Appointment(DateTime start, DateTime end) { StartDateTime = start; EndDateTime = end; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public object Tag { get; set; }
        public object DataKey { get; set; }
        public bool AllDayEvent { get; set; }
        public bool Locked { get; set; }
        public bool Visible { get; set; } = true;
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance BarAppearance { get; set; } = new Appearance();
        private AppointmentRecurrence recurrence;
        public AppointmentRecurrence Recurrence { get { return recurrence; } set { recurrence = value; if (value != null) value.RootAppointment = this; } }
        public bool IsRecurringAppointmentRoot { get { return recurrence != null; } }
        public bool IsOccurrence { get; internal set; }
        public Appointment RecurringAppointmentRoot { get; internal set; }
        public bool IsSelected { get; internal set; }
        public TimeSpan Duration { get { return EndDateTime - StartDateTime; } }
        public override string ToString() { return Subject; }
    }

    public class AppointmentsCollection : List<Appointment>
    {
        internal UltraCalendarInfo Info;
        public new Appointment Add(Appointment a) { base.Add(a); Info?.Changed(); return a; }
        public Appointment Add(DateTime start, DateTime end, string subject) { return Add(new Appointment(start, end) { Subject = subject }); }
        public new void Clear() { base.Clear(); Info?.Changed(); }
        public new void Remove(Appointment a) { base.Remove(a); Info?.Changed(); }
        public new void AddRange(IEnumerable<Appointment> range) { base.AddRange(range); Info?.Changed(); }
    }

    public class SelectedAppointmentsCollection : List<Appointment>
    {
        public new void Add(Appointment a) { if (!Contains(a)) base.Add(a); }
    }

    public class Day
    {
        public Day(DateTime date) { Date = date; }
        public DateTime Date { get; }
        public bool Selected { get; set; }
    }

    public class Owner { public string Key { get; set; } public string Name { get; set; } public bool Visible { get; set; } = true; }

    /// <summary>The calendar data the views share: appointments, selection, active day.</summary>
    public class UltraCalendarInfo : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        internal event EventHandler AppointmentsChanged;
        public UltraCalendarInfo() { Appointments = new AppointmentsCollection { Info = this }; }
        public UltraCalendarInfo(IContainer c) : this() { c?.Add(this); }
        public AppointmentsCollection Appointments { get; }
        public SelectedAppointmentsCollection SelectedAppointments { get; } = new SelectedAppointmentsCollection();
        public List<Owner> Owners { get; } = new List<Owner>();
        private Day activeDay = new Day(DateTime.Today);
        public Day ActiveDay { get { return activeDay; } set { activeDay = value; Changed(); } }
        public DateTime MinDate { get; set; } = DateTime.MinValue;
        public DateTime MaxDate { get; set; } = DateTime.MaxValue;
        public bool AllowRecurringAppointments { get; set; }
        public event DisplayAppointmentDialogEventHandler BeforeDisplayAppointmentDialog;
        public event BeforeSelectedAppointmentsChangeEventHandler BeforeSelectedAppointmentsChange;
        public event EventHandler AfterSelectedAppointmentsChange;
        internal void OnBeforeDisplayAppointmentDialog(DisplayAppointmentDialogEventArgs e) { BeforeDisplayAppointmentDialog?.Invoke(this, e); }
        internal void OnBeforeSelectedAppointmentsChange(BeforeSelectedAppointmentsEventArgs e) { BeforeSelectedAppointmentsChange?.Invoke(this, e); }
        internal void OnAfterSelectedAppointmentsChange() { AfterSelectedAppointmentsChange?.Invoke(this, EventArgs.Empty); }
        public PropertyIds ClearedProperties { get; set; }
        internal void Changed() { AppointmentsChanged?.Invoke(this, EventArgs.Empty); }

        /// <summary>Appointments (and occurrences of recurring ones) between two dates.</summary>
        public List<Appointment> GetAppointmentsInRange(DateTime from, DateTime to)
        {
            List<Appointment> result = new List<Appointment>();
            foreach (Appointment a in Appointments)
            {
                if (a.Recurrence == null) { if (a.EndDateTime >= from && a.StartDateTime <= to) result.Add(a); continue; }
                foreach (DateTime d in a.Recurrence.GetOccurrences(from, to))
                    result.Add(new Appointment(d, d + a.Duration) { Subject = a.Subject, Description = a.Description, Tag = a.Tag, IsOccurrence = true, RecurringAppointmentRoot = a, Appearance = a.Appearance });
            }
            return result;
        }
    }

    public class UltraCalendarLook : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public UltraCalendarLook() { }
        public UltraCalendarLook(IContainer c) { c?.Add(this); }
        public ViewStyle ViewStyle { get; set; }
        public Appearance AppointmentAppearance { get; set; } = new Appearance();
        public Appearance SelectedAppointmentAppearance { get; set; } = new Appearance();
        public Appearance DayAppearance { get; set; } = new Appearance();
        public Appearance TodayAppearance { get; set; } = new Appearance();
        public Appearance TimeSlotAppearance { get; set; } = new Appearance();
        public Appearance SelectedTimeSlotAppearance { get; set; } = new Appearance();
        public Appearance WeekendDayAppearance { get; set; } = new Appearance();
        public Appearance DayHeaderAppearance { get; set; } = new Appearance();
        public Appearance ActiveDayAppearance { get; set; } = new Appearance();
        public Appearance MonthHeaderAppearance { get; set; } = new Appearance();
        public Appearance DayOfWeekHeaderAppearance { get; set; } = new Appearance();
        public Appearance TimeSlotDescriptorAppearance { get; set; } = new Appearance();
        public Appearance AlternateDayAppearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; }
    }

    public enum PropertyIds { None, ClearedSendAsResource, RangeStartDate, RangeEndDate, RangeLimit, RangeMaxOccurrences, PatternType, PatternFrequency, PatternInterval, PatternDaysOfWeek, PatternDayOfMonth, PatternMonthOfYear, PatternOccurrenceOfDayInMonth, OccurrenceStartTime, OccurrenceDuration, ActivityIntervalDuration, Subject, StartDateTime, EndDateTime }

    public class AppointmentsEventArgs : EventArgs
    {
        public AppointmentsEventArgs(SelectedAppointmentsCollection appts) { Appointments = appts; }
        public SelectedAppointmentsCollection Appointments { get; }
    }

    public class BeforeSelectedAppointmentsEventArgs : CancelEventArgs
    {
        public BeforeSelectedAppointmentsEventArgs(SelectedAppointmentsCollection newSelection) { NewSelectedAppointments = newSelection; }
        public SelectedAppointmentsCollection NewSelectedAppointments { get; }
    }
    public delegate void BeforeSelectedAppointmentsChangeEventHandler(object sender, BeforeSelectedAppointmentsEventArgs e);

    public class DisplayAppointmentDialogEventArgs : CancelEventArgs
    {
        public DisplayAppointmentDialogEventArgs(Appointment appt, bool isExisting) { Appointment = appt; IsExistingAppointment = isExisting; }
        public Appointment Appointment { get; }
        public bool IsExistingAppointment { get; }
    }
    public delegate void DisplayAppointmentDialogEventHandler(object sender, DisplayAppointmentDialogEventArgs e);

    public class MoreActivityIndicatorClickedEventArgs : EventArgs
    {
        public MoreActivityIndicatorClickedEventArgs(DateTime date) { Date = date; Day = new Day(date); }
        public DateTime Date { get; }
        public Day Day { get; }
    }
    public delegate void MoreActivityIndicatorClickedEventHandler(object sender, MoreActivityIndicatorClickedEventArgs e);

    /// <summary>Common part of the calendar views: a list of the appointments in the shown range.</summary>
    public abstract class UltraScheduleControlBase : Control, ISupportInitialize
    {
        protected readonly ListView list = new ListView { Dock = System.Windows.Forms.DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        private UltraCalendarInfo info;
        protected UltraScheduleControlBase()
        {
            list.Columns.Add("Start", 140); list.Columns.Add("End", 140); list.Columns.Add("Subject", 300);
            Controls.Add(list);
            list.SelectedIndexChanged += (s, e) => OnSelection();
            list.DoubleClick += (s, e) => { Appointment a = SelectedAppointment; if (a == null) return; DisplayAppointmentDialogEventArgs de = new DisplayAppointmentDialogEventArgs(a, true); CalendarInfo.OnBeforeDisplayAppointmentDialog(de); if (!de.Cancel) DisplayAppointmentDialog?.Invoke(this, de); };
            list.MouseDown += (s, e) => OnMouseDown(e);
            list.MouseUp += (s, e) => OnMouseUp(e);
            list.MouseClick += (s, e) => OnMouseClick(e);
        }

        public UltraCalendarInfo CalendarInfo
        {
            get { return info ?? (CalendarInfo = new UltraCalendarInfo()); }
            set { if (info != null) info.AppointmentsChanged -= InfoChanged; info = value; if (value != null) value.AppointmentsChanged += InfoChanged; Fill(); }
        }
        public UltraCalendarLook CalendarLook { get; set; } = new UltraCalendarLook();
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool UseAppStyling { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public ActivityDisplayStyleEnum ActivityDisplayStyle { get; set; }
        public OwnerDisplayStyle OwnerDisplayStyle { get; set; }
        public bool AutoAppointmentDialog { get; set; }
        public IUIElementCreationFilter CreationFilter { get; set; }
        public IUIElementDrawFilter DrawFilter { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public DefaultableBoolean ShowClickToAddIndicator { get; set; }
        public Appearance SelectedAppointmentAppearance { get; set; } = new Appearance();

        public event BeforeSelectedAppointmentsChangeEventHandler BeforeSelectedAppointmentsChange;
        public event EventHandler AfterSelectedAppointmentsChange;
        public event DisplayAppointmentDialogEventHandler DisplayAppointmentDialog;
        public event MoreActivityIndicatorClickedEventHandler MoreActivityIndicatorClicked;

        private void InfoChanged(object sender, EventArgs e) { if (InvokeRequired) BeginInvoke((Action)Fill); else Fill(); }
        protected abstract DateTime RangeStart { get; }
        protected abstract DateTime RangeEnd { get; }

        private Appointment SelectedAppointment { get { return list.SelectedItems.Count > 0 ? list.SelectedItems[0].Tag as Appointment : null; } }

        private bool filling;
        protected void Fill()
        {
            filling = true;
            list.BeginUpdate();
            list.Items.Clear();
            if (info != null)
                foreach (Appointment a in info.GetAppointmentsInRange(RangeStart, RangeEnd).Where(x => x.Visible).OrderBy(x => x.StartDateTime))
                {
                    ListViewItem it = new ListViewItem(new[] { a.StartDateTime.ToString("g"), a.EndDateTime.ToString("g"), a.Subject ?? "" }) { Tag = a };
                    if (!a.Appearance.BackColor.IsEmpty) it.BackColor = a.Appearance.BackColor;
                    if (!a.Appearance.ForeColor.IsEmpty) it.ForeColor = a.Appearance.ForeColor;
                    list.Items.Add(it);
                }
            list.EndUpdate();
            filling = false;
        }

        private void OnSelection()
        {
            if (filling || info == null) return;
            SelectedAppointmentsCollection now = new SelectedAppointmentsCollection();
            foreach (ListViewItem i in list.SelectedItems) now.Add(i.Tag as Appointment);
            BeforeSelectedAppointmentsEventArgs be = new BeforeSelectedAppointmentsEventArgs(now);
            info.OnBeforeSelectedAppointmentsChange(be);
            BeforeSelectedAppointmentsChange?.Invoke(this, be);
            if (be.Cancel) return;
            info.SelectedAppointments.Clear();
            info.SelectedAppointments.AddRange(now);
            info.OnAfterSelectedAppointmentsChange();
            AfterSelectedAppointmentsChange?.Invoke(this, EventArgs.Empty);
        }

        public void BeginInit() { }
        public void EndInit() { Fill(); }
        public new void Refresh() { Fill(); base.Refresh(); }
    }

    public class UltraDayView : UltraScheduleControlBase
    {
        public TimeSlotInterval TimeSlotInterval { get; set; }
        public TimeSlotDescriptorLabelStyle TimeSlotDescriptorLabelStyle { get; set; }
        public Appearance SelectedTimeSlotAppearance { get; set; } = new Appearance();
        public Appearance TimeSlotAppearance { get; set; } = new Appearance();
        protected override DateTime RangeStart { get { return CalendarInfo.ActiveDay.Date; } }
        protected override DateTime RangeEnd { get { return CalendarInfo.ActiveDay.Date.AddDays(1).AddTicks(-1); } }
    }

    public class UltraWeekView : UltraScheduleControlBase
    {
        public WeekendDisplayStyleEnum WeekendDisplayStyle { get; set; }
        protected override DateTime RangeStart { get { DateTime d = CalendarInfo.ActiveDay.Date; return d.AddDays(-(int)d.DayOfWeek); } }
        protected override DateTime RangeEnd { get { return RangeStart.AddDays(7).AddTicks(-1); } }
    }

    public class UltraMonthViewSingle : UltraScheduleControlBase
    {
        public WeekendDisplayStyleEnum WeekendDisplayStyle { get; set; }
        protected override DateTime RangeStart { get { DateTime d = CalendarInfo.ActiveDay.Date; return new DateTime(d.Year, d.Month, 1); } }
        protected override DateTime RangeEnd { get { return RangeStart.AddMonths(1).AddTicks(-1); } }
    }

    /// <summary>A date picker (a DateTimePicker).</summary>
    public class UltraCalendarCombo : DateTimePicker, ISupportInitialize
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public UltraCalendarInfo CalendarInfo { get; set; }
        public UltraCalendarLook CalendarLook { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool UseAppStyling { get; set; }
        public string NullDateLabel { get; set; }
        public bool AllowNull { get; set; }
        public CalendarCombo.DateButtonsCollection DateButtons { get; } = new CalendarCombo.DateButtonsCollection();
        private bool isNull;
        private DateTimePickerFormat shownFormat;
        private string shownCustomFormat;
        /// <summary>The date, or null (no date: the box shows blank) once null or empty text was set.</summary>
        public new object Value
        {
            get { return isNull ? null : (object)base.Value; }
            set
            {
                if (value is DateTime d) { if (isNull) { isNull = false; base.CustomFormat = shownCustomFormat; base.Format = shownFormat; } base.Value = d < MinDate ? MinDate : d; } // an unset date (DateTime.MinValue) shows as the earliest the picker holds
                else if (value == null && !isNull) { isNull = true; shownFormat = base.Format; shownCustomFormat = base.CustomFormat; base.CustomFormat = " "; base.Format = DateTimePickerFormat.Custom; }
            }
        }
        /// <summary>The date shown; a date string sets the date, null or empty text clears it (other text leaves it as it is).</summary>
        public override string Text { get { return isNull ? string.Empty : base.Text; } set { if (DateTime.TryParse(value, out DateTime d)) Value = d; else if (string.IsNullOrEmpty(value)) Value = null; } }
        protected override void OnValueChanged(EventArgs e) { if (isNull) { isNull = false; base.CustomFormat = shownCustomFormat; base.Format = shownFormat; } base.OnValueChanged(e); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
    public enum DateButtonType { Today, None, Custom }
    public class DateButton
    {
        public DateButton() { }
        public DateButtonType Type { get; set; }
        public string Caption { get; set; }
        public string Key { get; set; }
        public int RelativeDate { get; set; }
    }
    public class DateButtonsCollection : List<DateButton>
    {
        public void AddRange(DateButton[] range) { base.AddRange(range); }
    }
}
