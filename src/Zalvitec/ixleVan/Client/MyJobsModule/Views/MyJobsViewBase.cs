/*
 * Base user control for the job grid views. The designer part adds a toolbar with a date-range
 * combo and a Reset Layout button. This class snapshots the grid's starting layout, saves and
 * restores grid layouts through a ConfigOptionsLayoutDTO, shows errors to the user, and builds one
 * static context-menu workspace that all instances share. Derived views fill in the empty virtual
 * hooks (SetLayoutDTO, GetLayoutFromDTO, SavedLayoutOverride, LocalizeColumns). They must assign
 * UltraGrid before calling Init, so that ResetView has a default layout to return to.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Practices.CompositeUI.WinForms;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.MyJobsModule.WorkItems;
using System.Runtime.Remoting;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using System.IO;
using Infragistics.Win;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using System.Diagnostics;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.Common;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Views
{
    using Resources = Zalvitec.ixleVan.Client.MyJobsModule.Properties.Resources;
    public partial class MyJobsViewBase : UserControl, IMyJobsView, ISaveLayout
    {
        /// <summary>
        /// Static, so it is shared by every instance. After the first call to
        /// GetUltraToolbarsManagerWorkspace it is false, and BuildMenu does not run again.
        /// </summary>
        static bool _isInitialLoad = true;

        /// <summary>
        /// A new random value for each instance, exposed as the string Id.
        /// </summary>
        private readonly Guid _id = Guid.NewGuid();

        /// <summary>
        /// Holds the grid layout XML that Init captures, which ResetView replays. It stays empty
        /// until Init runs, so a reset before that fails to load and ends in ResetView's catch.
        /// </summary>
        private MemoryStream _defaultLayout = new MemoryStream();

        /// <summary>
        /// The designer uses this as both the key and the caption of the date-range combo tool.
        /// </summary>
        protected const string DateRange = "Date Range";

        /// <summary>
        /// One static workspace holds the context-menu tools for all views. It is separate from the
        /// per-instance ultraToolbarsManagerWorkspace1 that hosts the docked toolbar.
        /// </summary>
        private static readonly UltraToolbarsManagerWorkspace _ultraToolbarsManagerWorkspace =
            new UltraToolbarsManagerWorkspace();

        /// <summary>
        /// Static, so ErrorRaised calls from all instances are serialized and their message boxes
        /// appear one at a time.
        /// </summary>
        private static object _lockObject = new object();

        public MyJobsViewBase()
        {
            // Must run first, because the "ResetLayout" tool looked up below only exists once the
            // designer code has added it to Tools.
            InitializeComponent();
            ultraToolbarsManagerWorkspace1.Tools["ResetLayout"].SharedProps.AppearancesSmall.Appearance.Image =
                Resources.ColumnReset16x16;
            // Replaces the designer's fixed "Reset Layout" caption with the localized string.
            ultraToolbarsManagerWorkspace1.Tools["ResetLayout"].SharedProps.Caption = ixleVanCommonStrings.ResetLayout;

            //Ultragrid can only be initialized on the main thread.
            CheckForIllegalCrossThreadCalls = false;
        }

        /// <summary>
        /// Must be set before Init, SelectedRow or UltraGridBeforeSortChange are used.
        /// GetCurrentLayout and RestoreLayout return early when it is null.
        /// </summary>
        public Grid UltraGrid
        {
            get; set;
        }

        public MyJobsPresenterBase Presenter
        {
            get; set;
        }

        /// <summary>
        /// Initialized toolbar buttons.
        /// </summary>
        public virtual void InitToolBarButtons()
        {
        }

        /// <summary>
        /// Builds the shared menu on the first call only and returns the same static workspace
        /// every time.
        /// </summary>
        public static UltraToolbarsManagerWorkspace GetUltraToolbarsManagerWorkspace()
        {
            if (_isInitialLoad)
            {
                BuildMenu();
                _isInitialLoad = false;
            }

            return _ultraToolbarsManagerWorkspace;
        }

        public MyJobsWorkItemBase WorkItem
        {
            get; set;
        }


        /// <summary>
        /// A null exception is ignored. A RemotingException is wrapped in a
        /// ServiceNotStartedException whose message includes the product name; it is shown and then
        /// the process ends. Any other exception is shown and execution continues.
        /// </summary>
        public virtual void ErrorRaised(Exception e)
        {
            lock (_lockObject)
            {
                if (e != null)
                {
                    if (e is RemotingException)
                    {
                        Exception remotingException =
                            new ServiceNotStartedException(
                                string.Format(ixleVanCommonStrings.ConnectionToServiceLost,
                                              Application.ProductName), e);

                        MessageBox.Show(ErrorHandlerBase.ToUserString(remotingException), ixleVanCommonStrings.SystemErrorTitle,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        // Terminates the whole process with exit code 0 once the user dismisses
                        // the message box.
                        Environment.Exit(0);
                    }
                    else
                    {
                        MessageBox.Show(ErrorHandlerBase.ToUserString(e), ixleVanCommonStrings.SystemErrorTitle,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }
            }
        }


        /// <summary>
        /// Captures the grid's current layout as the default for ResetView. Call it after the
        /// grid's columns are set up.
        /// </summary>
        public virtual void Init()
        {
            UltraGrid.DisplayLayout.SaveAsXml(_defaultLayout);
            // Rewinds so the snapshot can be read from the start.
            _defaultLayout.Position = 0;
        }

        public virtual void ChangeMyJobView(object sender, MyJobsChangeViewEventArgs e)
        {
        }


        public string Id
        {
            get
            {
                return _id.ToString();
            }
        }


        /// <summary>
        /// Delegates to the static getter, so every instance returns the same shared workspace.
        /// </summary>
        public UltraToolbarsManagerWorkspace UltraToolbarsManagerWorkspace
        {
            get
            {
                return GetUltraToolbarsManagerWorkspace();
            }
        }

        /// <summary>
        /// Creates the popup tool and thirteen button tools, registers them in the shared
        /// workspace's Tools collection, then sets their localized captions and images. Click
        /// handling elsewhere matches the fixed English keys, not the captions.
        /// </summary>
        private static void BuildMenu()
        {
            // Add the popup tool.
            PopupMenuTool popupTool = new PopupMenuTool("ContextPopupMenu");

            // Add the tools that will appear in the tool.
            ButtonTool repositoryViewTool = new ButtonTool("Goto Repository SavePoint");
            ButtonTool inventoryViewTool = new ButtonTool("Goto Inventory View");
            ButtonTool previousView = new ButtonTool("Find Previous Jobs");
            ButtonTool scheduleView = new ButtonTool("Goto Scheduled Activity");
            ButtonTool ondemandView = new ButtonTool("Goto On Demand Activity");
            ButtonTool disabledView = new ButtonTool("Goto Disabled Activity");
            ButtonTool currentView = new ButtonTool("Goto Current Activity");
            ButtonTool cancelJob = new ButtonTool("Cancel");
            ButtonTool runJob = new ButtonTool("Run");
            ButtonTool editJob = new ButtonTool("Edit");
            ButtonTool failoverTool = new ButtonTool("Failover");
            ButtonTool failbackTool = new ButtonTool("Failback");
            ButtonTool testFailoverTool = new ButtonTool("Test Failover");

            // Assimilate the tools previously created.
            _ultraToolbarsManagerWorkspace.Tools.AddRange(new ToolBase[]
                                                              {
                                                                  popupTool,
                                                                  repositoryViewTool,
                                                                  inventoryViewTool,
                                                                  previousView,
                                                                  scheduleView,
                                                                  ondemandView,
                                                                  disabledView,
                                                                  currentView,
                                                                  cancelJob,
                                                                  runJob,
                                                                  editJob,
                                                                  failoverTool,
                                                                  failbackTool,
                                                                  testFailoverTool,
                                                              });

            // Add the caption which will be displayed in the header area of the 
            // menu (if present).
            popupTool.SharedProps.Caption = "ContextPopupMenu";

            // Set the tool's properties.
            previousView.SharedProps.AppearancesSmall.Appearance.Image = Resources.JobDetail16x16;
            previousView.SharedProps.Caption = ixleVanCommonStrings.FindPreviousJobs;
            scheduleView.SharedProps.AppearancesSmall.Appearance.Image = Resources.Calendar16x16;
            scheduleView.SharedProps.Caption = ixleVanCommonStrings.ViewScheduledJobs;
            ondemandView.SharedProps.AppearancesSmall.Appearance.Image = Resources.JobRun16x16;
            ondemandView.SharedProps.Caption = ixleVanCommonStrings.ViewOnDemandJobs;
            disabledView.SharedProps.AppearancesSmall.Appearance.Image = Resources.JobDisabled16x16;
            disabledView.SharedProps.Caption = ixleVanCommonStrings.ViewDisabledJobs;
            currentView.SharedProps.AppearancesSmall.Appearance.Image = Resources.Play16x16;
            currentView.SharedProps.Caption = ixleVanCommonStrings.ViewCurrentJobs;
            repositoryViewTool.SharedProps.AppearancesSmall.Appearance.Image = Resources.Repository16x16;
            repositoryViewTool.SharedProps.Caption = ixleVanCommonStrings.ViewRepositorySavePoint;
            inventoryViewTool.SharedProps.AppearancesSmall.Appearance.Image = Resources.Hierarchy16x16;
            inventoryViewTool.SharedProps.Caption = ixleVanCommonStrings.ViewInventory;
            cancelJob.SharedProps.Caption = ixleVanCommonStrings.Cancel;
            cancelJob.SharedProps.AppearancesSmall.Appearance.Image = Resources.JobStop16x16;
            runJob.SharedProps.AppearancesSmall.Appearance.Image = Resources.JobRun16x16;
            runJob.SharedProps.Caption = ixleVanCommonStrings.Run;
            editJob.SharedProps.AppearancesSmall.Appearance.Image = Resources.JobConfigure16x16;
            editJob.SharedProps.Caption = ixleVanCommonStrings.Edit;
            failoverTool.SharedProps.AppearancesSmall.Appearance.Image = Resources.FailoverVirtualMachine16x16;
            failoverTool.SharedProps.Caption = ixleVanCommonStrings.ReplicationButtonFailover;
            // Failover and Failback use the same image and differ only by caption.
            failbackTool.SharedProps.AppearancesSmall.Appearance.Image = Resources.FailoverVirtualMachine16x16;
            failbackTool.SharedProps.Caption = ixleVanCommonStrings.ReplicationButtonFailback;
            testFailoverTool.SharedProps.AppearancesSmall.Appearance.Image = Resources.TestFailoverVirtualMachine16x16;
            testFailoverTool.SharedProps.Caption = ixleVanCommonStrings.ReplicationButtonTestFailover;
        }

        /// <summary>
        /// Serializes the grid layout to XML in memory, reads it back as a string and hands it to
        /// SetLayoutDTO. The base SetLayoutDTO does nothing, so the DTO changes only if a derived
        /// class stores the string.
        /// </summary>
        public void GetCurrentLayout(ConfigOptionsLayoutDTO layoutDTO)
        {
            //Only save the layout when the grid is not null.
            if (UltraGrid == null)
                return;

            string strLayout = string.Empty;
            MemoryStream layoutStream = new MemoryStream();

            UltraGrid.DisplayLayout.SaveAsXml(layoutStream);
            // Without rewinding, ReadToEnd would start at the end of the stream and return an
            // empty string.
            layoutStream.Position = 0;

            var sr = new StreamReader(layoutStream);

            strLayout = sr.ReadToEnd();
            layoutStream.Close();

            SetLayoutDTO(layoutDTO, strLayout);
        }

        /// <summary>
        /// Hook for derived views to put the layout XML into the matching field of the DTO.
        /// </summary>
        public virtual void SetLayoutDTO(ConfigOptionsLayoutDTO layoutDTO, string XMLLayout)
        {
        }

        /// <summary>
        /// Loads a saved layout string from the DTO into the grid. An empty or null string leaves
        /// the grid as it is. A load that throws falls back to the default snapshot through
        /// ResetView.
        /// </summary>
        public void RestoreLayout(ConfigOptionsLayoutDTO layoutDTO)
        {
            //Only restore the layout when the grid is not null.
            if (UltraGrid == null)
                return;

            // The base GetLayoutFromDTO returns "", so without an override this method returns at
            // the empty check.
            string strConfigLayout = GetLayoutFromDTO(layoutDTO);

            // Protect against the possibility that the layout string is empty for some reason.
            if (string.IsNullOrEmpty(strConfigLayout))
            {
                return;
            }
            try
            {
                var configLayout = new MemoryStream();
                var sw = new StreamWriter(configLayout);
                sw.Write(strConfigLayout);
                // Flush pushes the writer's buffered text into the MemoryStream. Without it, the
                // stream could be empty or partial when it is rewound and loaded.
                sw.Flush();
                configLayout.Position = 0;

                UltraGrid.DisplayLayout.LoadFromXml(configLayout);
                configLayout.Close();

                // Runs only after a successful load, so derived views can reapply settings the XML
                // does not carry.
                SavedLayoutOverride();
            }
            catch
            {
                // Any failure, such as malformed XML, falls back to the layout captured in Init.
                ResetView();
            }
        }

        /// <summary>
        /// Hook for derived views to return the stored layout XML from the DTO. An empty result
        /// tells RestoreLayout there is nothing to restore.
        /// </summary>
        public virtual string GetLayoutFromDTO(ConfigOptionsLayoutDTO layoutDTO)
        {
            return "";
        }


        /// <summary>
        /// Runs after every successful RestoreLayout and after ResetView's load and localization.
        /// </summary>
        protected virtual void SavedLayoutOverride()
        {
        }

        /// <summary>
        /// Only the "ResetLayout" key is handled. Clicks on other tools, including the date-range
        /// combo, pass through unhandled.
        /// </summary>
        private void ultraToolbarsManagerWorkspace1_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "ResetLayout":
                    ResetView();
                    break;
            }
        }

        /// <summary>
        /// Reloads the Init snapshot, then lets derived views relocalize columns and reapply their
        /// overrides. Exceptions, including a null UltraGrid, are logged and not rethrown.
        /// </summary>
        private void ResetView()
        {
            try
            {
                // Rewinding is needed because the previous load left the position at the end of
                // the stream.
                _defaultLayout.Position = 0;
                UltraGrid.DisplayLayout.LoadFromXml(_defaultLayout);
                LocalizeColumns();
                SavedLayoutOverride();
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("Error Restoring layout to default settings ({0}).", e.Message);
                Logger.Get().WriteError(e);
            }
        }

        protected virtual void LocalizeColumns()
        {
        }

        /// <summary>
        /// Defaults to true; derived views can override it.
        /// </summary>
        public virtual bool IsDetailShown
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the bound item only when exactly one row is selected and it is not filtered out.
        /// GetUpperBound(0) equals 0 only for a one-element array: with three rows selected it is
        /// 2, and with none it is -1, and both cases return null. A row whose ListObject is not a
        /// BindingListItemBase also gives null.
        /// </summary>
        public BindingListItemBase SelectedRow
        {
            get
            {
                BindingListItemBase selectedRow = null;
                UltraGridRow[] rows = UltraGrid.GetSelectedRows();

                if (rows.GetUpperBound(0).Equals(0) && !rows[0].IsFilteredOut)
                {
                    selectedRow = rows[0].ListObject as BindingListItemBase;
                }
                return selectedRow;
            }
        }

        public virtual void HideDetail() {}

        public virtual void ShowDetail() {}

        /// <summary>
        /// Sorting on the NextRun column is handled outside the grid. The header click action
        /// switches to external sort, and the sender's sort method is called for the hidden NextRun
        /// column with the visible column's sort indicator. Sorting on any other column restores
        /// normal single-column sorting.
        /// </summary>
        protected void UltraGridBeforeSortChange(IHiddenSort sender, BeforeSortChangeEventArgs e)
        {
            if (e.SortedColumns.Exists(ixleVanCommonStrings.NextRunColumn))
            {
                sender.Grid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.ExternalSortSingle;

                UltraGridColumn column =
                    e.SortedColumns.GetItem(e.SortedColumns.IndexOf(ixleVanCommonStrings.NextRunColumn)) as
                    UltraGridColumn;

                // The external sort is skipped when this view's grid has no rows, or when the
                // found item is not an UltraGridColumn.
                if (column != null && UltraGrid.Rows.Count > 0)
                {
                    ExecuteMehod(sender.GetSortMethod(), ixleVanCommonStrings.HiddenNextRunColumn,
                                 column.SortIndicator);
                }
            }
            else
            {
                sender.Grid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            }
        }

        /// <summary>
        /// A null delegate is skipped silently, so a sender without a sort method leaves the rows
        /// unsorted.
        /// </summary>
        protected void ExecuteMehod(DoubleArgumentDelegate<string, SortIndicator> method, string column,
                                    SortIndicator indicator)
        {
            if (method != null)
                method(column, indicator);
        }
    }
}
