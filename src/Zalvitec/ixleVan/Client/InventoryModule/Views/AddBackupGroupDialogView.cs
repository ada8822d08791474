/*
 * A dialog view for creating or editing a backup group: it collects a name, validates it, and
 * passes the name together with the selected inventory tree items to the presenter. The inventory
 * tree is a view hosted in a named deck workspace, found lazily through the root work item. On
 * load, the presenter is readied, then members of the group's DTO that match no selected tree node
 * are set aside in _secured. Those set-aside members go to AddNewBackupGroup along with the
 * selection read at click time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Infragistics.Win.UltraWinTree;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    [SmartPart]
    public class AddBackupGroupDialogView : AddBackupGroupDialogViewDesignerSupport, IBackupGroupView, IBaseView
    {
        #region Private Fields

        /// <summary>
        /// Injected through RootWorkItem; BGTree needs it to look up the workspace, so it must be
        /// set before BGTree is first read.
        /// </summary>
        private WorkItem _rootWorkItem;

        /// <summary>
        /// Cached tree view; stays null until the workspace lookup succeeds.
        /// </summary>
        private IBackupGroupTreeInventory _bgTree;
        /// <summary>
        /// Existing members not matched by any selected tree node when the dialog loaded; rebuilt
        /// by SecureNodes and handed to AddNewBackupGroup.
        /// </summary>
        private List<BackupGroupMemberDTO> _secured = new List<BackupGroupMemberDTO>();
        #endregion

        #region Properties

        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set { _rootWorkItem = value; }
        }

        public string FormText
        {
            set { Text = value; }
        }

        /// <summary>
        /// Takes the first smart part of the named workspace; if the workspace is missing or that
        /// part is not an IBackupGroupTreeInventory, returns null and tries again on the next read.
        /// </summary>
        private IBackupGroupTreeInventory BGTree
        {
            get
            {
                if (_bgTree == null)
                {
                    DeckWorkspace workspace = _rootWorkItem.Items.Get<DeckWorkspace>("workspaceBackupGroupInventory");
                    if (workspace != null)
                        _bgTree = workspace.SmartParts[0] as IBackupGroupTreeInventory;
                }
                return _bgTree;
            }
        }

        #endregion

        #region Ctor
        /// <summary>
        /// Add mode: empty name, Add captions, and BackupGroupID left at its default Guid.Empty.
        /// </summary>
        public AddBackupGroupDialogView()
        {
            InitializeComponent();
            textBoxName.Text = string.Empty;
            buttonOK.Text = ixleVanCommonStrings.Add;
            Load += AddBackupGroupDialogView_Load;
            errorProviderBackupGroupDialog.Clear();
            Header.Description = ixleVanCommonStrings.BackupGroupAddDescription;
            Header.Title = ixleVanCommonStrings.BackupGroupAddTitle;
            labelName.Text = ixleVanCommonStrings.BackupGroupName;
            Title = ixleVanCommonStrings.BackupGroup;
        }

        /// <summary>
        /// Prefills name and ID from the DTO but leaves the designer's add captions;
        /// SetEditBackupGroup switches them to edit wording.
        /// </summary>
        public AddBackupGroupDialogView(BackupGroupDTO dto)
        {
            InitializeComponent();
            textBoxName.Text = dto.BackupGroupName;
            BackupGroupID = dto.ID;
            Load += AddBackupGroupDialogView_Load;
            errorProviderBackupGroupDialog.Clear();
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// ViewReady runs before SecureNodes, so SecureNodes sees the presenter's input arguments
        /// and tree selection as they stand afterwards.
        /// </summary>
        public void AddBackupGroupDialogView_Load(object sender, EventArgs e)
        {
            //initialize presenter
            Presenter.ViewReady();

            SecureNodes();
            textBoxName.Select();
        }

        private void SecureNodes()
        {
            _secured.Clear();
            // Only InventoryNodeItem entries take part in matching; other INodeItem kinds in the
            // selection are ignored.
            List<InventoryNodeItem> nodes = BGTree.GetSelectedItems().OfType<InventoryNodeItem>().ToList();
            // With no DTO (a new group), _secured stays empty.
            if (Presenter.InputArgs.DTO == null)
                return;
            // A member matches only when both connection ID and node ref ID agree. Example:
            // members A (conn 1, ref x) and B (conn 2, ref y) with one selected node (conn 1, ref
            // x) leave only B in _secured.
            foreach (var member in Presenter.InputArgs.DTO.Members)
                if (!nodes.Exists(x => x.PreferredConnection.ID == member.InvSrcConnID && x.NodeDTO.VirtualizationObjectRefID == member.InvNodeRefID))
                    _secured.Add(member);
        }

        /// <summary>
        /// Re-invokes itself on the UI thread when called from another thread.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            //Checking if invoke is needed.
            if (InvokeRequired)
                Invoke(new EventHandler(buttonOK_Click), new object[] { sender, e });
            else
            {
                // The first test rejects null or empty text, the second whitespace only; "   "
                // therefore gets the invalid-name error.
                if (!String.IsNullOrEmpty(textBoxName.Text) && !String.IsNullOrEmpty(textBoxName.Text.Trim()))
                {
                    // The limit applies to the untrimmed text, so surrounding spaces count: 48
                    // letters plus 3 spaces is rejected.
                    if (textBoxName.Text.Length > 50)
                    {
                        errorProviderBackupGroupDialog.SetError(textBoxName, ixleVanCommonStrings.InventoryBackupGroupNameTooLong);
                        return;
                    }

                    // Checks the trimmed name together with the current BackupGroupID.
                    if (Presenter.CheckDuplicateBackupGroupName(textBoxName.Text.Trim(), BackupGroupID))
                    {
                        errorProviderBackupGroupDialog.SetError(textBoxName, ixleVanCommonStrings.InventoryBackupGroupNameDuplicated);
                        return;
                    }

                    //Getting BackupGroup's members.
                    if (BGTree != null)
                    {
                        // The selection is read again here, so changes made after load are
                        // included, while _secured still reflects load time.
                        List<INodeItem> items = BGTree.GetSelectedItems();
                        Presenter.AddNewBackupGroup(textBoxName.Text, items, BackupGroupID,_secured);
                    }
                }
                else
                    errorProviderBackupGroupDialog.SetError(textBoxName, ixleVanCommonStrings.InventoryBackupGroupNameInvalid);
            }
        }

        /// <summary>
        /// A null or empty name leaves captions, text and ID unchanged.
        /// </summary>
        public void SetEditBackupGroup(string name, Guid ID)
        {
            if (!String.IsNullOrEmpty(name))
            {
                buttonOK.Text = ixleVanCommonStrings.Save;
                Header.Title = ixleVanCommonStrings.BackupGroupEditTitle;
                Header.Description = ixleVanCommonStrings.BackupGroupEditDescription;
                Title = ixleVanCommonStrings.BackupGroupEditTitle;
                FormText = ixleVanCommonStrings.BackupGroupEditTitle;
                textBoxName.Text = name;
                BackupGroupID = ID;
            }
        }

        /// <summary>
        /// Any edit removes the previous validation message.
        /// </summary>
        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            errorProviderBackupGroupDialog.Clear();
        }
        #endregion

        #region IBackupGroupInventory Members

        public void Reset()
        {
            throw new NotImplementedException();
        }

        public void UpdateNode(BackupGroupDTO node)
        {
            throw new NotImplementedException();
        }

        public void AddNode(BackupGroupDTO node)
        {
            throw new NotImplementedException();
        }

        public void RemoveNode(BackupGroupDTO node)
        {
            throw new NotImplementedException();
        }

        public void MoveNode(BackupGroupDTO node)
        {
            throw new NotImplementedException();
        }

        public void RemoveRootNode(BackupGroupDTO node)
        {
            throw new NotImplementedException();
        }

        public void SelectNode(string backupGroupID)
        {
            throw new NotImplementedException();
        }

        public bool NodeExists(BackupGroupDTO node)
        {
            throw new NotImplementedException();
        }

        public UltraTree UITree { get; set; }

        /// <summary>
        /// Guid.Empty in add mode; set by the DTO constructor or SetEditBackupGroup.
        /// </summary>
        public Guid BackupGroupID { get; set; }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        protected Zalvitec.Windows.Forms.Controls.TextBox textBoxName;
        protected Zalvitec.Windows.Forms.Controls.Label labelName;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace workspaceBackupGroupInventory;
        private Zalvitec.Windows.Forms.Controls.Panel panelInventoryTree;
        protected Zalvitec.ixleVan.Client.Common.UserControls.ErrorProvider errorProviderBackupGroupDialog;

        /// <summary>
        /// Disposes designer-created components before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the workspace's Name equals the key BGTree uses to find it in the root
        /// work item.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddBackupGroupDialogView));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.textBoxName = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.labelName = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.workspaceBackupGroupInventory = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.panelInventoryTree = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.errorProviderBackupGroupDialog = new Zalvitec.ixleVan.Client.Common.UserControls.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
            this.GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxName)).BeginInit();
            this.panelInventoryTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderBackupGroupDialog)).BeginInit();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.panelInventoryTree);
            this.GroupBox.Controls.Add(this.textBoxName);
            this.GroupBox.Controls.Add(this.labelName);
            this.GroupBox.Location = new System.Drawing.Point(0, 64);
            this.GroupBox.Size = new System.Drawing.Size(380, 304);
            // 
            // Header
            // 
            this.Header.Description = "Select inventory to add to the backup group.";
            this.Header.Image = ((System.Drawing.Image)(resources.GetObject("Header.Image")));
            this.Header.Size = new System.Drawing.Size(380, 64);
            this.Header.Title = "Add Backup Group";
            // 
            // Buttons
            // 
            this.Buttons.Location = new System.Drawing.Point(0, 368);
            this.Buttons.Size = new System.Drawing.Size(380, 48);
            // 
            // buttonOK
            // 
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textBoxName
            // 
            this.textBoxName.AlwaysInEditMode = true;
            this.textBoxName.Location = new System.Drawing.Point(168, 9);
            this.textBoxName.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxName.Name = "textBoxName";
            appearance1.ForeColor = System.Drawing.Color.Silver;
            this.textBoxName.NullTextAppearance = appearance1;
            this.textBoxName.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.textBoxName.Size = new System.Drawing.Size(208, 21);
            this.textBoxName.TabIndex = 4;
            this.textBoxName.UseAppStyling = false;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(10, 13);
            this.labelName.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(150, 14);
            this.labelName.TabIndex = 3;
            this.labelName.Text = "Backup Group Name";
            // 
            // workspaceBackupGroupInventory
            // 
            this.workspaceBackupGroupInventory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.workspaceBackupGroupInventory.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.workspaceBackupGroupInventory.Location = new System.Drawing.Point(0, 0);
            this.workspaceBackupGroupInventory.Name = "workspaceBackupGroupInventory";
            this.workspaceBackupGroupInventory.Size = new System.Drawing.Size(378, 264);
            this.workspaceBackupGroupInventory.TabIndex = 0;
            this.workspaceBackupGroupInventory.Text = "deckWorkspace1";
            // 
            // panelInventoryTree
            // 
            this.panelInventoryTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelInventoryTree.Controls.Add(this.workspaceBackupGroupInventory);
            this.panelInventoryTree.Location = new System.Drawing.Point(1, 39);
            this.panelInventoryTree.Name = "panelInventoryTree";
            this.panelInventoryTree.Size = new System.Drawing.Size(378, 264);
            this.panelInventoryTree.TabIndex = 5;
            // 
            // errorProviderBackupGroupDialog
            // 
            this.errorProviderBackupGroupDialog.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProviderBackupGroupDialog.ContainerControl = this;
            this.errorProviderBackupGroupDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProviderBackupGroupDialog.Icon")));
            // 
            // AddBackupGroupDialogView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Name = "AddBackupGroupDialogView";
            this.Size = new System.Drawing.Size(380, 416);
            this.Title = "Backup Group";
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxName)).EndInit();
            this.panelInventoryTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderBackupGroupDialog)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
