/*
 * Sets up the inventory module of a Composite UI Application Block client and answers its broker
 * events. AddViews, run from InitializeController, gets or creates one AllInventoryDirectoryView
 * under a GUID key made per controller instance. It also registers a docking workspace container,
 * and Show later places that view in the main explorer bar, so initialization must come first.
 * Add, edit and remove requests for connections and backup groups are each handed to a child work
 * item that is created, used for one controller call and disposed. Navigation events find the
 * inventory tree in the view and select the node whose name matches a job template.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zalvitec.ixleVan.Client.Common;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.Common.Services;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Client.Common.CustomWorkspaces;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinExplorerBar;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Client.InventoryModule.Properties;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.InventoryModule.Views;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems;
using Zalvitec.ixleVan.Facade;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Zalvitec.ixleVan.Facade.Jobs;
using Infragistics.Win.UltraWinTree;
using UltraTreeNode=Infragistics.Win.UltraWinTree.UltraTreeNode;
using Zalvitec.Logging;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinDock;

namespace Zalvitec.ixleVan.Client.InventoryModule
{
    /// <summary>
    /// Uses the inherited WorkItem as the store for its view, its workspace container and the
    /// short-lived child work items it creates.
    /// </summary>
    public class ModuleController : WorkItemController
    {
        /// <summary>
        /// A new GUID per controller instance, so the key cannot clash with other items; ConnectTo,
        /// RemoveConnection, OnGotoInventoryView and the Show overloads all use it to find the one
        /// directory view.
        /// </summary>
        private readonly string _inventoryDirectoryViewID = Guid.NewGuid().ToString();
        /// <summary>
        /// Fixed key of the WorkSpaceContainer smart part added in AddViews.
        /// </summary>
        private const string WORKITEM_ID_INVENTORY_DOCKVIEW = "InventoryDockWorkItem";
        /// <summary>
        /// Built in AddViews with the inventory title and description, docked left, in group
        /// "Inventory".
        /// </summary>
        private HidableDockSmartPartInfo _workSpaceContainerInfo;
        #region Controller

        /// <summary>
        /// Does nothing; the module's setup runs in InitializeController.
        /// </summary>
        public override void Run()
        {
        }
        #endregion

        #region Event Subscription Methods

        /// <summary>
        /// ThreadOption.UserInterface makes the broker call this on the UI thread, which is needed
        /// because it creates and activates controls.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//ConnectTo", ThreadOption.UserInterface)]
        public void ConnectTo(object sender, DataEventArgs<WebServiceConnectionDTO> e)
        {
            // On the first connection the view is not yet stored under the GUID key, so AddViews
            // builds it; later connections reuse it.
            if(!WorkItem.Items.Contains(_inventoryDirectoryViewID))
            {
                AddViews();
            }else
            {
                // The stored object is an AllInventoryDirectoryView; this cast throws
                // InvalidCastException unless that type is also an InventoryDirectoryView.
                InventoryDirectoryView allinventoryView = (InventoryDirectoryView)WorkItem.Items[_inventoryDirectoryViewID];
                 
                // Activate dock that contains the view inventory view
                UltraDockWorkspace dockWorkspace = WorkItem.Workspaces[WorkspaceNames.DockMainWorkSpace] as UltraDockWorkspace;
                // If the main dock workspace is missing or of another type, activation is skipped,
                // but the view is still reinitialized below.
                if (dockWorkspace != null)
                {
                    DockableControlPane p = dockWorkspace.PaneFromControl(allinventoryView);
                    p.Activate();
                }

                // Runs on each later ConnectTo, after the pane is brought forward, so the existing
                // view reloads for the new connection.
                allinventoryView.Initialize();
            }
        }

        /// <summary>
        /// The child work item lives only inside the using block, so the controller's work must
        /// finish within AddBackupGroup; the work item is disposed right after.
        /// </summary>
        [EventSubscription("local://SaveBackupGroup", ThreadOption.UserInterface)]
        public void AddBackupGroupHandler(object sender, DataEventArgs<bool> e)
        {
            using (ControlledWorkItem<AddBackupGroupWorkItemController> addBackupGroup = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddBackupGroupWorkItemController>>())
            {
                addBackupGroup.Controller.AddBackupGroup(e.Data);
            }
        }

        /// <summary>
        /// Uses the same controller type as adding a backup group; only the called method differs,
        /// and it receives the group to edit.
        /// </summary>
        [EventSubscription("local://EditBackupGroup", ThreadOption.UserInterface)]
        public void EditBackupGroupHandler(object sender, DataEventArgs<BackupGroupDTO> e)
        {
            using (ControlledWorkItem<AddBackupGroupWorkItemController> addBackupGroup = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddBackupGroupWorkItemController>>())
            {
                addBackupGroup.Controller.EditBackupGroup(e.Data);
            }
        }
        
        /// <summary>
        /// Both the backup group and the job template come from the event payload and are passed on
        /// unchanged.
        /// </summary>
        [EventSubscription("local://RemoveBackupgroupJobs", ThreadOption.UserInterface)]
        public void RemoveBackupGroupJobsHandler(object sender, DataEventArgs<BackupGroupEventArgs> e)
        {
               using (ControlledWorkItem<RemoveBackupGroupWorkItemController> addBackupGroup = WorkItem.WorkItems.AddNew<ControlledWorkItem<RemoveBackupGroupWorkItemController>>())
               {
                addBackupGroup.Controller.RemoveBGJobs(e.Data.BackupGroup,e.Data.JobTemplate);
               }
        }

        /// <summary>
        /// The key selects the controller to use; the key and the string value are both passed on
        /// to that controller.
        /// </summary>
        [EventSubscription("local://SaveConnection", ThreadOption.UserInterface)]
        public void AddConnectionHandler(object sender, DataEventArgs<KeyValuePair<ConnectionTypes, string>> e)
        {
            switch (e.Data.Key)
            {
                case ConnectionTypes.VirtualConnection:
                    using (ControlledWorkItem<AddVcConnectionWorkItemController> addVc = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddVcConnectionWorkItemController>>())
                    {
                        addVc.Controller.AddVc(e.Data.Key, e.Data.Value);
                    }
                    break;
                // Host and physical connections share AddHostConnectionWorkItemController; passing
                // the key lets AddHost tell the two apart.
                case ConnectionTypes.HostConnection:
                    using (ControlledWorkItem<AddHostConnectionWorkItemController> addHost = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddHostConnectionWorkItemController>>())
                    {
                        addHost.Controller.AddHost(e.Data.Key, e.Data.Value);
                    }
                    break;
                case ConnectionTypes.PhysicalConnection:
                    using (ControlledWorkItem<AddHostConnectionWorkItemController> addHost = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddHostConnectionWorkItemController>>())
                    {
                        addHost.Controller.AddHost(e.Data.Key, e.Data.Value);
                    }
                    break;
                // Any other enum value throws on the UI thread.
                default:
                    throw new ArgumentException("Invalid connection type.");
            }
        }

        [EventSubscription("local://VSSToolsConfig", ThreadOption.UserInterface)]
        public void VSSToolsConfigHandler(object sender, DataEventArgs<InventoryNodeItem> e)
        {
            using (ControlledWorkItem<VSSToolConfigWorkItemController> vssAddConnection = WorkItem.WorkItems.AddNew<ControlledWorkItem<VSSToolConfigWorkItemController>>())
            {
                vssAddConnection.Controller.AddConnection(e.Data);
            }

        }

        /// <summary>
        /// Dispatches on the runtime type of the DTO, testing the types in this order so the first
        /// match wins; a null payload fails every test and reaches the ArgumentException.
        /// </summary>
        [EventSubscription("local://EditConnection", ThreadOption.UserInterface)]
        public void EditConnectionHandler(object sender, DataEventArgs<WebServiceConnectionDTO> e)
        {
            if (e.Data is VcConnectionDTO)
            {
                using (ControlledWorkItem<EditVcConnectionWorkItemController> editVcWI = WorkItem.WorkItems.AddNew<ControlledWorkItem<EditVcConnectionWorkItemController>>())
                {
                    editVcWI.Controller.EditVc(e.Data as VcConnectionDTO);
                }
            }
            else if (e.Data is HostConnectionDTO)
            {
                using (ControlledWorkItem<EditHostConnectionWorkItemController> editHostWi = WorkItem.WorkItems.AddNew<ControlledWorkItem<EditHostConnectionWorkItemController>>())
                {
                    editHostWi.Controller.EditHost(e.Data as HostConnectionDTO);
                }
            }
            else if (e.Data is PhysicalMachineConnectionDTO)
            {
                using (var editWI = WorkItem.WorkItems.AddNew<ControlledWorkItem<EditPhysicalMachineConnectionWorkItemController>>())
                {
                    editWI.Controller.EditPhysicalMachine(e.Data as PhysicalMachineConnectionDTO);
                }

            }
            else
            {
                // Names "e" as the faulty argument, since the type check is made on its Data.
                throw new ArgumentException("Invalid connection type.", "e");
            }
        }

        /// <summary>
        /// Removal only happens when the directory view is registered as a smart part of the
        /// inventory module work item; otherwise the event is ignored.
        /// </summary>
        [EventSubscription("local://RemoveConnection", ThreadOption.UserInterface)]
        public void RemoveConnectionHandler(object sender, ConnectionRemoveEventArgs e)
        {
            try
            {
                KeyValuePair<string, object> wi = WorkItem.RootWorkItem.WorkItems[ModuleNames.INVENTORY_MODULE].SmartParts.Where(smartpart => smartpart.Key == _inventoryDirectoryViewID).FirstOrDefault();
                // FirstOrDefault on KeyValuePair yields a default pair whose Value is null when no
                // key matches, which is how "view not found" is detected.
                if (wi.Value != null)
                {
                    switch (e.ConnectionType)
                    {
                        case ConnectionTypes.VirtualConnection:
                            using (
                                ControlledWorkItem<RemoveVcConnectionWorkItemController>
                                    removeVcWi =
                                        WorkItem.WorkItems.AddNew<ControlledWorkItem<RemoveVcConnectionWorkItemController>
                                            >())
                            {
                                // The "as" cast gives null when the DTO does not match the
                                // connection type, and that null is what RemoveVC receives.
                                removeVcWi.Controller.RemoveVC(
                                    e.ConnectionDTO as VcConnectionDTO, e.InventoryNodeDTO);
                            }
                            break;
                        case ConnectionTypes.HostConnection:
                            using (
                                ControlledWorkItem<RemoveHostConnectionWorkItemController>
                                    removeHostWi =
                                        WorkItem.WorkItems.AddNew<
                                            ControlledWorkItem<RemoveHostConnectionWorkItemController>>())
                            {
                                removeHostWi.Controller.RemoveHost(
                                    e.ConnectionDTO as HostConnectionDTO, e.InventoryNodeDTO);
                            }
                            break;
                        case ConnectionTypes.PhysicalConnection:
                            using (
                                ControlledWorkItem<RemovePhysicalConnectionWorkItemController>
                                    removePhysWi =
                                        WorkItem.WorkItems.AddNew<
                                            ControlledWorkItem<RemovePhysicalConnectionWorkItemController>>())
                            {
                                removePhysWi.Controller.RemovePhysicalConnection(
                                    e.ConnectionDTO as PhysicalMachineConnectionDTO, e.InventoryNodeDTO);
                            }
                            break;
                        default:
                            throw new ArgumentException("Invalid connection type.");
                    }
                }
            }
            catch (Exception exc)
            {
                // Logs the message and then the full exception before rethrowing with "throw;",
                // which keeps the original stack trace for callers.
                Logger.Get().WriteError("MC remove connection exception: {0}", exc.Message);
                Logger.Get().WriteError(exc);
                throw;
            }
        }

        /// <summary>
        /// Finds the directory view among the inventory module's smart parts, locates its
        /// "treeInventory" tree and selects the node that belongs to the job template in the event.
        /// </summary>
        [EventSubscription("Global::ixleVan//GotoInventoryView", ThreadOption.UserInterface)]
        public void OnGotoInventoryView(object sender, SavePointGuidEventArgs e)
        {
            foreach (KeyValuePair<string, object> wi in WorkItem.RootWorkItem.WorkItems[ModuleNames.INVENTORY_MODULE].SmartParts)
            {
                if(wi.Key==_inventoryDirectoryViewID)
                {
                    object wO=wi.Value;
                    System.Windows.Forms.Control c = wO as System.Windows.Forms.Control;
                    if (c != null)
                    {
                        // The true argument searches all descendant controls; if none is named
                        // "treeInventory" the array is empty and indexing it throws.
                        System.Windows.Forms.Control[] controls = c.Controls.Find("treeInventory", true);
                        Zalvitec.Windows.Forms.Controls.Tree tree = controls[0] as Zalvitec.Windows.Forms.Controls.Tree;
                        
                        if(tree != null)
                        {
                            // The template ID sits in root state only while the tree search runs
                            // and is set back to null afterwards.
                            WorkItem.RootWorkItem.State["ActiveJobTemplate"] = e.JobTemplateDTO.ID;
                            FindInventoryTreeNode(e.JobTemplateDTO,tree);
                            _workItem.RootWorkItem.State["ActiveJobTemplate"] = null;
                            // Stops after the first smart part whose tree was searched.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancels any dock change while the sending workspace's current group is "Inventory", the
        /// group key given to the inventory pane in AddViews, so that pane stays where it is
        /// docked.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//BeforeDockChange", ThreadOption.UserInterface)]
        public void BeforeDockChange(object sender, BeforeDockChangeEventArgs e)
        {
            DockingWorkspace dock = sender as DockingWorkspace;
            if (dock != null && dock.CurrentGroup == "Inventory")
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Applies the same "Inventory" group rule to toggling dock state; senders that are not
        /// DockingWorkspace instances are left alone.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//CancelablePaneEventArgs", ThreadOption.UserInterface)]
        public void DockWorkspace_BeforeToggleDockState(object sender, CancelablePaneEventArgs e)
        {
            DockingWorkspace dock = sender as DockingWorkspace;
            if (dock != null && dock.CurrentGroup == "Inventory")
            {
                e.Cancel = true;
            }
        }

        #endregion

        #region Add\Show Methods

        private void AddServices()
        {
           
        }

        /// <summary>
        /// getView reuses a view already stored under the GUID key, so running this again does not
        /// create a second directory view.
        /// </summary>
        private void AddViews()
        {
            List<KeyValuePair<string,object>> list = WorkItem.Items.ToList<KeyValuePair<string,object>>();

            AllInventoryDirectoryView allinventoryView = getView(_inventoryDirectoryViewID);
            allinventoryView.Name = "inventoryDirectoryView";
            allinventoryView.Dock = System.Windows.Forms.DockStyle.Fill;               

            // The container's DockingWorkspace is registered under InventoryDockMainWorkSpace so
            // other code can show smart parts into it by that name.
            WorkSpaceContainer workspaceContainer = WorkItem.SmartParts.AddNew<WorkSpaceContainer>(WORKITEM_ID_INVENTORY_DOCKVIEW);
            WorkItem.Workspaces.Add(workspaceContainer.DockingWorkspace, WorkspaceNames.InventoryDockMainWorkSpace);

            // Docked left with horizontally split child panes, a preferred size of 100 by 500, and
            // group key "Inventory", the value the dock handlers test before cancelling.
            _workSpaceContainerInfo = new HidableDockSmartPartInfo(ixleVanCommonStrings.InventoryTitle, ixleVanCommonStrings.InventoryDescription,
                                                DockedLocation.DockedLeft, ChildPaneStyle.HorizontalSplit,ixleVanCommonStrings.InventoryDescription)
                                                            {
                                                                PreferredSize = new Size(100, 500),
                                                                GroupKey = "Inventory"
                                                            };
        }

        private void ExtendMenu()
        {
            
        }

        private void ExtendToolStrip()
        {
        }

        private void ExtendUI()
        {
            
        }

        #endregion

        /// <summary>
        /// Reads the view stored under the GUID key, so AddViews must already have run, and adds it
        /// to the main explorer bar as group "Inventory" with the hierarchy icon.
        /// </summary>
        private void AddViewToOutlookBar()
        {
            UIExtensionSite mainOutlookBar = WorkItem.UIExtensionSites[UIExtensionSiteNames.MAIN_EXPLORER_BAR];

            AllInventoryDirectoryView inventoryDirectoryView = (AllInventoryDirectoryView)WorkItem.Items[_inventoryDirectoryViewID];
            UIHelper.AddOutlookBarGroup("Inventory",
                    ixleVanCommonStrings.MyInventory,
                    ixleVanCommonStrings.ViewYourVirtualInfrastructure,
                    Properties.Resources.Hierarchy16x16,
                    mainOutlookBar,
                    inventoryDirectoryView);

        }

        /// <summary>
        /// Get-or-create: returns the view stored under ID, or adds a new one under that ID when
        /// none exists, so each distinct ID maps to one view.
        /// </summary>
        private AllInventoryDirectoryView getView(string ID)
        {
            AllInventoryDirectoryView v = WorkItem.Items.Get<AllInventoryDirectoryView>(ID);
            if (v == null)
            {
                v = WorkItem.Items.AddNew<AllInventoryDirectoryView>(ID);
            }
            return v;
        }

        /// <summary>
        /// Clears the selection and searches below each top-level node (top-level nodes themselves
        /// are never compared), choosing the search by template type. Restore templates are matched
        /// first by save point machine name; only if nothing got selected is a second pass run by
        /// inventory source name. For example, with machine name A absent from the tree and source
        /// name B present, the first pass selects nothing and the second selects B. The first
        /// selected node is then scrolled to the top.
        /// </summary>
        private void FindInventoryTreeNode(JobTemplateDTO templateDTO, Infragistics.Win.UltraWinTree.UltraTree tree)
        {
            tree.SelectedNodes.Clear();

            foreach (UltraTreeNode node in tree.Nodes)
            {

                if(templateDTO is BackupJobTemplateDTO)
                    SearchBackedUpNodes(node,templateDTO);
                else if (templateDTO is RestoreJobTemplateDTO)
                    SearchRestoredNodes(node, templateDTO, false);
                else if (templateDTO is ReplicationJobTemplateDTO)
                    SearchReplicatedNodes(node, templateDTO);
            }

            
                if (tree.SelectedNodes.Count > 0)
                {
                    tree.TopNode = tree.SelectedNodes[0];
                }
                else
                {

                    // This retry loop acts only for restore templates; backup and replication
                    // templates with no match leave the tree with nothing selected.
                    foreach (UltraTreeNode node in tree.Nodes)
                    {

                        if (templateDTO is RestoreJobTemplateDTO)
                            SearchRestoredNodes(node, templateDTO, true);
                    }
                    if (tree.SelectedNodes.Count > 0)
                    {
                        tree.TopNode = tree.SelectedNodes[0];
                    }
                }


        }
        /// <summary>
        /// Depth-first search. On a match the node is selected, the whole tree from its root is
        /// expanded, and only the loop at this level stops; enclosing levels go on searching. The
        /// matched node's own children are not searched.
        /// </summary>
        private void SearchReplicatedNodes(UltraTreeNode nodes, JobTemplateDTO jobTemplateDTO)
        {
            if (nodes != null && jobTemplateDTO != null)                
            {
                foreach (UltraTreeNode node in nodes.Nodes)
                {
                    // A node whose tag is not an InventoryNodeItem is not compared, but its
                    // children are still searched through the else branch.
                    InventoryNodeItem nodeItem = node.Tag == null ? null : (node.Tag as InventoryNodeItem);
                    
                    string nodeName = string.Empty;
                    if (jobTemplateDTO is ReplicationJobTemplateDTO)
                    {
                        nodeName = ((ReplicationJobTemplateDTO)jobTemplateDTO).InventoryNodeName;
                    }
                    // Exact, case-sensitive comparison of the node DTO's name with the template's
                    // InventoryNodeName.
                    if (nodeItem != null && nodeItem.NodeDTO.Name == nodeName)
                    {
                        node.Selected = true;
                        node.RootNode.ExpandAll();
                        break;
                    }
                    else
                    {
                        SearchReplicatedNodes(node, jobTemplateDTO);
                    }
                }                
            }
        }

        /// <summary>
        /// Same pattern as the replication search, using BackupJobTemplateDTO.InventoryNodeName;
        /// unlike that search it has no null check, so nodesCollection must be non-null.
        /// </summary>
        private void SearchBackedUpNodes(UltraTreeNode nodesCollection, JobTemplateDTO templateDTO)
        {
            foreach (UltraTreeNode node in nodesCollection.Nodes)
            {
                InventoryNodeItem nodeItem = node.Tag as InventoryNodeItem;
                
                string nodeName = string.Empty;
                if (templateDTO is BackupJobTemplateDTO)
                {
                    nodeName = ((BackupJobTemplateDTO)templateDTO).InventoryNodeName;
                }
                if (nodeItem != null && nodeItem.NodeDTO.Name == nodeName)
                {
                    node.Selected = true;
                    node.RootNode.ExpandAll();
                    break;
                }
                else
                {
                    SearchBackedUpNodes(node, templateDTO);
                }
            }            
       }

        /// <summary>
        /// The flag chooses which name to match: false takes the machine name of the first save
        /// point, true takes that save point's InventorySourceName. The template's SavePointSet
        /// must hold at least one entry, and that entry must be a RestoreSavePointDTO, or the index
        /// or cast throws. Templates that are not RestoreJobTemplateBaseDTO keep an empty name.
        /// </summary>
        private void SearchRestoredNodes(UltraTreeNode nodesCollection, JobTemplateDTO templateDTO, bool searchInventorySourceName)
        {
            foreach (UltraTreeNode node in nodesCollection.Nodes)
            {

                InventoryNodeItem nodeItem = node.Tag as InventoryNodeItem;

                string nodeName = string.Empty;
                if (templateDTO is RestoreJobTemplateBaseDTO)
                {
                    if (searchInventorySourceName == false)
                    {
                        if (templateDTO is RestoreJobTemplateDTO)
                        {
                            nodeName = ((RestoreSavePointDTO)((RestoreJobTemplateDTO)templateDTO).SavePointSet.SavePoints[0]).MachineName;
                        }
                        // Tested separately from the previous check, so if both type tests hold,
                        // this assignment is the one used.
                        if (templateDTO is PhysicalRestoreJobTemplateDTO)
                        {
                            nodeName = ((RestoreSavePointDTO)((PhysicalRestoreJobTemplateDTO)templateDTO).SavePointSet.SavePoints[0]).MachineName;
                        }
                    }
                    else
                    {
                        if (searchInventorySourceName)
                        {
                            if (templateDTO is RestoreJobTemplateDTO)
                            {
                                nodeName = ((RestoreSavePointDTO)((RestoreJobTemplateDTO)templateDTO).SavePointSet.SavePoints[0]).SavePoint.InventorySourceName;
                            }
                            if (templateDTO is PhysicalRestoreJobTemplateDTO)
                            {
                                nodeName = ((RestoreSavePointDTO)((PhysicalRestoreJobTemplateDTO)templateDTO).SavePointSet.SavePoints[0]).SavePoint.InventorySourceName;
                            }
                        }
                    }
                }

                if (nodeItem != null && nodeItem.NodeDTO.Name == nodeName)
                {
                    node.Selected = true;
                    node.RootNode.ExpandAll();
                    break;
                }
                else
                {
                    // Recurses into the child with the same flag, so a whole pass uses one kind of
                    // name.
                    SearchRestoredNodes(node, templateDTO, searchInventorySourceName);
                }
            }
            
        }

        #region IModule Members

        /// <summary>
        /// The order matters: AddViews stores the directory view under the GUID key, which Show
        /// reads later through AddViewToOutlookBar.
        /// </summary>
        public void InitializeController()
        {
            AddServices();
            ExtendMenu();
            ExtendToolStrip();
            AddViews();
            ExtendUI();
        }

        /// <summary>
        /// Puts the default directory view into the main explorer bar.
        /// </summary>
        public void Show()
        {
            AddViewToOutlookBar();
        }

        /// <summary>
        /// An unknown ID creates and stores a new view under that ID before it is shown.
        /// </summary>
        public void Show(IWorkspace parentWorkspace, string ID)
        {
            AllInventoryDirectoryView v = getView(ID);
            parentWorkspace.Show(v);
        }
        /// <summary>
        /// Shows the module's own directory view, keyed by the GUID.
        /// </summary>
        public void Show(IWorkspace parentWorkspace)
        {
            Show(parentWorkspace, _inventoryDirectoryViewID);
        }
        /// <summary>
        /// The flag only sets the background to SystemColors.Control; otherwise the view keeps its
        /// own back color, and showing happens either way.
        /// </summary>
        public void Show(IWorkspace parentWorkspace, string ID, bool showToolbar)
        {
            AllInventoryDirectoryView v = getView(ID);

            if (showToolbar)
            {
                v.BackColor = SystemColors.Control;
            }
            parentWorkspace.Show(v);
        }

        #endregion
    }
}
