/*
 * Sets up the area where opened reports are shown and supplies its toolbar. Run creates a
 * ReportViewerView and docks it at the bottom of the main dock workspace as a tabbed pane in the
 * "My Reports" group. It then adds the controlled work item that hosts
 * ReportViewerPageWorkItemController. The toolbar methods build the button set for that group and
 * look up existing tools by key.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomWorkspaces;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.ReportViewModule.Constants;
using Zalvitec.ixleVan.Client.ReportViewModule.Interfaces;
using Zalvitec.ixleVan.Client.ReportViewModule.Views;
using Zalvitec.ixleVan.Localization.Properties;
using Resources = Zalvitec.ixleVan.Client.ReportViewModule.Properties.Resources;

namespace Zalvitec.ixleVan.Client.ReportViewModule.WorkItems
{
    public class ReportViewerWorkItemController : WorkItemController, IToolbarController
    {
        #region Run and Methods Called from MES Modules

        public override void Run()
        {
            IReportViewerView view = WorkItem.SmartParts.AddNew<ReportViewerView>();

            // GroupKey ties the pane to the "My Reports" explorer-bar group that the template
            // controller registers.
            var si = new HidableDockSmartPartInfo(ixleVanCommonStrings.WorkingReports, ixleVanCommonStrings.WorkingReports, DockedLocation.DockedBottom, ChildPaneStyle.TabGroup, "ReportView", ixleVanCommonStrings.WorkingReports)
            {
                GroupKey = "My Reports"
            };
            WorkItem.Workspaces[WorkspaceNames.DockMainWorkSpace].Show(view, si);

            WorkItem.Items.AddNew<ControlledWorkItem<ReportViewerPageWorkItemController>>("ReportViewerPageController");
        }

        public ToolBase GetToolbarButton(string buttonKey)
        {
            // Returns null when the toolbar workspace is not an UltraToolbarsManagerWorkspace or
            // has no tool with that key, so callers must check.
            var utbm = WorkItem.Workspaces[WorkspaceNames.ToolbarMainWorkspace] as UltraToolbarsManagerWorkspace;
            if (utbm != null && utbm.Tools.Exists(buttonKey))
            {
                return utbm.Tools[buttonKey];
            }
            return null;
        }

        /// <summary>
        /// Returns six buttons for the "My Reports" group (an exact, case-sensitive match) and an
        /// empty list for any other group.
        /// </summary>
        public List<TbButton> GetToolbarButtons(string ActiveGroup)
        {
            List<TbButton> toolbarButtons = new List<TbButton>();
            if (ActiveGroup == "My Reports")
            {
                toolbarButtons.Add(new TbButton(ixleVanCommonStrings.Print, "Print Report", Shortcut.None, Properties.Resources.printer, false, TbButton.ButtonType.Normal));
                toolbarButtons.Add(new TbButton(ixleVanCommonStrings.PrintPreview, "Report Print Layout", Shortcut.None, Properties.Resources.PrintLayout16x16, false, TbButton.ButtonType.Normal));
                toolbarButtons.Add(new TbButton(ixleVanCommonStrings.PageSetup, "Report Page Setup", Shortcut.None, Properties.Resources.PageSetup16x16, false, TbButton.ButtonType.Normal));
                // Save alone uses the Popup button type; the other buttons are Normal.
                toolbarButtons.Add(new TbButton(ixleVanCommonStrings.Save, "Report Save", Shortcut.None, Properties.Resources.disk, false, TbButton.ButtonType.Popup));
                toolbarButtons.Add(new TbButton(ixleVanCommonStrings.Refresh, "Report Refresh", Shortcut.None, Properties.Resources.ReportRefresh16x16, false, TbButton.ButtonType.Normal));
                toolbarButtons.Add(new TbButton(ixleVanCommonStrings.CloseReport, "Report Close", Shortcut.None, Properties.Resources.cancel, false, TbButton.ButtonType.Normal));
            }
            return toolbarButtons;
        }
        #endregion

    }
}
