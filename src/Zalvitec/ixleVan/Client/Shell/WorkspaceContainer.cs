/*
 * Hosts a DockingWorkspace that fills this user control, with unpinned tab areas on each edge and
 * an auto-hide control built by the designer; the constructor then restricts the workspace's
 * default pane behavior.
 */
using System.Windows.Forms;

using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Exceptions;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;

using Infragistics.Win.UltraWinDock;
using Zalvitec.ixleVan.Client.Common.CustomWorkspaces;

namespace Zalvitec.ixleVan.Client.Shell
{
    public partial class WorkspaceContainer : UserControl
    {
        public WorkspaceContainer()
        {
            // This creates DockWorkspace, so it must run before the pane defaults below are set.
            InitializeComponent();            
            
            // Panes can neither be closed nor pinned by default
            this.DockWorkspace.DefaultPaneSettings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
            this.DockWorkspace.DefaultPaneSettings.AllowPin = Infragistics.Win.DefaultableBoolean.False;

            // Hide disabled buttons
            this.DockWorkspace.ShowDisabledButtons = false;
        }        
    }
}
