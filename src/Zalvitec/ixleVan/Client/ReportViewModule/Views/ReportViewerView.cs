/*
 * Hosts one tab per open report, keyed by the report's Id string, and each tab holds a
 * ReportViewerPage as its first control. Show, select and remove look up tabs by that key. Print,
 * layout, page setup and save are forwarded to the page in the selected tab, and do nothing when
 * there is no such page. New pages come from a controlled work item stored under
 * "ReportViewerPageController" in the presenter's controller work item. Tab change events ask the
 * presenter to rebuild or enable its buttons. Right-clicking a tab selects it and attaches a
 * context menu whose Close tool closes the selected report.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.ReportViewModule.Interfaces;
using Zalvitec.ixleVan.Client.ReportViewModule.Presenters;
using Zalvitec.ixleVan.Client.ReportViewModule.WorkItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.ReportViewModule.Views
{
  [SmartPart]
  public partial class ReportViewerView : 
      UserControl, IReportViewerView
  {
    private ReportViewerPresenter _presenter;
    private const string Close = "Close";
        
    public ReportViewerView()
    {
      InitializeComponent();
      // The Close tool exists only after InitializeComponent, so its handler and localized caption
      // are set here.
      toolBarManager1.Tools[Close].ToolClick +=
                              new ToolClickEventHandler(ContextMenu_CloseClick);
      toolBarManager1.Tools[Close].SharedProps.Caption = ixleVanCommonStrings.Close;
    }

    /// <summary>
    /// The container injects a new presenter, and the setter links it back to this view.
    /// </summary>
    [CreateNew]
    public ReportViewerPresenter Presenter
    {
      get { return _presenter; }
      set
      {
        _presenter = value;
        _presenter.View = this;
      }
    }

    #region IReportViewerView Members

    public void ShowReport(ReportDTO report)
    {
      // If no tab exists, a new page is created and shown before its tab is added. If the work
      // item or the page is null, nothing appears. An existing tab is reselected, retitled and
      // refreshed instead.
      Infragistics.Win.UltraWinTabControl.UltraTab tabPage = FindTabForReport(report);
      if (tabPage == null)//Add Page if not exists!
      {
        Zalvitec.ixleVan.Client.Common.ControlledWorkItem<ReportViewerPageWorkItemController> reportViewerPageWorkItemController =
          _presenter.Controller.WorkItem.Items.Get<Zalvitec.ixleVan.Client.Common.ControlledWorkItem<ReportViewerPageWorkItemController>>("ReportViewerPageController");
        if (reportViewerPageWorkItemController != null)
        {
          Infragistics.Win.UltraWinTabControl.UltraTabsCollection tabs = tabControl.Tabs;
            ReportViewerPage page = reportViewerPageWorkItemController.Controller.CreateReportViewerPage(report);
            if (page != null)
            {
              page.ShowReport(report);
              // The key must be report.Id.ToString(), because FindTabForReport and
              // GetActiveReportId both rely on that format.
              tabPage = tabs.Add(report.Id.ToString(), report.Name);
              page.Dock = DockStyle.Fill;
              tabPage.TabPage.Controls.Add(page);
              tabControl.SelectedTab = tabPage;
            }
        }
      }
      else
      {
        SelectTab(tabPage, report);
      }
    }

    public void SelectReport(ReportDTO report)
    {
      Infragistics.Win.UltraWinTabControl.UltraTab tabPage = FindTabForReport(report);
      if (tabPage != null)
      {
        SelectTab(tabPage, report);
      }
    }

    public void RemoveReport(ReportDTO report)
    {
      Infragistics.Win.UltraWinTabControl.UltraTab tabPage = FindTabForReport(report);
      if (tabPage != null)
      {
        tabControl.Tabs.Remove(tabPage);
      }
    }

    public Guid GetActiveReportId()
    {
      // Requires an active tab whose key is in Guid format, as set in ShowReport. Otherwise this
      // throws.
      return new Guid(tabControl.ActiveTab.Key);
    }

    public Infragistics.Win.UltraWinTabControl.UltraTab GetActiveReport()
    {
      return tabControl.ActiveTab;
    }

    public void PrintReport()
    {
      ReportViewerPage page = GetSelectedPage();
      if (page != null)
      {
        page.PrintReport();
      }
    }

    public void PrintLayout()
    {
      ReportViewerPage page = GetSelectedPage();
      if (page != null)
      {
        page.PrintLayout();
      }
    }

    public void PageSetup()
    {
      ReportViewerPage page = GetSelectedPage();
      if (page != null)
      {
        page.PageSetup();
      }
    }

    public void SaveReport(ReportExportType reportType)
    {
      ReportViewerPage page = GetSelectedPage();
      if (page != null)
      {
        page.SaveReport(reportType);
      }
    }

    /// <summary>
    /// Removes the tab without any confirmation. The page inside goes with the tab.
    /// </summary>
    public void CloseReport()
    {
      if (tabControl.SelectedTab != null)
      {
        tabControl.Tabs.Remove(tabControl.SelectedTab);
      }
    }
    #endregion

    /// <summary>
    /// Linear search that returns the first tab whose key matches, or null if none does.
    /// </summary>
    private Infragistics.Win.UltraWinTabControl.UltraTab FindTabForReport(ReportDTO report)
    {
      foreach (Infragistics.Win.UltraWinTabControl.UltraTab tabPage in tabControl.Tabs)
      {
        if (tabPage.Key == report.Id.ToString())
        {
          return tabPage;
        }
      }
      return null;
    }

    private ReportViewerPage GetSelectedPage()
    {
      // Only the first control on the selected tab is checked. Any other control type yields null.
      if ((tabControl.SelectedTab != null) && (tabControl.SelectedTab.TabPage.Controls.Count >= 1))
      {
        ReportViewerPage page = tabControl.SelectedTab.TabPage.Controls[0] as ReportViewerPage;
        if (page != null)
        {
          return page;
        }
      }
      return null;
    }

    private void SelectTab(Infragistics.Win.UltraWinTabControl.UltraTab tab, ReportDTO report)
    {
      tab.Selected = true;
      tab.Text = report.Name;
      // Expects the tab to hold at least one control, because indexing an empty collection throws.
      ReportViewerPage page = tab.TabPage.Controls[0] as ReportViewerPage;
      if (page != null)
      {
        page.ShowReport(report);
      }
    }

    private void tabControl_ActiveTabChanged(object sender, Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventArgs e)
    {
      // A null tab means no tab is active, so the buttons are not rebuilt.
      if (e.Tab != null)
      {
        _presenter.CreateReportButtons();
      }
    }
    

    private void tabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
    {
      _presenter.EnableDisableButtons();
    }

    private void tabControl_MouseDown(object sender, MouseEventArgs e)
    {
        bool hasClickedOnTab = false;
        if (e.Button == MouseButtons.Right)
        {
            // The hit test walks up from the element under the cursor to its tab item. A
            // right-click on empty space finds none, and the menu is detached.
            Infragistics.Win.UIElement UIElem = tabControl.UIElement.ElementFromPoint(e.Location);
            if (UIElem != null)
            {
                Infragistics.Win.UltraWinTabs.TabItemUIElement tabUiElem =
                (Infragistics.Win.UltraWinTabs.TabItemUIElement) UIElem.GetAncestor(typeof(Infragistics.Win.UltraWinTabs.TabItemUIElement));
                
                if (tabUiElem != null)
                {
                    Infragistics.Win.UltraWinTabControl.UltraTab ultraTab =
                        (Infragistics.Win.UltraWinTabControl.UltraTab)tabUiElem.TabItem;
                    tabControl.SelectedTab = ultraTab;
                    hasClickedOnTab = true;
                }
            }
        }
        if (hasClickedOnTab)
        {
            // Right-clicking a tab attaches the popup menu by key. Any other click clears it, so
            // the menu appears only over tabs.
            toolBarManager1.SetContextMenuUltra(tabControl , "PopUpMenuTool1");
        }
        else
        {       
            toolBarManager1.SetContextMenuUltra(tabControl , null);
        }
    }


    private void ContextMenu_CloseClick(object sender, ToolClickEventArgs e)
    {
      CloseReport();
      // Detached after closing so that the next right-click off a tab shows no menu.
      toolBarManager1.SetContextMenuUltra(tabControl, null);
    }

    private void toolBarManager1_BeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
    {
      // Cancelling every toolbar list dropdown means users never see the manager's list of
      // toolbars, so the hidden context toolbar stays hidden.
      e.Cancel = true;
    }
  }
}
