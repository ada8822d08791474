/*
 * Drives the repository page of the startup wizard. InitializeView fills the view's type combo box
 * with six repository types. When a repository is picked in the wizard's repository tree,
 * SelectedRepoChangedHandler sets the page header to Add or Edit, selects the matching type in the
 * combo box, and passes it to RepoTypeChanged. RepoTypeChanged finds or creates the controller
 * work item for that type and shows a blank Add form in the shared repository details workspace.
 * It then publishes a global event carrying the chosen type.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Items;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Constants;
using WorkspaceNames = Zalvitec.ixleVan.Client.StartupWizardModule.Common.Constants.WorkspaceNames;
using Zalvitec.ixleVan.Facade.Repositories;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.Common.Utilities;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.EventArguments;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters
{
    public class RepositoryView_Presenter : WizardPagePresenter
    {
        [InjectionConstructor]
        public RepositoryView_Presenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            // Adding the presenter to Items makes it an item of the work item, which is how
            // Composite UI wires its EventPublication and EventSubscription members to the event
            // broker.
            _workItem.Items.Add(this);
        }

        internal IRepositoryView View
        {
            // A direct cast, so reading View throws InvalidCastException if the stored view is not
            // an IRepositoryView; it returns null if no view was set.
            get { return (IRepositoryView)_view; }
            set { _view = value; }
        }

        #region Validation
        /// <summary>
        /// Global publication scope means subscribers in any work item receive this event, not only
        /// those under this presenter's work item.
        /// </summary>
        [EventPublication("RepositoryTypeChangedFromWizard", PublicationScope.Global)]
        public event EventHandler RepositoryTypeChangedFromWizard;

        /// <summary>
        /// Swaps the details workspace to an empty Add form for the given type, then raises
        /// RepositoryTypeChangedFromWizard. Exceptions from any step are logged at debug level and
        /// swallowed, so callers never see a failure.
        /// </summary>
        internal void RepoTypeChanged(RepositoryTypes repoType)
        {
            // With no work item there is nothing to look up controllers or workspaces in, so the
            // method also skips raising the event.
            if (_workItem == null)
                return;

            try
            {
                ControlledWorkItem<AddCifsRepositoryWorkItemController> addCifsRepositoryController;
                IWorkspace cifsHWS;
                AddRepositoryInputArgs cifsEditHostArgs;

                ControlledWorkItem<AddNfsRepositoryWorkItemController> addNfsRepositoryController;
                IWorkspace nfsHWS;
                AddRepositoryInputArgs nfsEditHostArgs;

                ControlledWorkItem<AddNVSDRepositoryWorkItemController> addNVSDRepositoryController;
                IWorkspace nvsdHWS;
                AddRepositoryInputArgs nvsdEditHostArgs;

                ControlledWorkItem<AddDDBoostRepositoryWorkItemController> addDDBoostRepositoryController;
                IWorkspace ddHWS;
                AddRepositoryInputArgs ddEditHostArgs;

                ControlledWorkItem<AddFtpRepositoryWorkItemController> addFtpRepositoryController;
                IWorkspace ftpHWS;
                AddRepositoryInputArgs ftpEditHostArgs;

                ControlledWorkItem<AddSftpRepositoryWorkItemController> addSftpRepositoryController;
                IWorkspace sftpHWS;
                AddRepositoryInputArgs sftpEditHostArgs;

                // CIFSOnServer and AmazonS3Service show no form but still reach the event below;
                // any type not listed also skips straight to the event.
                switch (repoType)
                {
                    case RepositoryTypes.CIFSOnServer:
                        break;
                   
                    case RepositoryTypes.CIFS:

                        // CIFS is kept under the generic repository-detail work item ID, while
                        // NFS, FTP, SFTP, NVSD and DataDomain each use their own ID.
                        addCifsRepositoryController = _workItem.WorkItems.Get<ControlledWorkItem<AddCifsRepositoryWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_DETAIL);
                        // Get-or-create: the first CIFS selection adds the controller work item,
                        // and later selections reuse it instead of building a second one under the
                        // same ID.
                        if (addCifsRepositoryController == null) addCifsRepositoryController = _workItem.WorkItems.AddNew<ControlledWorkItem<AddCifsRepositoryWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_DETAIL);
                        // Every case targets the same details workspace, so showing one type's
                        // form there replaces whatever form was shown before.
                        cifsHWS = _workItem.Workspaces[WorkspaceNames.WORKSPACE_ID_REPOSITORY_DETAILS];
                        // A new empty DTO in Add mode means the form always opens blank, even when
                        // this was reached by selecting an existing repository in the tree.
                        cifsEditHostArgs = new AddRepositoryInputArgs(new CIFSRepositoryDTO(), AddEditMode.Add);
                        addCifsRepositoryController.Controller.Show(cifsHWS, SmartPartNames.VIEW_ID_REPOSITORY_DETAIL, cifsEditHostArgs);
                        break;

                    case RepositoryTypes.NFS:

                        addNfsRepositoryController = _workItem.WorkItems.Get<ControlledWorkItem<AddNfsRepositoryWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_NFS);
                        if (addNfsRepositoryController == null) addNfsRepositoryController = _workItem.WorkItems.AddNew<ControlledWorkItem<AddNfsRepositoryWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_NFS);
                        nfsHWS = _workItem.Workspaces[WorkspaceNames.WORKSPACE_ID_REPOSITORY_DETAILS];
                        // NFS follows the CIFS steps exactly, differing only in work item ID,
                        // controller type and DTO type.
                        nfsEditHostArgs = new AddRepositoryInputArgs(new NFSRepositoryDTO(), AddEditMode.Add);
                        addNfsRepositoryController.Controller.Show(nfsHWS, SmartPartNames.VIEW_ID_REPOSITORY_DETAIL, nfsEditHostArgs);
                        break;

                    case RepositoryTypes.FTP:

                        addFtpRepositoryController = _workItem.WorkItems.Get<ControlledWorkItem<AddFtpRepositoryWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_FTP);
                        if (addFtpRepositoryController == null) addFtpRepositoryController = _workItem.WorkItems.AddNew<ControlledWorkItem<AddFtpRepositoryWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_FTP);
                        ftpHWS = _workItem.Workspaces[WorkspaceNames.WORKSPACE_ID_REPOSITORY_DETAILS];
                        ftpEditHostArgs = new AddRepositoryInputArgs(new FTPRepositoryDTO(), AddEditMode.Add);
                        addFtpRepositoryController.Controller.Show(ftpHWS, SmartPartNames.VIEW_ID_REPOSITORY_DETAIL, ftpEditHostArgs);
                        break;

                    case RepositoryTypes.SFTP:

                        addSftpRepositoryController = _workItem.WorkItems.Get<ControlledWorkItem<AddSftpRepositoryWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_SFTP);
                        if (addSftpRepositoryController == null) addSftpRepositoryController = _workItem.WorkItems.AddNew<ControlledWorkItem<AddSftpRepositoryWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_SFTP);
                        sftpHWS = _workItem.Workspaces[WorkspaceNames.WORKSPACE_ID_REPOSITORY_DETAILS];
                        sftpEditHostArgs = new AddRepositoryInputArgs(new SFTPRepositoryDTO(), AddEditMode.Add);
                        addSftpRepositoryController.Controller.Show(sftpHWS, SmartPartNames.VIEW_ID_REPOSITORY_DETAIL, sftpEditHostArgs);
                        break;

                    case RepositoryTypes.AmazonS3Service:
                        break;

                    case RepositoryTypes.NVSD:

                        addNVSDRepositoryController = _workItem.WorkItems.Get<ControlledWorkItem<AddNVSDRepositoryWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_NVSD);
                        if (addNVSDRepositoryController == null) addNVSDRepositoryController = _workItem.WorkItems.AddNew<ControlledWorkItem<AddNVSDRepositoryWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_NVSD);
                        nvsdHWS = _workItem.Workspaces[WorkspaceNames.WORKSPACE_ID_REPOSITORY_DETAILS];
                        nvsdEditHostArgs = new AddRepositoryInputArgs(new NVSDRepositoryDTO(), AddEditMode.Add);
                        addNVSDRepositoryController.Controller.Show(nvsdHWS, SmartPartNames.VIEW_ID_REPOSITORY_DETAIL, nvsdEditHostArgs);
                        break;

                    case RepositoryTypes.DataDomain:

                        addDDBoostRepositoryController = _workItem.WorkItems.Get<ControlledWorkItem<AddDDBoostRepositoryWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_DDB);
                        if (addDDBoostRepositoryController == null) addDDBoostRepositoryController = _workItem.WorkItems.AddNew<ControlledWorkItem<AddDDBoostRepositoryWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_DDB);
                        ddHWS = _workItem.Workspaces[WorkspaceNames.WORKSPACE_ID_REPOSITORY_DETAILS];
                        ddEditHostArgs = new AddRepositoryInputArgs(new DDBoostRepositoryDTO(), AddEditMode.Add);
                        addDDBoostRepositoryController.Controller.Show(ddHWS, SmartPartNames.VIEW_ID_REPOSITORY_DETAIL, ddEditHostArgs);
                        break;
                }
                // The null check skips raising when nothing has subscribed. Failures in
                // subscribers fall inside the try and are logged and swallowed like the rest.
                if (RepositoryTypeChangedFromWizard != null)
                {
                    var rtce = new RepositoryTypeChangedEventArgs(repoType);
                    RepositoryTypeChangedFromWizard(this, rtce);
                }
            }
            catch (Exception e) { Logger.Get().WriteDebug(e.ToString()); }
        }
        #endregion

        /// <summary>
        /// Builds the six selectable types in display order (CIFS, SFTP, FTP, NFS, NVSD,
        /// DataDomain), gives them to the view, then calls SetComboBox for each one in turn. After
        /// that loop, the last type, DataDomain, is the one passed most recently, before
        /// InitComboBox finishes setting up the combo box.
        /// </summary>
        public void InitializeView()
        {
            List<RepoItem> repoItems = new List<RepoItem>();

            repoItems.Add(new RepoItem(RepositoryTypes.CIFS));
            repoItems.Add(new RepoItem(RepositoryTypes.SFTP));
            repoItems.Add(new RepoItem(RepositoryTypes.FTP));
            repoItems.Add(new RepoItem(RepositoryTypes.NFS));
            repoItems.Add(new RepoItem(RepositoryTypes.NVSD));
            repoItems.Add(new RepoItem(RepositoryTypes.DataDomain));

            View.SetRepositoryTypes(repoItems);

            foreach (RepoItem item in repoItems)
            {
                View.SetComboBox(item.RepoType);
            }

            View.InitComboBox();
        }

        #region EventHandlers
        /// <summary>
        /// This occurs when the User clicks around on the tree view, or when the 'Add or Edit' button 
        /// is clicked when nothing is selected in the tree
        /// </summary>
        [EventSubscription("Global://SelectedRepositoryChanged", ThreadOption.UserInterface)]
        public void SelectedRepoChangedHandler(object sender, RepositoryDTOEventArgs e)
        {
            // The SelectedRepositoryChanged topic is shared with the non-wizard repository
            // screens, so only events flagged as coming from the wizard are handled here.
            if (!e.IsWizard)
                return;

            //if (repo is multiple, or none selected, Add; else edit)
            if (e.Repositories.Count == 1 && e.NodeType == RepositoryTreeNodeType.ItemNode)
            {
                // Edit applies only when exactly one repository is selected and the clicked node
                // is an item node; multiple selections, none, or a folder node give the Add
                // header.
                View.SetHeaderEdit();
            }
            else
            {
                View.SetHeaderAdd();
            }

            // With no repository selected, the type comes from the folder node. For example,
            // clicking an empty FolderNFSNode yields NFS, while one selected SFTP repository
            // yields SFTP whatever node type was reported.
            RepositoryTypes repType = ListHelper.IsNullOrEmpty(e.Repositories) ? MapFolderToNode(e.NodeType) : e.Repositories[0].Type;
            View.SetComboBox(repType);
            // The combo box is updated first, and RepoTypeChanged then shows the blank Add form
            // for that type.
            RepoTypeChanged(repType);
        }

        /// <summary>
        /// Only the six folder node types map to a repository type.
        /// </summary>
        private RepositoryTypes MapFolderToNode(RepositoryTreeNodeType type)
        {
            switch (type)
            {
                case RepositoryTreeNodeType.FolderCIFSNode:
                    return RepositoryTypes.CIFS;
                case RepositoryTreeNodeType.FolderNFSNode:
                    return RepositoryTypes.NFS;
                case RepositoryTreeNodeType.FolderSFTPNode:
                    return RepositoryTypes.SFTP;
                case RepositoryTreeNodeType.FolderFTPNode:
                    return RepositoryTypes.FTP;
                case RepositoryTreeNodeType.FolderNVSDNode:
                    return RepositoryTypes.NVSD;
                case RepositoryTreeNodeType.FolderDDBNode:
                    return RepositoryTypes.DataDomain;
                default:
                    // Any other node type, such as an item node arriving with an empty repository
                    // list, throws here. The call sits outside RepoTypeChanged's try, so the
                    // exception leaves SelectedRepoChangedHandler.
                    throw new Exception("Invalid repository node");
            }
        }

        /// <summary>
        /// This subscription has local scope, so it only receives AddWizRepository raised with
        /// local scope within this presenter's work item. It resets the header to Add without
        /// changing the type or the form.
        /// </summary>
        [EventSubscription("local://AddWizRepository", ThreadOption.UserInterface)]
        public void AddWizConnectionHandler(object sender, AddRepositoryEventArgs e)
        {
            View.SetHeaderAdd();
        }

        #endregion
    }
}
