// Stand-in for Infragistics' CAB extensions (Infragistics.Practices.CompositeUI.WinForms): the toolbars-manager and
// dock-manager workspaces and their smart part info (a stand-in written from the callers, over the CAB stand-in).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Infragistics.Practices.CompositeUI.WinForms
{
    /// <summary>How a smart part is docked: side, pane style, the dock area (group) it joins, its tab text.</summary>
    public class UltraDockSmartPartInfo : SmartPartInfo
    {
        public UltraDockSmartPartInfo() { DefaultLocation = DockedLocation.DockedLeft; }
        public UltraDockSmartPartInfo(string title, string description) : base(title, description) { DefaultLocation = DockedLocation.DockedLeft; }
        public UltraDockSmartPartInfo(string title, string description, DockedLocation defaultLocation) : this(title, description) { DefaultLocation = defaultLocation; }
        public UltraDockSmartPartInfo(string title, string description, DockedLocation defaultLocation, string preferredGroup) : this(title, description, defaultLocation) { PreferredGroup = preferredGroup; }
        public UltraDockSmartPartInfo(string title, string description, DockedLocation defaultLocation, ChildPaneStyle defaultPaneStyle) : this(title, description, defaultLocation) { DefaultPaneStyle = defaultPaneStyle; }
        public UltraDockSmartPartInfo(string title, string description, DockedLocation defaultLocation, ChildPaneStyle defaultPaneStyle, string preferredGroup) : this(title, description, defaultLocation, defaultPaneStyle) { PreferredGroup = preferredGroup; }
        public UltraDockSmartPartInfo(string title, string description, DockedLocation defaultLocation, ChildPaneStyle defaultPaneStyle, string preferredGroup, string tabText) : this(title, description, defaultLocation, defaultPaneStyle, preferredGroup) { TabText = tabText; }

        public DockedLocation DefaultLocation { get; set; }
        public ChildPaneStyle DefaultPaneStyle { get; set; }
        public string PreferredGroup { get; set; }
        public string TabText { get; set; }
        public string Key { get; set; }
        public bool Pinned { get; set; } = true;
        public System.Drawing.Size DefaultSize { get; set; }
    }

    /// <summary>A dock manager whose smart parts are docked panes (grouped by the info's PreferredGroup).</summary>
    public class UltraDockWorkspace : UltraDockManager, IComposableWorkspace<Control, UltraDockSmartPartInfo>
    {
        private readonly WorkspaceComposer<Control, UltraDockSmartPartInfo> composer;

        public UltraDockWorkspace() { composer = new WorkspaceComposer<Control, UltraDockSmartPartInfo>(this); }
        public UltraDockWorkspace(IContainer container) : this() { container?.Add(this); }

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        [Browsable(false)] public ReadOnlyCollection<object> SmartParts { get { return composer.SmartParts; } }
        [Browsable(false)] public object ActiveSmartPart { get { return composer.ActiveSmartPart; } }

        public void Activate(object smartPart) { composer.Activate(smartPart); }
        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo) { composer.ApplySmartPartInfo(smartPart, smartPartInfo); }
        public void Close(object smartPart) { composer.Close(smartPart); }
        public void Hide(object smartPart) { composer.Hide(smartPart); }
        public void Show(object smartPart, ISmartPartInfo smartPartInfo) { composer.Show(smartPart, smartPartInfo); }
        public void Show(object smartPart) { composer.Show(smartPart); }

        protected virtual void OnActivate(Control smartPart)
        {
            DockableControlPane pane = PaneFromControl(smartPart);
            if (pane != null) pane.Activate();
        }

        protected virtual void OnApplySmartPartInfo(Control smartPart, UltraDockSmartPartInfo smartPartInfo)
        {
            DockableControlPane pane = PaneFromControl(smartPart);
            if (pane == null || smartPartInfo == null) return;
            if (!string.IsNullOrEmpty(smartPartInfo.Title)) pane.Text = smartPartInfo.Title;
            if (!string.IsNullOrEmpty(smartPartInfo.TabText)) pane.TextTab = smartPartInfo.TabText;
        }

        /// <summary>Docks the smart part in a pane of the info's group (a new dock area at the info's side if none).</summary>
        protected virtual void OnShow(Control smartPart, UltraDockSmartPartInfo smartPartInfo)
        {
            UltraDockSmartPartInfo info = smartPartInfo ?? new UltraDockSmartPartInfo();
            DockableControlPane pane = PaneFromControl(smartPart);
            if (pane == null)
            {
                pane = new DockableControlPane(info.Key ?? smartPart.Name, string.IsNullOrEmpty(info.Title) ? smartPart.Text : info.Title, smartPart) { TextTab = info.TabText };
                pane.Settings.AllowClose = DefaultPaneSettings.AllowClose;
                pane.Settings.AllowPin = DefaultPaneSettings.AllowPin;
                DockAreaPane area = string.IsNullOrEmpty(info.PreferredGroup) ? null : DockAreas.FirstOrDefault(a => a.Key == info.PreferredGroup);
                if (area == null)
                {
                    area = new DockAreaPane(info.DefaultLocation, info.PreferredGroup) { ChildPaneStyle = info.DefaultPaneStyle };
                    if (!info.DefaultSize.IsEmpty) area.Size = info.DefaultSize;
                    DockAreas.Add(area);
                }
                area.Panes.Add(pane);
                smartPart.Disposed += SmartPartDisposed;
            }
            pane.Show();
            OnActivate(smartPart);
        }

        protected virtual void OnHide(Control smartPart)
        {
            DockableControlPane pane = PaneFromControl(smartPart);
            if (pane != null) pane.Closed = true;
        }

        protected virtual void OnClose(Control smartPart)
        {
            smartPart.Disposed -= SmartPartDisposed;
            DockableControlPane pane = PaneFromControl(smartPart);
            if (pane?.DockAreaPane != null) pane.DockAreaPane.Panes.Remove(pane);
        }

        private void SmartPartDisposed(object sender, EventArgs e) { composer.ForceClose((Control)sender); }

        protected virtual void OnSmartPartActivated(WorkspaceEventArgs e) { SmartPartActivated?.Invoke(this, e); }
        protected virtual void OnSmartPartClosing(WorkspaceCancelEventArgs e) { SmartPartClosing?.Invoke(this, e); }
        protected virtual UltraDockSmartPartInfo OnConvertFrom(ISmartPartInfo source) { return SmartPartInfo.ConvertTo<UltraDockSmartPartInfo>(source); }

        void IComposableWorkspace<Control, UltraDockSmartPartInfo>.OnActivate(Control smartPart) { OnActivate(smartPart); }
        void IComposableWorkspace<Control, UltraDockSmartPartInfo>.OnApplySmartPartInfo(Control smartPart, UltraDockSmartPartInfo info) { OnApplySmartPartInfo(smartPart, info); }
        void IComposableWorkspace<Control, UltraDockSmartPartInfo>.OnShow(Control smartPart, UltraDockSmartPartInfo info) { OnShow(smartPart, info); }
        void IComposableWorkspace<Control, UltraDockSmartPartInfo>.OnHide(Control smartPart) { OnHide(smartPart); }
        void IComposableWorkspace<Control, UltraDockSmartPartInfo>.OnClose(Control smartPart) { OnClose(smartPart); }
        void IComposableWorkspace<Control, UltraDockSmartPartInfo>.RaiseSmartPartActivated(WorkspaceEventArgs e) { OnSmartPartActivated(e); }
        void IComposableWorkspace<Control, UltraDockSmartPartInfo>.RaiseSmartPartClosing(WorkspaceCancelEventArgs e) { OnSmartPartClosing(e); }
        UltraDockSmartPartInfo IComposableWorkspace<Control, UltraDockSmartPartInfo>.ConvertFrom(ISmartPartInfo source) { return OnConvertFrom(source); }
    }

    /// <summary>A toolbars manager that is also a workspace: a smart part (a control) is shown as a tool on its first toolbar.</summary>
    public class UltraToolbarsManagerWorkspace : UltraToolbarsManager, IComposableWorkspace<Control, SmartPartInfo>
    {
        private readonly WorkspaceComposer<Control, SmartPartInfo> composer;

        public UltraToolbarsManagerWorkspace() { composer = new WorkspaceComposer<Control, SmartPartInfo>(this); }
        public UltraToolbarsManagerWorkspace(IContainer container) : this() { container?.Add(this); }

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        [Browsable(false)] public ReadOnlyCollection<object> SmartParts { get { return composer.SmartParts; } }
        [Browsable(false)] public object ActiveSmartPart { get { return composer.ActiveSmartPart; } }

        public void Activate(object smartPart) { composer.Activate(smartPart); }
        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo) { composer.ApplySmartPartInfo(smartPart, smartPartInfo); }
        public void Close(object smartPart) { composer.Close(smartPart); }
        public void Hide(object smartPart) { composer.Hide(smartPart); }
        public void Show(object smartPart, ISmartPartInfo smartPartInfo) { composer.Show(smartPart, smartPartInfo); }
        public void Show(object smartPart) { composer.Show(smartPart); }

        private static string KeyOf(Control c) { return "SmartPart:" + (string.IsNullOrEmpty(c.Name) ? c.GetType().Name : c.Name); }

        protected virtual void OnActivate(Control smartPart) { smartPart.Show(); smartPart.Focus(); }
        protected virtual void OnApplySmartPartInfo(Control smartPart, SmartPartInfo smartPartInfo) { }

        protected virtual void OnShow(Control smartPart, SmartPartInfo smartPartInfo)
        {
            string key = KeyOf(smartPart);
            if (!Tools.Exists(key)) Tools.Add(new ControlContainerTool(key) { Control = smartPart });
            if (Toolbars.Count > 0 && !Toolbars[0].Tools.Exists(key)) Toolbars[0].Tools.AddTool(key);
            smartPart.Show();
        }

        protected virtual void OnHide(Control smartPart) { smartPart.Hide(); }

        protected virtual void OnClose(Control smartPart)
        {
            string key = KeyOf(smartPart);
            foreach (UltraToolbar t in Toolbars) if (t.Tools.Exists(key)) t.Tools.Remove(key);
            if (Tools.Exists(key)) Tools.Remove(key);
        }

        protected virtual void OnSmartPartActivated(WorkspaceEventArgs e) { SmartPartActivated?.Invoke(this, e); }
        protected virtual void OnSmartPartClosing(WorkspaceCancelEventArgs e) { SmartPartClosing?.Invoke(this, e); }

        void IComposableWorkspace<Control, SmartPartInfo>.OnActivate(Control smartPart) { OnActivate(smartPart); }
        void IComposableWorkspace<Control, SmartPartInfo>.OnApplySmartPartInfo(Control smartPart, SmartPartInfo info) { OnApplySmartPartInfo(smartPart, info); }
        void IComposableWorkspace<Control, SmartPartInfo>.OnShow(Control smartPart, SmartPartInfo info) { OnShow(smartPart, info); }
        void IComposableWorkspace<Control, SmartPartInfo>.OnHide(Control smartPart) { OnHide(smartPart); }
        void IComposableWorkspace<Control, SmartPartInfo>.OnClose(Control smartPart) { OnClose(smartPart); }
        void IComposableWorkspace<Control, SmartPartInfo>.RaiseSmartPartActivated(WorkspaceEventArgs e) { OnSmartPartActivated(e); }
        void IComposableWorkspace<Control, SmartPartInfo>.RaiseSmartPartClosing(WorkspaceCancelEventArgs e) { OnSmartPartClosing(e); }
        SmartPartInfo IComposableWorkspace<Control, SmartPartInfo>.ConvertFrom(ISmartPartInfo source) { return SmartPartInfo.ConvertTo<SmartPartInfo>(source); }
    }
}

// The callers import these namespaces of Infragistics' CAB extensions without using a type from them.
namespace Infragistics.Practices.CompositeUI.WinForms.Commands { internal static class NamespaceMarker { } }
namespace Infragistics.Practices.CompositeUI.UIElements { internal static class NamespaceMarker { } }
namespace Infragistics.Practices.CompositeUI.EventBroker { internal static class NamespaceMarker { } }
namespace Infragistics.Practices.CompositeUI.PresenterViewBinder { internal static class NamespaceMarker { } }
