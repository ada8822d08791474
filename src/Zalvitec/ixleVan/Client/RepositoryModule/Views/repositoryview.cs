/*
 * Shows repositories as a data-bound Infragistics tree with a toolbar and a right-click context
 * menu, and passes user actions to a RepositoryPresenter that is injected through the Presenter
 * setter. The presenter sends data back through UpdateData and drives tool visibility and enabled
 * state through SetupToolBar and the Enable/Disable methods. Tree selection changes go back to the
 * presenter through the AfterSelect handler, together with whether the control sits inside a
 * wizard page, found by walking up the parent chain. SetupToolBar and RemovingRepository may be
 * called from other threads and re-post themselves to the UI thread with BeginInvoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.Properties;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Logging;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.Windows.Forms.Wizard;
using Infragistics.Win.UltraWinToolbars;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    /// <summary>
	/// User Control for displaying a Repository View tree
	/// </summary>
	public class RepositoryView : UserControl, IRepositoryView
    {
        #region Private Members

		/// <summary>
		/// Tool and toolbar keys. Each must equal the key string given to the matching tool in
		/// InitializeComponent, because the constructor, the click switch and the Enable/Disable
		/// methods all find tools by these values.
		/// </summary>
		const string RepositoryString = "Repository";
		const string RemoveString = "Remove";
		const string AddString = "Add";
        const string CIFSString = "CIFS";
		const string SFTPString = "SFTP";
		const string PropertiesString = "Properties";
		const string NewString = "New";
		const string DeleteString = "Delete";
		const string ViewHistoryString = "ViewHistory";
		const string FTPString = "FTP";
		const string AmazonS3String = "Amazon S3";
		const string NFSString = "NFS";
		const string NVSDString = "NVSD";
		const string DDBString = "DDB";
		const string RefreshString = "Refresh";

        /// <summary>
        /// The Repository presenter
        /// </summary>
        private RepositoryPresenter _repositoryPresenter;

        /// <summary>
        /// The Repository status box
        /// </summary>
        private StatusBox _statusBox;

        /// <summary>
        /// Container that owns the designer-created components; Dispose releases it together with
        /// them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel RepositoryView_Fill_Panel;
        private UltraToolbarsDockArea _RepositoryView_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _RepositoryView_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _RepositoryView_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _RepositoryView_Toolbars_Dock_Area_Bottom;
        private Zalvitec.Windows.Forms.Controls.Panel panelRepositoryView;
        private ImageList imageListRepositoryTypes;
        private ImageList imageListRepositories;
        public Tree treeRepositories;
        private ToolTipManager toolTipManager;
        public ToolBarManager toolBarManagerRepositoryView;
        /// <summary>
        /// Context menu popup attached to the tree. It is kept as a field so the constructor can
        /// localize the captions of its items.
        /// </summary>
        private PopupMenuTool popupMenuTool4;

        /// <summary>
        /// lock object to ensure toolbar setup is thread safe with selection changing
        /// </summary>
        private object _lockObject = new object();
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryView"/> class.
        /// </summary>
        public RepositoryView()
        {
            // This must run first, because it creates the tree and the toolbar manager that the
            // following lines subscribe to and index.
            InitializeComponent();

            // These events are wired here, not in the designer. InitializeDataNode is also
            // attached inside InitializeComponent, so its handler can run more than once for the
            // same node.
            toolBarManagerRepositoryView.ToolClick += toolBarManagerRepositoryView_ToolClick;
            treeRepositories.AfterSelect += TreeRepositoriesAfterSelect;
            treeRepositories.InitializeDataNode += treeRepositories_InitializeDataNode;

			// Replaces the designer's English captions with localized strings. Every lookup
			// depends on its key being present in the manager's Tools collection.
			toolBarManagerRepositoryView.Toolbars[RepositoryString].Text = ixleVanCommonStrings.Repository;
			toolBarManagerRepositoryView.Tools[RemoveString].SharedProps.Caption = ixleVanCommonStrings.Remove;
			toolBarManagerRepositoryView.Tools[AddString].SharedProps.Caption = ixleVanCommonStrings.Add;
            toolBarManagerRepositoryView.Tools[CIFSString].SharedProps.Caption = ixleVanCommonStrings.WindowsShareCIFS;
			toolBarManagerRepositoryView.Tools[SFTPString].SharedProps.Caption = ixleVanCommonStrings.SFTP;
			toolBarManagerRepositoryView.Tools[NFSString].SharedProps.Caption = ixleVanCommonStrings.NFS;
			toolBarManagerRepositoryView.Tools[FTPString].SharedProps.Caption = ixleVanCommonStrings.FTP;
			toolBarManagerRepositoryView.Tools[NVSDString].SharedProps.Caption = ixleVanCommonStrings.NVSD;
			toolBarManagerRepositoryView.Tools[DDBString].SharedProps.Caption = ixleVanCommonStrings.DDB;
			toolBarManagerRepositoryView.Tools[PropertiesString].SharedProps.Caption = ixleVanCommonStrings.Properties;
			toolBarManagerRepositoryView.Tools[NewString].SharedProps.Caption = ixleVanCommonStrings.New;
			toolBarManagerRepositoryView.Tools[DeleteString].SharedProps.Caption = ixleVanCommonStrings.Delete;
			toolBarManagerRepositoryView.Tools[ViewHistoryString].SharedProps.Caption = ixleVanCommonStrings.ViewHistory;
			toolBarManagerRepositoryView.Tools[RefreshString].SharedProps.Caption = ixleVanCommonStrings.Refresh;

			// Captions for the context menu entries, looked up by the same keys through the
			// popup's own Tools collection.
			popupMenuTool4.Tools[AddString].SharedProps.Caption = ixleVanCommonStrings.Add;
			popupMenuTool4.Tools[PropertiesString].SharedProps.Caption = ixleVanCommonStrings.Properties;
			popupMenuTool4.Tools[RemoveString].SharedProps.Caption = ixleVanCommonStrings.Remove;
			popupMenuTool4.Tools[ViewHistoryString].SharedProps.Caption = ixleVanCommonStrings.ViewHistory;
			popupMenuTool4.Tools[RefreshString].SharedProps.Caption = ixleVanCommonStrings.Refresh;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"></see> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed members are released only when disposing is true, which is the path taken by
            // an explicit Dispose call.
            if (disposing)
            {
                // The presenter is disposed along with the view, so the view owns the presenter's
                // lifetime.
                if(components != null)
                    components.Dispose();

                // Clean-up presenter
                if (_repositoryPresenter != null)
                    _repositoryPresenter.Dispose();
            }

            // Be sure to call base so the control and all its child controls are disposed correctly
            base.Dispose(disposing);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the presenter.
        /// </summary>
        /// <value>The presenter.</value>
        [CreateNew]
        public RepositoryPresenter Presenter
        {
            // Write-only property. The CreateNew attribute makes ObjectBuilder create a fresh
            // presenter and assign it here.
            set
            {
                _repositoryPresenter = value;
                // Gives the presenter a back-reference so it can call this view's IRepositoryView
                // methods. Initialize dereferences _repositoryPresenter, so this setter must have
                // run before Initialize.
                _repositoryPresenter.View = this;
            }
        }
        #endregion

        /// <summary>
        /// ObjectBuilder calls this after building the view because of the InjectionMethod
        /// attribute. It asks the presenter to set up the view's initial state.
        /// </summary>
        [InjectionMethod]
        public virtual void Initialize()
        {
            _repositoryPresenter.InitializeView();
        }

        /// <summary>
        /// Updates the data.
        /// </summary>
        /// <param name="repoRoot">List of repositories to bind.</param>
        public void UpdateData(BindingList<RepositoryTree> repoRoot)
        {
            
            // A null list leaves the current binding and nodes untouched.
            if(repoRoot == null) return;

            treeRepositories.DataSource = repoRoot;
            // Expands the newly bound nodes down to level 3, so nested entries are visible without
            // clicking.
            treeRepositories.ExpandToNodeLevel(treeRepositories.Nodes, 3);           
        }

        /// <summary>
        /// Raised as each bound node is created. It chooses the node's left-side icons from the
        /// NodeType of the bound RepositoryTree.
        /// </summary>
        void treeRepositories_InitializeDataNode(object sender, InitializeDataNodeEventArgs e)
        {
            try
            {
                // Nodes bound to any other object type get no icons.
                RepositoryTree repo = e.Node.ListObject as RepositoryTree;
                if (repo == null) return;

                // A node that already has left images is skipped, so a repeated raise for the same
                // node does not stack icons; ClearSelectedRepositoryImages empties this list so
                // icons can be assigned again.
                if (e.Node.LeftImages.Count > 0) return;

                // RootNode and each folder type get exactly one icon. ItemNode can get up to two,
                // encrypted then read-only. Node types with no case get none.
                switch (repo.NodeType)
                {
                    case RepositoryTreeNodeType.RootNode:
                        e.Node.LeftImages.Add(Properties.Resources.Repository16x16);
                        break;
                    case RepositoryTreeNodeType.FolderCIFSNode:
                        e.Node.LeftImages.Add(Properties.Resources.CifsRepository16x16);
                        break;
                    case RepositoryTreeNodeType.FolderSFTPNode:
                        e.Node.LeftImages.Add(Properties.Resources.SftpRepository16x16);
                        break;
                    case RepositoryTreeNodeType.FolderFTPNode :
                        e.Node.LeftImages.Add(Properties.Resources.FtpRepository16x16);
                        break;
                    case RepositoryTreeNodeType.FolderS3Node :
                        e.Node.LeftImages.Add(Properties.Resources.S3Repository16x16);
                        break;
                    case RepositoryTreeNodeType.FolderNFSNode        :
                        e.Node.LeftImages.Add(Properties.Resources.NfsRepository16x16);
                        break;
                    case RepositoryTreeNodeType.FolderNVSDNode       :
                        e.Node.LeftImages.Add(Properties.Resources.NvsdRepository16x16);
                        break;
                    case RepositoryTreeNodeType.FolderDDBNode    :
                        e.Node.LeftImages.Add(Properties.Resources.DDBRepository16x16);
                        break;
                    case RepositoryTreeNodeType.ItemNode:

                        //check if repository is encrypted, show encrypted icon if so.
                        if (!string.IsNullOrEmpty(repo.RepositoryDTO.EncryptionKey))
                        {
                            // A non-empty EncryptionKey marks the repository as encrypted.
                            e.Node.LeftImages.Add(Properties.Resources.Encrypted16x16);

                        }

                        // check if the replica is read only
                        if (repo.RepositoryDTO != null)
                        {
                            // A repository that has an OriginalRepositoryID is treated as a
                            // replica. The flag is set on the RepositoryTree object itself, so it
                            // persists beyond the icon choice.
                            if (repo.RepositoryDTO.OriginalRepositoryID.HasValue)
                            {                                
                                repo.ReadOnly = true;                                
                            }
                        }
                        // check if the repository is read only
                        if (repo.RepositoryDTO.IsReadOnly || repo.ReadOnly)
                        {
                            // Either the DTO's own IsReadOnly or the replica flag set just above
                            // adds the read-only icon. For example, an encrypted replica shows the
                            // encrypted icon followed by the read-only icon.
                            e.Node.LeftImages.Add(Properties.Resources.ReadOnly16x16);
                        }
                        
                        break;
                }                
            }
            catch(Exception x)
            {
                // The exception is logged and swallowed, so it does not propagate into the tree's
                // data binding; the node keeps any icons added before the failure.
                Logger.Get().WriteError("RV init data exception: {0}", x.Message);
                Logger.Get().WriteError(x);
            }
        }

        #region Event Handlers
        /// <summary>
        /// Handles the Click event of the toolBarManagerRepositoryView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinToolbars.ToolClickEventArgs"/> instance containing the event data.</param>
        private void toolBarManagerRepositoryView_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            try
            {
                // Dispatches on the tool key, so a toolbar button and a context menu entry with
                // the same key land in the same case.
                switch (e.Tool.Key)
                {
                    // Remove Button was pressed
                    case RemoveString:
                        // Remove passes every selected RepositoryTree; the list is empty when
                        // nothing bound is selected.
                        _repositoryPresenter.OnRemove(GetSelectedRepositoryItems());
                        break;
                    // Each entry of the Add submenu maps to one RepositoryTypes value; the DDB key
                    // maps to DDBoost.
                    case CIFSString:
                        _repositoryPresenter.OnAddRepository(RepositoryTypes.CIFS);
                        break;
                    case FTPString:
                        _repositoryPresenter.OnAddRepository(RepositoryTypes.FTP);
                        break;
                    case AmazonS3String:
                        _repositoryPresenter.OnAddRepository(RepositoryTypes.Amazon_S3);
                        break;
                    case NFSString:
                        _repositoryPresenter.OnAddRepository(RepositoryTypes.NFS);
                        break;
                    case SFTPString:
                        _repositoryPresenter.OnAddRepository(RepositoryTypes.SFTP);
                        break;
                    case NVSDString:
                        _repositoryPresenter.OnAddRepository(RepositoryTypes.NVSD);
                        break;
                    case DDBString:
                        _repositoryPresenter.OnAddRepository(RepositoryTypes.DDBoost);
                        break;
                    case PropertiesString:
                        _repositoryPresenter.OnEdit(GetSelectedRepositoryItems());
                        break;
                    case ViewHistoryString:
                        // With a selection, history is requested once for each selected
                        // RepositoryTree. With no selection, the presenter is asked for the
                        // recent-activity root instead.
                        if (treeRepositories.SelectedNodes.Count > 0)
                        {
                            foreach (UltraTreeNode node in treeRepositories.SelectedNodes)
                            {
                                RepositoryTree item = node.ListObject as RepositoryTree;
                                if (item != null)
                                {
                                    _repositoryPresenter.ViewHistory(item.RepositoryDTO);
                                }
                            }
                        }
                        else
                        {
                            _repositoryPresenter.ViewHistory(ActivityTypes.RecentActivityRoot);
                        }
                        break;
                    case NewString:
                        // NewRepository selects the first node, which raises AfterSelect.
                        // Disabling Delete afterwards makes Delete end up disabled whatever that
                        // selection handling set.
                        NewRepository();
                        DisableRepositoryDelete();
                        break;

                    // Removes the selection first, then disables Delete, then prepares a fresh
                    // new-repository state. This order leaves the view ready to add again right
                    // after a delete.
                    case DeleteString:
                        _repositoryPresenter.OnRemove(GetSelectedRepositoryItems());
                        DisableRepositoryDelete();
                        // Add a new repository.  This will auto initialize the UI with the correct details for required repository type
                        NewRepository();
                        break;

                    case RefreshString:
                        // Refreshes only the selected repository items; an empty selection passes
                        // an empty list.
                        _repositoryPresenter.Refresh(GetSelectedRepositoryItems());
                        break;

                }
            }
            catch (Exception ex)
            {
                // Click failures are logged and swallowed, so one failing action does not
                // propagate out of the toolbar event.
                Logger.Get().WriteError("RV click exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        #endregion

        #region Methods    
        /// <summary>
        /// Asks the presenter to prepare a new repository for each of six types in a fixed order
        /// (SFTP, CIFS, FTP, NFS, NVSD, DDBoost). It then selects the first top-level node so the
        /// tree has a current item.
        /// </summary>
        private void NewRepository()
        {
            _repositoryPresenter.NewRepository(RepositoryTypes.SFTP);
            _repositoryPresenter.NewRepository(RepositoryTypes.CIFS);
            _repositoryPresenter.NewRepository(RepositoryTypes.FTP);
            _repositoryPresenter.NewRepository(RepositoryTypes.NFS);
			_repositoryPresenter.NewRepository(RepositoryTypes.NVSD);
			_repositoryPresenter.NewRepository(RepositoryTypes.DDBoost);

            // Guards against an empty tree, where indexing Nodes[0] would fail.
            if (treeRepositories.Nodes.Count > 0)
            {
                treeRepositories.Nodes[0].Selected = true;
            }      
        }

        /// <summary>
        /// When showAlternate is true, New and Delete are shown and Properties, Add and Remove are
        /// hidden; when false, the reverse. In both cases Delete starts disabled and New carries
        /// the localized Add caption.
        /// </summary>
        public void SetupToolBar(bool showAlternate)
        {
            // Off the UI thread, the call is re-posted asynchronously and returns at once, so
            // callers cannot assume the toolbar has changed when the call returns.
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new SingleArgumentDelegate<bool>(SetupToolBar), showAlternate);
                return;
            }

            lock (_lockObject)
            {
                toolBarManagerRepositoryView.Tools[PropertiesString].SharedProps.Visible = !showAlternate;
                toolBarManagerRepositoryView.Tools[AddString].SharedProps.Visible = !showAlternate;
                toolBarManagerRepositoryView.Tools[RemoveString].SharedProps.Visible = !showAlternate;
                toolBarManagerRepositoryView.Tools[NewString].SharedProps.Visible = showAlternate;
                toolBarManagerRepositoryView.Tools[DeleteString].SharedProps.Visible = showAlternate;
                // Delete is disabled on every setup call. EnableRepositoryDelete has to be called
                // afterwards to turn it on.
                toolBarManagerRepositoryView.Tools[DeleteString].SharedProps.Enabled = false;
                toolBarManagerRepositoryView.Tools[DeleteString].SharedProps.Caption = ixleVanCommonStrings.Delete;
                toolBarManagerRepositoryView.Tools[NewString].SharedProps.Caption = ixleVanCommonStrings.Add;
            }
        }

        /// <summary>
        /// Finds the root parent.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns></returns>
        public Control FindRootParent(Control control)
        {
            // Walks up Parent links until it reaches a control with no parent or a WizardPage,
            // whichever comes first. For example, starting from this view inside a WizardPage
            // inside a form, it returns the WizardPage, not the form.
            if (control.Parent == null)
            {
                return control;
            }
            if (control is WizardPage)
            {
                return control;
            }

            return FindRootParent(control.Parent);
         }
        #endregion

        /// <summary>
        /// Handles the AfterSelect event of the TreeRepositories control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinTree.SelectEventArgs"/> instance containing the event data.</param>
        private void TreeRepositoriesAfterSelect(object sender, SelectEventArgs e)
        {
            try
            {
                // If we are on a wizard page, clear the context menu of the tree
                if (IsWizardPage())
                {
                    // This fixes the bug with the cancel button after adding a new NVSD repository through the Add button.
                    // Toolbar manager sees a selection on the Toolbar and sets the ContextMenu
                    // which causes a error when clicking cancel because you can only cancel if the Context is empty.
                    toolBarManagerRepositoryView.SetContextMenuUltra(treeRepositories, "");
                }

                // Only one selection each time
                if (e.NewSelections.Count > 0)
                {
                    // Only the first newly selected node is passed, with its tree level and the
                    // wizard flag. If its ListObject is not a RepositoryTree, the presenter
                    // receives null.
                    _repositoryPresenter.OnSelectedNodeChanged(e.NewSelections[0].ListObject as RepositoryTree, e.NewSelections[0].Level, IsWizardPage());
                }
                else
                {
                    // An empty new selection asks the presenter to restore the default toolbar
                    // state.
                    _repositoryPresenter.ShowDefaultToolSetting();
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("RV after select exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        /// <summary>
        /// Handles the MouseEnterElement event of the treeRepositories control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UIElementEventArgs"/> instance containing the event data.</param>
        private void treeRepositories_MouseEnterElement(object sender, UIElementEventArgs e)
        {
            // Shows a repository's description as a tooltip when the pointer enters a node's text.
            // Entering any other kind of element hides the tooltip.
            try
            {
                if (e == null) return;

                if (e.Element is NodeTextUIElement)
                {
                    // Retrieve the node on which the mouse cursor rests
                    Point p = new Point(e.Element.Rect.X, e.Element.Rect.Y);
                    // The node is found from the top-left corner of the text element's rectangle.
                    UltraTreeNode node = treeRepositories.GetNodeFromPoint(p);
                    if (node == null) return;

                    // Make sure its a node we know
                    RepositoryTree repoTree = node.ListObject as RepositoryTree;
                    if (repoTree == null) return;

                    // Only repository item nodes show descriptions, and an empty description shows
                    // nothing. These early returns leave any tooltip already on screen in place.
                    if (repoTree.NodeType != RepositoryTreeNodeType.ItemNode) return;

                    if (string.IsNullOrEmpty(repoTree.RepositoryDTO.Description)) return;

                    Infragistics.Win.UltraWinToolTip.UltraToolTipInfo info = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(repoTree.RepositoryDTO.Description, ToolTipImage.Default, string.Empty, DefaultableBoolean.True);

                    // The tooltip is attached to the whole tree control, so hovering each node
                    // replaces the previous text.
                    toolTipManager.SetUltraToolTip(treeRepositories, info);
                    toolTipManager.ShowToolTip(treeRepositories);

                    return;
                }
                toolTipManager.HideToolTip();
            }
            catch (Exception x)
            {
                Logger.Get().WriteError("RV mouse enter exception: {0}", x.Message);
                Logger.Get().WriteError(x);
            }
        }

        private void toolBarManagerRepositoryView_BeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
        {
            // Cancelling stops the toolbar list dropdown from opening, so toolbars cannot be shown
            // or hidden through it.
            e.Cancel = true;
        }

        /// <summary>
        /// Clear all of the repository left images
        /// </summary>
        private void ClearSelectedRepositoryImages()
        {
            // Clears icons only on selected nodes that are bound to a RepositoryTree. This lets
            // InitializeDataNode, which skips nodes that already have images, assign icons again
            // if it is raised again.
            if (treeRepositories.SelectedNodes.Count > 0)
            {
                foreach (UltraTreeNode node in treeRepositories.SelectedNodes)
                {
                    RepositoryTree item = node.ListObject as RepositoryTree;
                    if (item != null)
                    {
                        node.LeftImages.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the list of selected repository items.
        /// </summary>
        /// <returns></returns>
        private BindingList<RepositoryTree> GetSelectedRepositoryItems()
        {
            // Always returns a new list, which is empty when nothing is selected. Nodes not bound
            // to a RepositoryTree are skipped, and the order follows SelectedNodes.
            BindingList<RepositoryTree> repositoryList = new BindingList<RepositoryTree>();

            if (treeRepositories.SelectedNodes.Count > 0)
            {
                foreach (UltraTreeNode node in treeRepositories.SelectedNodes)
                {
                    RepositoryTree item = node.ListObject as RepositoryTree;
                    if (item != null)
                    {
                        repositoryList.Add(item);
                    }
                }
            }

            return repositoryList;
        }

        /// <summary>
        /// Depth-first search below one node. With Guid.Empty it selects the first child; otherwise
        /// it selects the descendant whose DTO ID matches and expands that node's whole root
        /// branch.
        /// </summary>
        private void SearchRepositoryChildNodes(UltraTreeNode ultraTreeNode, Guid repositoryid)
        {
            foreach (UltraTreeNode node in ultraTreeNode.Nodes)
            {
                // A node without a DTO keeps the empty Guid as its id, so it never matches a
                // non-empty search.
                Guid nodeId = new Guid();

                // If the list item is a repository item, take its id
                if (node.ListObject is RepositoryTree &&
                    ((RepositoryTree) node.ListObject).RepositoryDTO != null)
                {
                    nodeId = ((RepositoryTree) node.ListObject).RepositoryDTO.ID;
                }

                // if repositoryGuid is empty then we will select the first node
                if (repositoryid == Guid.Empty)
                {   
                   // An empty search selects the first direct child and returns before recursing.
                   // A node with no children selects nothing.
                   node.Selected = true;
                    node.RootNode.ExpandAll();
                    return;
                }

                if (repositoryid == nodeId)
                {
                    node.Selected = true;
                    node.RootNode.ExpandAll();
                    // The break ends only this level's loop. The caller's loop then continues with
                    // the next sibling and that sibling's descendants.
                    break;
                }

                //child
                SearchRepositoryChildNodes(node, repositoryid);

            }
        }

		/// <summary>
		/// Switches the presenter uses, one per tool key. Setting SharedProps.Enabled applies to
		/// every instance of that key, in the toolbar and in the context menu alike.
		/// </summary>
		public void DisableRepositoryRemove()
		{
			toolBarManagerRepositoryView.Tools[RemoveString].SharedProps.Enabled = false;
		}

		public void EnableRepositoryRemove()
		{
			toolBarManagerRepositoryView.Tools[RemoveString].SharedProps.Enabled = true;
		}

		public void DisableRepositoryEdit()
		{
			toolBarManagerRepositoryView.Tools[PropertiesString].SharedProps.Enabled = false;
		}

		public void EnableRepositoryEdit()
		{
			toolBarManagerRepositoryView.Tools[PropertiesString].SharedProps.Enabled = true;
		}

		public void DisableRepositoryAddNew()
		{
			toolBarManagerRepositoryView.Tools[NewString].SharedProps.Enabled = false;
		}

		public void EnableRepositoryAddNew()
		{
			toolBarManagerRepositoryView.Tools[NewString].SharedProps.Enabled = true;
		}

		public void EnableRepositoryDelete()
		{
			toolBarManagerRepositoryView.Tools[DeleteString].SharedProps.Enabled = true;
		}

		public void DisableRepositoryDelete()
		{
			toolBarManagerRepositoryView.Tools[DeleteString].SharedProps.Enabled = false;
		}

		public void EnableViewHistory()
		{
			toolBarManagerRepositoryView.Tools[ViewHistoryString].SharedProps.Enabled = true;
		}

		public void DisableViewHistory()
		{
			toolBarManagerRepositoryView.Tools[ViewHistoryString].SharedProps.Enabled = false;
		}
		public void EnableRepositoryRefresh()
		{
			toolBarManagerRepositoryView.Tools[RefreshString].SharedProps.Enabled = true;
		}

		public void DisableRepositoryRefresh()
		{
			toolBarManagerRepositoryView.Tools[RefreshString].SharedProps.Enabled = false;
		}

        /// <summary>
        /// True when a WizardPage is an ancestor of this control. The parent chain is walked again
        /// on every call.
        /// </summary>
        public bool IsWizardPage()
		{
			return 	(FindRootParent(this) is WizardPage);
		}

        /// <summary>
        /// Sets the enabled state of a tool in the main toolbar workspace
        /// </summary>
        /// <param name="enabled"></param>
        public void SetButtonState(ControlledWorkItem<RepositoryListWorkItemController> workItem, bool enabled, string cabKey)
        {
            // Get the toolbar workspace
            UltraToolbarsManagerWorkspace mgr = workItem.Workspaces[WorkspaceNames.ToolbarMainWorkspace] as UltraToolbarsManagerWorkspace;

            // Keys that are absent from the main toolbar workspace are left alone instead of being
            // looked up.
            if (mgr.Tools.Exists(cabKey))
            {
                mgr.Tools[cabKey].SharedProps.Enabled = enabled;
            }
        }


        /// <summary>
        /// Select the first repository tree node with a repository object
        /// </summary>
        public void SelectDefaultRepositoryTreeNode()
        {
            // Use recursion to search the children nodes with the specified repository guid
            // needed to calc the total nodes in tree
            foreach (UltraTreeNode node in treeRepositories.Nodes)
            {
                // A top-level node with a DTO is selected directly. Otherwise the search descends
                // with Guid.Empty, which selects that node's first child.
                if (node.ListObject is RepositoryTree &&
                    ((RepositoryTree)node.ListObject).RepositoryDTO != null)
                {
                    node.Selected = true;

                }

                // Any selection stops the loop, including one that existed before this call.
                if (treeRepositories.SelectedNodes.Count > 0) return;

                SearchRepositoryChildNodes(node, Guid.Empty);
            }
        }


        /// <summary>
        /// Search the nodes for the specified Repository treenode and select it
        /// </summary>
        /// <param name="repositoryid"></param>
        public void SelectRepositoryTreeNode(Guid repositoryid)
        {
            // Use recursion to search the children nodes with the specified repository guid
            // needed to calc the total nodes in tree
            foreach (UltraTreeNode node in treeRepositories.Nodes)
            {
                // A top-level node without a DTO keeps the empty Guid, so passing Guid.Empty
                // selects the first such node.
                Guid id = new Guid();
                if (node.ListObject is RepositoryTree &&
                    ((RepositoryTree)node.ListObject).RepositoryDTO != null)
                {
                    id = ((RepositoryTree)node.ListObject).RepositoryDTO.ID;
                }

                if (repositoryid == id)
                {
                    node.Selected = true;
                    break;    
                }
                // The recursive search returns no result, so this loop goes on to later top-level
                // nodes even after a deeper match was selected.
                SearchRepositoryChildNodes(node, repositoryid);
            }
        }

        public void ClearRepositoryTreeSelections()
        {
            // Clears the selection without touching the toolbar; the AfterSelect handler alone
            // sends selection changes to the presenter.
            treeRepositories.SelectedNodes.Clear();
        }

        /// <summary>
        /// Statuses the update repo changed.
        /// </summary>
        /// <param name="op">The op.</param>
        /// <param name="message">The message.</param>
        public void RemovingRepository(StatusOperation op, string message)
        {
            // A call from another thread is re-posted to the UI thread and returns immediately.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DoubleArgumentDelegate<StatusOperation, string>(RemovingRepository), op, message);
                return;
            }

            // The expected order is Start, any number of Update calls, then End. Update and End
            // use the status box created by Start.
            switch (op)
            {
                case StatusOperation.Start:
                    _statusBox = new StatusBox(ixleVanCommonStrings.RemovingRepository, 250, 175, false);
                    // ShowDialog blocks this call until the box closes. Later Update and End calls
                    // posted with BeginInvoke are processed by the dialog's message loop.
                    _statusBox.ShowDialog(this);
                    break;
                case StatusOperation.Update:
                    _statusBox.UpdateStatusMessage(Guid.NewGuid(), Properties.Resources.SavepointRemove16x16, message, null);
                    break;
                case StatusOperation.End:
                    _statusBox.Close();
                    break;
            }
        }

        /// <summary>
        /// Handles the MouseDown event of the treeRepositories control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void treeRepositories_MouseDown(object sender, MouseEventArgs e)
        {
            // A right-click moves the selection to the node under the pointer before the context
            // menu opens, so menu commands act on that node. Right-clicking empty space leaves
            // nothing selected.
            if (e.Button == MouseButtons.Right)
            {
                UltraTree tree = sender as UltraTree;
                if (tree != null)
                {
                    if (tree.SelectedNodes.Count >= 1)
                    {
                        foreach (UltraTreeNode node in tree.SelectedNodes)
                        {
                            node.Selected = false;
                        }
                    }

                    UltraTreeNode n = tree.GetNodeFromPoint(e.X, e.Y);
                    if (n != null)
                    {
                        n.Selected = true;
                    }
                }
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            UltraToolbar ultraToolbar1 = new UltraToolbar("Repository");
            PopupMenuTool popupMenuTool1 = new PopupMenuTool("Add");
            ButtonTool buttonTool1 = new ButtonTool("Properties");
            ButtonTool buttonTool2 = new ButtonTool("New");
            ButtonTool buttonTool3 = new ButtonTool("Remove");
            ButtonTool buttonTool4 = new ButtonTool("Delete");
            UltraToolbar ultraToolbar2 = new UltraToolbar("ContextMenuUltraToolbar");
            PopupMenuTool popupMenuTool2 = new PopupMenuTool("ContextMenuPopupMenuTool");
            ButtonTool buttonTool5 = new ButtonTool("Remove");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            PopupMenuTool popupMenuTool3 = new PopupMenuTool("Add");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool6 = new ButtonTool("CIFS");
            ButtonTool buttonTool7 = new ButtonTool("SFTP");
            ButtonTool buttonTool8 = new ButtonTool("FTP");
            ButtonTool buttonTool9 = new ButtonTool("NFS");
            ButtonTool buttonTool10 = new ButtonTool("NVSD");
            ButtonTool buttonTool11 = new ButtonTool("DDB");
            ButtonTool buttonTool12 = new ButtonTool("CIFS");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool13 = new ButtonTool("SFTP");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool14 = new ButtonTool("Properties");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool15 = new ButtonTool("New");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool16 = new ButtonTool("Delete");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            this.popupMenuTool4 = new PopupMenuTool("ContextMenuPopupMenuTool");
            PopupMenuTool popupMenuTool5 = new PopupMenuTool("Add");
            ButtonTool buttonTool17 = new ButtonTool("Properties");
            ButtonTool buttonTool18 = new ButtonTool("Remove");
            ButtonTool buttonTool19 = new ButtonTool("ViewHistory");
            ButtonTool buttonTool20 = new ButtonTool("Refresh");
            ButtonTool buttonTool21 = new ButtonTool("ViewHistory");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool22 = new ButtonTool("FTP");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool23 = new ButtonTool("NVSD");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool24 = new ButtonTool("NFS");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool25 = new ButtonTool("Refresh");
            ButtonTool buttonTool26 = new ButtonTool("DDB");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            this.RepositoryView_Fill_Panel = new System.Windows.Forms.Panel();
            this.panelRepositoryView = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.treeRepositories = new Tree(this.components);
            this.imageListRepositories = new ImageList(this.components);
            this.imageListRepositoryTypes = new ImageList(this.components);
            this._RepositoryView_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            this.toolBarManagerRepositoryView = new ToolBarManager(this.components);
            this._RepositoryView_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            this._RepositoryView_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            this._RepositoryView_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            this.toolTipManager = new ToolTipManager(this.components);
            this.RepositoryView_Fill_Panel.SuspendLayout();
            this.panelRepositoryView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeRepositories)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBarManagerRepositoryView)).BeginInit();
            this.SuspendLayout();
            // 
            // RepositoryView_Fill_Panel
            // 
            this.RepositoryView_Fill_Panel.Controls.Add(this.panelRepositoryView);
            this.RepositoryView_Fill_Panel.Cursor = Cursors.Default;
            this.RepositoryView_Fill_Panel.Dock = DockStyle.Fill;
            this.RepositoryView_Fill_Panel.Location = new Point(0, 27);
            this.RepositoryView_Fill_Panel.Margin = new Padding(3, 4, 3, 4);
            this.RepositoryView_Fill_Panel.Name = "RepositoryView_Fill_Panel";
            this.RepositoryView_Fill_Panel.Size = new Size(232, 478);
            this.RepositoryView_Fill_Panel.TabIndex = 0;
            // 
            // panelRepositoryView
            // 
            this.panelRepositoryView.Controls.Add(this.treeRepositories);
            this.panelRepositoryView.Dock = DockStyle.Fill;
            this.panelRepositoryView.Location = new Point(0, 0);
            this.panelRepositoryView.Name = "panelRepositoryView";
            this.panelRepositoryView.Padding = new Padding(2, 2, 2, 1);
            this.panelRepositoryView.Size = new Size(232, 478);
            this.panelRepositoryView.TabIndex = 9;
            // 
            // treeRepositories
            // 
            this.treeRepositories.AllOrNothingChildren = false;
            this.toolBarManagerRepositoryView.SetContextMenuUltra(this.treeRepositories, "ContextMenuPopupMenuTool");
            this.treeRepositories.Dock = DockStyle.Fill;
            this.treeRepositories.HasCheckBoxes = false;
            this.treeRepositories.HideSelection = false;
            this.treeRepositories.ImageList = this.imageListRepositories;
            this.treeRepositories.IndeterminateAncestors = false;
            this.treeRepositories.Location = new Point(2, 2);
            this.treeRepositories.Name = "treeRepositories";
            _override1.ItemHeight = 17;
            this.treeRepositories.Override = _override1;
            scrollBarLook1.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
            this.treeRepositories.ScrollBarLook = scrollBarLook1;
            this.treeRepositories.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill;
            this.treeRepositories.SelectChildrenforParent = false;
            this.treeRepositories.Size = new Size(228, 475);
            this.treeRepositories.TabIndex = 1;
            this.treeRepositories.ViewStyle = Infragistics.Win.UltraWinTree.ViewStyle.Standard;
            this.treeRepositories.InitializeDataNode += new InitializeDataNodeEventHandler(this.treeRepositories_InitializeDataNode);
            this.treeRepositories.MouseEnterElement += new UIElementEventHandler(this.treeRepositories_MouseEnterElement);
            this.treeRepositories.MouseDown += new MouseEventHandler(this.treeRepositories_MouseDown);
            // 
            // imageListRepositories
            // 
            this.imageListRepositories.ColorDepth = ColorDepth.Depth32Bit;
            this.imageListRepositories.ImageSize = new Size(16, 16);
            this.imageListRepositories.TransparentColor = Color.Transparent;
            // 
            // imageListRepositoryTypes
            // 
            this.imageListRepositoryTypes.ColorDepth = ColorDepth.Depth32Bit;
            this.imageListRepositoryTypes.ImageSize = new Size(16, 16);
            this.imageListRepositoryTypes.TransparentColor = Color.Transparent;
            // 
            // _RepositoryView_Toolbars_Dock_Area_Left
            // 
            this._RepositoryView_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            this._RepositoryView_Toolbars_Dock_Area_Left.BackColor = SystemColors.Control;
            this._RepositoryView_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            this._RepositoryView_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            this._RepositoryView_Toolbars_Dock_Area_Left.Location = new Point(0, 27);
            this._RepositoryView_Toolbars_Dock_Area_Left.Margin = new Padding(3, 4, 3, 4);
            this._RepositoryView_Toolbars_Dock_Area_Left.Name = "_RepositoryView_Toolbars_Dock_Area_Left";
            this._RepositoryView_Toolbars_Dock_Area_Left.Size = new Size(0, 478);
            this._RepositoryView_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolBarManagerRepositoryView;
            // 
            // toolBarManagerRepositoryView
            // 
            this.toolBarManagerRepositoryView.DesignerFlags = 0;
            this.toolBarManagerRepositoryView.DockWithinContainer = this;
            this.toolBarManagerRepositoryView.DockWithinContainerBaseType = typeof(Zalvitec.Windows.Forms.Form);
            this.toolBarManagerRepositoryView.MenuSettings.ToolDisplayStyle = ToolDisplayStyle.ImageAndText;
            this.toolBarManagerRepositoryView.MiniToolbar.ToolRowCount = 1;
            this.toolBarManagerRepositoryView.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.NonInheritedTools.AddRange(new ToolBase[] {
            popupMenuTool1,
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4});
            ultraToolbar1.Settings.AllowFloating = DefaultableBoolean.False;
            ultraToolbar1.Text = "Repository";
            ultraToolbar2.DockedPosition = DockedPosition.Floating;
            ultraToolbar2.FloatingLocation = new Point(685, 318);
            ultraToolbar2.FloatingSize = new Size(53, 22);
            ultraToolbar2.NonInheritedTools.AddRange(new ToolBase[] {
            popupMenuTool2});
            ultraToolbar2.Text = "ContextMenuUltraToolbar";
            ultraToolbar2.Visible = false;
            this.toolBarManagerRepositoryView.Toolbars.AddRange(new UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2});
            this.toolBarManagerRepositoryView.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            this.toolBarManagerRepositoryView.ToolbarSettings.FillEntireRow = DefaultableBoolean.True;
            this.toolBarManagerRepositoryView.ToolbarSettings.GrabHandleStyle = GrabHandleStyle.None;
            this.toolBarManagerRepositoryView.ToolbarSettings.ToolDisplayStyle = ToolDisplayStyle.DefaultForToolType;
            appearance1.Image = Properties.Resources.RepositoryRemove16x16;
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
            buttonTool5.SharedPropsInternal.Caption = "Remove";
            buttonTool5.SharedPropsInternal.CustomizerCaption = "Remove";
            appearance2.Image = Properties.Resources.RepositoryAdd16x16;
            popupMenuTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            popupMenuTool3.SharedPropsInternal.Caption = "Add";
            popupMenuTool3.SharedPropsInternal.CustomizerCaption = "Add";
            popupMenuTool3.Tools.AddRange(new ToolBase[] {
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11});
            appearance3.Image = Properties.Resources.CifsRepository16x16;
            buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            buttonTool12.SharedPropsInternal.Caption = "Windows Share (CIFS)";
            appearance4.Image = Properties.Resources.SftpRepository16x16;
            buttonTool13.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool13.SharedPropsInternal.Caption = "SFTP";
            appearance5.Image = Properties.Resources.RepositoryProperties16x16;
            buttonTool14.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool14.SharedPropsInternal.Caption = "Properties";
            buttonTool14.SharedPropsInternal.Enabled = false;
            appearance6.Image = Properties.Resources.RepositoryAdd16x16;
            buttonTool15.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            buttonTool15.SharedPropsInternal.Caption = "New";
            buttonTool15.SharedPropsInternal.CustomizerCaption = "New";
            buttonTool15.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            appearance7.Image = Properties.Resources.RepositoryRemove16x16;
            buttonTool16.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            buttonTool16.SharedPropsInternal.Caption = "Delete";
            buttonTool16.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            this.popupMenuTool4.SharedPropsInternal.Caption = "ContextMenuPopupMenuTool";
            buttonTool19.InstanceProps.IsFirstInGroup = true;
            this.popupMenuTool4.Tools.AddRange(new ToolBase[] {
            popupMenuTool5,
            buttonTool17,
            buttonTool18,
            buttonTool19,
            buttonTool20});
            appearance8.Image = Properties.Resources.Job16x16;
            buttonTool21.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            buttonTool21.SharedPropsInternal.Caption = "View History";
            appearance9.Image = Properties.Resources.FtpRepository16x16;
            buttonTool22.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            buttonTool22.SharedPropsInternal.Caption = "FTP";
            appearance10.Image = Properties.Resources.NvsdRepository16x16;
            buttonTool23.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            buttonTool23.SharedPropsInternal.Caption = "NetVault SmartDisk (NVSD)";
            appearance11.Image = Properties.Resources.NfsRepository16x16;
            buttonTool24.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            buttonTool24.SharedPropsInternal.Caption = "NFS";
            buttonTool25.SharedPropsInternal.Caption = "Refresh";
            appearance12.Image = Properties.Resources.NvsdRepository16x16;
            buttonTool26.SharedPropsInternal.AppearancesLarge.Appearance = appearance12;
            appearance13.Image = Properties.Resources.DDBRepository16x16;
            buttonTool26.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
            buttonTool26.SharedPropsInternal.Caption = "EMC Data Domain Boost (DDB)";
            this.toolBarManagerRepositoryView.Tools.AddRange(new ToolBase[] {
            buttonTool5,
            popupMenuTool3,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16,
            this.popupMenuTool4,
            buttonTool21,
            buttonTool22,
            buttonTool23,
            buttonTool24,
            buttonTool25,
            buttonTool26});
            this.toolBarManagerRepositoryView.BeforeToolbarListDropdown += new BeforeToolbarListDropdownEventHandler(this.toolBarManagerRepositoryView_BeforeToolbarListDropdown);
            // 
            // _RepositoryView_Toolbars_Dock_Area_Right
            // 
            this._RepositoryView_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            this._RepositoryView_Toolbars_Dock_Area_Right.BackColor = SystemColors.Control;
            this._RepositoryView_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            this._RepositoryView_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            this._RepositoryView_Toolbars_Dock_Area_Right.Location = new Point(232, 27);
            this._RepositoryView_Toolbars_Dock_Area_Right.Margin = new Padding(3, 4, 3, 4);
            this._RepositoryView_Toolbars_Dock_Area_Right.Name = "_RepositoryView_Toolbars_Dock_Area_Right";
            this._RepositoryView_Toolbars_Dock_Area_Right.Size = new Size(0, 478);
            this._RepositoryView_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolBarManagerRepositoryView;
            // 
            // _RepositoryView_Toolbars_Dock_Area_Top
            // 
            this._RepositoryView_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            this._RepositoryView_Toolbars_Dock_Area_Top.BackColor = SystemColors.Control;
            this._RepositoryView_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            this._RepositoryView_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            this._RepositoryView_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
            this._RepositoryView_Toolbars_Dock_Area_Top.Margin = new Padding(3, 4, 3, 4);
            this._RepositoryView_Toolbars_Dock_Area_Top.Name = "_RepositoryView_Toolbars_Dock_Area_Top";
            this._RepositoryView_Toolbars_Dock_Area_Top.Size = new Size(232, 27);
            this._RepositoryView_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolBarManagerRepositoryView;
            // 
            // _RepositoryView_Toolbars_Dock_Area_Bottom
            // 
            this._RepositoryView_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            this._RepositoryView_Toolbars_Dock_Area_Bottom.BackColor = SystemColors.Control;
            this._RepositoryView_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            this._RepositoryView_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            this._RepositoryView_Toolbars_Dock_Area_Bottom.Location = new Point(0, 505);
            this._RepositoryView_Toolbars_Dock_Area_Bottom.Margin = new Padding(3, 4, 3, 4);
            this._RepositoryView_Toolbars_Dock_Area_Bottom.Name = "_RepositoryView_Toolbars_Dock_Area_Bottom";
            this._RepositoryView_Toolbars_Dock_Area_Bottom.Size = new Size(232, 0);
            this._RepositoryView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolBarManagerRepositoryView;
            // 
            // toolTipManager
            // 
            this.toolTipManager.ContainingControl = this;
            this.toolTipManager.DisplayStyle = ToolTipDisplayStyle.Standard;
            this.toolTipManager.InitialDelay = 5000;
            // 
            // RepositoryView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.RepositoryView_Fill_Panel);
            this.Controls.Add(this._RepositoryView_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._RepositoryView_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._RepositoryView_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._RepositoryView_Toolbars_Dock_Area_Bottom);
            this.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "RepositoryView";
            this.Size = new Size(232, 505);
            this.RepositoryView_Fill_Panel.ResumeLayout(false);
            this.panelRepositoryView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeRepositories)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBarManagerRepositoryView)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
