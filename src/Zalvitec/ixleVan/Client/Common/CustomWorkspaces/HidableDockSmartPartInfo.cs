/*
 * Dock smart-part info that adds a group key, a visibility flag and a preferred size. Each
 * constructor passes its arguments to the matching base constructor. The three added properties
 * start at their defaults (null, false, empty size) and are set afterwards.
 */
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinDock;

namespace Zalvitec.ixleVan.Client.Common.CustomWorkspaces
{
    public class HidableDockSmartPartInfo : UltraDockSmartPartInfo
    {
        public HidableDockSmartPartInfo()
        {
        }

        public HidableDockSmartPartInfo(string title, string description)
            : base(title, description)
        {
        }

        public HidableDockSmartPartInfo(string title, string description, DockedLocation defaultLocation)
            : base(title, description, defaultLocation)
        {
        }

        public HidableDockSmartPartInfo(string title, string description, DockedLocation defaultLocation, string preferredGroup)
            : base(title, description, defaultLocation, preferredGroup)
        {
        }

        public HidableDockSmartPartInfo(string title, string description, DockedLocation defaultLocation, ChildPaneStyle defaultPaneStyle)
            : base(title, description, defaultLocation, defaultPaneStyle)
        {
        }

        public HidableDockSmartPartInfo(string title, string description, DockedLocation defaultLocation, ChildPaneStyle defaultPaneStyle, string preferredGroup)
            : base(title, description, defaultLocation, defaultPaneStyle, preferredGroup)
        {
        }

        public HidableDockSmartPartInfo(string title, string description, DockedLocation defaultLocation, ChildPaneStyle defaultPaneStyle, string preferredGroup, string tabText)
            : base(title, description, defaultLocation, defaultPaneStyle, preferredGroup, tabText)
        {
        }

        /// <summary>
        /// DockingWorkspace uses this key to file the part when it is shown. The key must not be
        /// null, because it is used for a Dictionary lookup. An empty key files the part under a
        /// group that both HideGroup and ShowGroup skip.
        /// </summary>
        public string GroupKey { get; set; }
        /// <summary>
        /// DockingWorkspace sets this to true on show and overwrites it with the pane's visibility
        /// when the group is hidden. ShowGroup reads it to decide whether to show the part again.
        /// </summary>
        public bool VisibleInGroup { get; set; }
        public System.Drawing.Size PreferredSize { get; set; }
    }
}
