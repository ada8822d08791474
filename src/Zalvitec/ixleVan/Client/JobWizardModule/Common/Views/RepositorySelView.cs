/*
 * Implements a wizard page where the user picks the repository for a job and sees that
 * repository's name, type, location, description, free space and encryption state. Each time the
 * page is shown, it hosts the shared repository list view, has the presenter initialize, and then
 * copies the presenter's first included repository into read-only controls. Selection changes in
 * the list come back through a global event and are forwarded to the presenter. Error text passed
 * to DisplayErrorMessage decides whether the wizard's Next button is enabled and whether the
 * shell's message area is shown. On every close, the presenter stores the chosen repository and
 * cleans up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Win32;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.Common;
using System.Linq;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.UIItems;
using System.Linq;
using WorkspaceNames = Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants.WorkspaceNames;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Views
{
    /// <summary>
    /// Hosted as a SmartPart so the CompositeUI framework can inject its presenter and root work
    /// item and deliver global event subscriptions to it.
    /// </summary>
    [SmartPart]
    public class RepositorySelView : WizardPage, IRepositorySelView
    {
        #region Fields

        /// <summary>
        /// Taken from the sender each time the page is shown, so it stays null until the first
        /// show. InvalidSettings and DisplayErrorMessage return early while it is null, but
        /// ValidSettings expects it to be set.
        /// </summary>
        private Wizard WizardContainer = null;
        private RepositorySelView_Presenter _presenter = null;
		private WorkItem rootWorkItem;
        /// <summary>
        /// True while UpdateRepositoryDetails pushes the presenter's repository into the controls
        /// and the list selection. During that time SelectedRepositoryChanged does not feed the
        /// resulting selection event back to the presenter.
        /// </summary>
        private bool IsRepositoryUpdate = false;

        #endregion

        #region Constructor

        /// <summary>
        /// The same show handler is used for both directions, and the same close handler for next,
        /// back and cancel. Designer texts are then replaced with localized strings.
        /// </summary>
        public RepositorySelView()
        {
            InitializeComponent();

            this.ShowFromNext += ShowView;
            this.ShowFromBack += ShowView;
            this.CloseFromNext += CloseView;
            this.CloseFromBack += CloseView;
            this.CloseFromCancel += CloseView;

            this.groupBox0.Text = ixleVanCommonStrings.Repositories;
            this.groupBox1.Text = ixleVanCommonStrings.SelectedRepository;
            this.chkboxUseEncryption.Text = ixleVanCommonStrings.EncryptBackups;
            this.labelKey.Text = ixleVanCommonStrings.Password;
            this.labelConfirmKey.Text = ixleVanCommonStrings.Confirm;
            this.txtConfirmEncryptionKey.NullText = ixleVanCommonStrings.ConfirmPassword;
            this.txtEncryptionKey.NullText = ixleVanCommonStrings.PasswordRepository;
            this.labelFreeSpace.Text = ixleVanCommonStrings.FreeSpace;
            this.labelDescription.Text = ixleVanCommonStrings.Description;
            this.labelLocation.Text = ixleVanCommonStrings.Location;
            this.labelType.Text = ixleVanCommonStrings.Type;
            this.labelName.Text = ixleVanCommonStrings.Name;
            this.AccessibleDescription = ixleVanCommonStrings.JobWizardRepositorySelectDescription;
            this.AccessibleName = ixleVanCommonStrings.JobWizardRepositorySelectName;
            this.lblNotSupported.Text = ixleVanCommonStrings.EncryptionNotSuppotedOnThisRepoType;
            // Stays hidden until a repository whose type does not support encryption is displayed
            // or selected.
            this.lblNotSupported.Visible = false;
        }

        /// <summary>
        /// CreateNew makes the framework build a new presenter for this view. The setter gives the
        /// presenter a back-reference so it can call the view's methods.
        /// </summary>
        [CreateNew]
        public RepositorySelView_Presenter Presenter
        {
            set 
            { 
                _presenter = value; 
                _presenter.View = this;
            }
        }

		/// <summary>
		/// The WorkItem injected into the view.
		/// </summary>
		[ServiceDependency]
		public WorkItem RootWorkItem
		{
			// Used to find or create the repository list work item and to look up its workspace.
			// When it is null, the list is neither shown nor selected.
			set 
			{
				rootWorkItem = value;
			}
		}

        #endregion

        #region Public Methods

        /// <summary>
        /// Called when the view is show.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void ShowView(object sender, EventArgs e)
        {
            //init the object stuff
            WizardContainer = sender as Wizard;
            // The list view is hosted before the presenter initializes and before the details are
            // filled. That way the selection made in UpdateRepositoryDetails targets a list that
            // is already shown.
            this.AddRepositoryViewer();
            _presenter.InitializeView(true);

            //update the status labels
            UpdateRepositoryDetails();
        }

        /// <summary>
        /// Called when the view is closed.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void CloseView(object sender, PageEventArgs e)
        {
            // Runs on next, back and cancel alike. Passing empty text hides the wizard message and
            // can re-enable Next, subject to the update check in DisplayErrorMessage.
            _presenter.SetRepositoryDTO();
            _presenter.Cleanup();
            this.DisplayErrorMessage(string.Empty);

        }

        /// <summary>
        /// Disables the nex button.
        /// </summary>
        public void InvalidSettings()
        {
			if (WizardContainer == null)
			{
				return;
			}

			WizardContainer.NextEnabled = false;
        }

        /// <summary>
        /// Enables the next button.
        /// </summary>
        public void ValidSettings()
        {
            WizardContainer.NextEnabled = true;
        }

        /// <summary>
        /// Updates the repository details.
        /// </summary>
        public void UpdateRepositoryDetails()
        {
			string freeSpace = string.Empty;
            // Only the first entry of IncludedRepositories is displayed. Free space is fetched
            // before the UI delegate runs, and only for CIFS, NVSD and DDBoost repositories. Every
            // other type keeps an empty string and has the field hidden.
            if (_presenter.hasRepository())
            {
                IsRepositoryUpdate = true;
                RepositoryDTO repository = _presenter.IncludedRepositories[0];
				if (repository is CIFSRepositoryDTO
					|| repository is NVSDRepositoryDTO
					|| repository is DDBoostRepositoryDTO)
				{
					freeSpace = _presenter.GetFreeSpace(repository);
				}

                //Need it to do this synchronously/We must invoke so that the model UpdateUI
                this.Invoke((MethodInvoker)delegate
                {
                    textBoxName.Text = repository.Name;
                    textBoxType.Text = ReadableDescriptionAttribute.GetFriendlyName(repository.Type);
                    textBoxLocation.Text = repository.Path;
                    textBoxDescription.Text = repository.Description;

					bool visible = repository is CIFSRepositoryDTO
									|| repository is NVSDRepositoryDTO
									|| repository is DDBoostRepositoryDTO;

					labelFreeSpace.Visible = visible;
					textBoxFreeSpace.Visible = visible;
                    // The checkbox is disabled in the designer, so it only reflects whether the
                    // repository has a non-empty key.
                    chkboxUseEncryption.Checked =
                        !(string.IsNullOrEmpty(repository.EncryptionKey));
                    if (repository is NVSDRepositoryDTO
                        || repository is DDBoostRepositoryDTO)
                    {
                        // For NVSD and DDBoost repositories, the encryption group is disabled and
                        // the not-supported label is shown. The two key boxes are read-only and
                        // masked with '*'.
                        grpBoxEncryption.Enabled = false;
                    }
                    lblNotSupported.Visible = ((repository is NVSDRepositoryDTO)
                                                || (repository is DDBoostRepositoryDTO)); 
                    txtEncryptionKey.Text = (repository.EncryptionKey);
                    txtConfirmEncryptionKey.Text = (repository.EncryptionKey);

					textBoxFreeSpace.Text = freeSpace;
					
                    // Called while IsRepositoryUpdate is still true, so a selection event raised
                    // on this thread by the list is not forwarded to the presenter. The flag is
                    // cleared only after the selection is made.
                    this.SelectRepositories(_presenter.IncludedRepositories);
                    IsRepositoryUpdate = false;
                });
            }
            else
            {
                // With no repository, only the texts and the checkbox are reset. Field visibility,
                // the encryption group's enabled state and the not-supported label keep their
                // previous values.
                this.Invoke((MethodInvoker)delegate
                        {
                            textBoxName.Text = "";
                            textBoxType.Text = "";
                            textBoxLocation.Text = "";
                            textBoxDescription.Text = "";
                            textBoxFreeSpace.Text = "";
                            chkboxUseEncryption.Checked = false;
                            txtEncryptionKey.Text = "";
                            txtConfirmEncryptionKey.Text = "";
                        });
            }
        }

		/// <summary>
		/// Selects repositories.
		/// </summary>
		/// <param name="repositories">The repositories.</param>
        public void SelectRepositories(BindingList<RepositoryDTO> repositories)
        {
			// Matching is by repository ID. The list work item is looked up under a fixed name and
			// created if it is missing. InvalidOperationException is swallowed silently, while any
			// other exception is shown in a message box.
			List<Guid> repositoryIDs = repositories.Select(repo => repo.ID).ToList();
			try
			{
                if (this.rootWorkItem != null)
				{
					ControlledWorkItem<RepositoryListWorkItemController> repositoryListWorkItem =
						this.rootWorkItem.WorkItems.Get<ControlledWorkItem<RepositoryListWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_LIST) ??
						this.rootWorkItem.WorkItems.AddNew<ControlledWorkItem<RepositoryListWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_LIST);

					repositoryListWorkItem.Controller.SelectRepositories(repositoryIDs);
				}
			}
			catch (Exception ex)
			{
				if (!(ex is InvalidOperationException))
					MessageBox.Show(ex.Message);
			}
        }

		/// <summary>
		/// Displays the error message.
		/// </summary>
		/// <param name="errorText">The error text.</param>
		public void DisplayErrorMessage(string errorText)
		{

            // If the first included repository has an OriginalRepositoryID, Next stays disabled
            // even for empty error text. Example: empty text with no original ID hides the message
            // and enables Next. Empty text with an original ID shows an empty message and disables
            // Next.
            bool isRepoUpdate = false;

            // Calls from other threads are re-posted asynchronously to the UI thread and return at
            // once. The re-posted call then does the work.
            if (this.InvokeRequired)
			{
                this.BeginInvoke(new Zalvitec.ixleVan.Client.Common.DelegateLibrary.SingleArgumentDelegate<string>(DisplayErrorMessage), new object[] { errorText });
				return;
			}
			
			if (WizardContainer == null)
			{
				return;
			}
			// The parent form must implement IJobWizardModuleShellView; otherwise the explicit
			// cast throws InvalidCastException. A null parent form makes the method return.
			IJobWizardModuleShellView view = (IJobWizardModuleShellView)WizardContainer.ParentForm;
			if (view == null)
			{
				return;
			}

            if (_presenter.IncludedRepositories.Count > 0)
            {
                if (_presenter.IncludedRepositories[0].OriginalRepositoryID != null)
                    isRepoUpdate = true;
            }

            // Only the exact empty string counts as no error. A null errorText takes the else
            // branch and disables Next.
            if (errorText == string.Empty && ! isRepoUpdate)
			{
				view.ShowWizardMessage = false;
				ValidSettings();
			}
			else
			{
				view.ShowWizardMessage = true;
				InvalidSettings();
			}

			view.WizardMessage = errorText;
		}

		/// <summary>
		/// Adds the editor.
		/// </summary>
		private void AddRepositoryViewer()
		{
			try
			{
                // Gets or creates the same list work item that SelectRepositories uses. It then
                // shows the list view in the workspace registered under the repository-list name.
                // Any exception is reported in a message box and the page continues.
                if (this.rootWorkItem != null)
				{
					ControlledWorkItem<RepositoryListWorkItemController> repositoryListWorkItem =
						this.rootWorkItem.WorkItems.Get<ControlledWorkItem<RepositoryListWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_LIST) ??
						this.rootWorkItem.WorkItems.AddNew<ControlledWorkItem<RepositoryListWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_LIST);

					IWorkspace repositoryListWorkspace = this.rootWorkItem.Workspaces[WorkspaceNames.WORKSPACE_ID_REPOSITORY_LIST];
					repositoryListWorkItem.Controller.Show(repositoryListWorkspace, SmartPartNames.VIEW_ID_REPOSITORY_LIST, false);
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

        /// <summary>
        /// Handles the SelectedRepositoryChanged event of the RepositoryListWorkItemController control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The repository event arguments.</param>
        [EventSubscription("Global://SelectedRepositoryChanged", ThreadOption.UserInterface)]
        public void SelectedRepositoryChanged(object sender, RepositoryDTOEventArgs args)
        {
            // The label is updated even when the page is hidden. It shows when the event's node
            // type is Repository, or when the first repository in the event is an NVSD proxy or
            // Data Domain Boost.
            lblNotSupported.Visible = (args.NodeType == RepositoryTreeNodeType.Repository
                            || (args.Repositories.Count > 0 && (args.Repositories[0].Type == RepositoryTypes.NVSDProxy
                                                        || args.Repositories[0].Type == RepositoryTypes.DataDomainBoost))); 


            //If not visible, we don't need to respond
            if (this.Visible && !IsRepositoryUpdate)
            {
                // Forwarded only while the page is visible and not in the middle of its own
                // update, so other hosts of the same list do not drive this presenter.
                _presenter.SelectedRepositoryChanged(sender, args);
            }
        }

		#region Dispose

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer-created components container before base disposal.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region GeneratedCode

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();

            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            this.workspaceSplitter = new System.Windows.Forms.SplitContainer();
            this.groupBox0 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.repositoryListWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.grpBoxEncryption = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.chkboxUseEncryption = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.labelKey = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.labelConfirmKey = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.txtConfirmEncryptionKey = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.txtEncryptionKey = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.textBoxDescription = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.textBoxFreeSpace = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.textBoxLocation = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.textBoxType = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.textBoxName = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.labelFreeSpace = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.labelDescription = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.labelLocation = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.labelType = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.labelName = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.lblNotSupported = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.workspaceSplitter.Panel1.SuspendLayout();
            this.workspaceSplitter.Panel2.SuspendLayout();
            this.workspaceSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox0)).BeginInit();
            this.groupBox0.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxEncryption)).BeginInit();
            this.grpBoxEncryption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkboxUseEncryption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConfirmEncryptionKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEncryptionKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFreeSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxName)).BeginInit();
            this.SuspendLayout();
            // 
            // workspaceSplitter
            // 
            this.workspaceSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.workspaceSplitter.Location = new System.Drawing.Point(0, 0);
            this.workspaceSplitter.Name = "workspaceSplitter";
            // 
            // workspaceSplitter.Panel1
            // 
            this.workspaceSplitter.Panel1.Controls.Add(this.groupBox0);
            this.workspaceSplitter.Panel1MinSize = 200;
            // 
            // workspaceSplitter.Panel2
            // 
            this.workspaceSplitter.Panel2.Controls.Add(this.groupBox1);
            this.workspaceSplitter.Size = new System.Drawing.Size(590, 366);
            this.workspaceSplitter.SplitterDistance = 222;
            this.workspaceSplitter.TabIndex = 44;
            // 
            // groupBox0
            // 
            this.groupBox0.Controls.Add(this.repositoryListWorkspace);
            this.groupBox0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox0.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.TopOnBorder;
            this.groupBox0.Location = new System.Drawing.Point(0, 0);
            this.groupBox0.Name = "groupBox0";
            this.groupBox0.Size = new System.Drawing.Size(222, 366);
            this.groupBox0.TabIndex = 0;
            this.groupBox0.Text = "Repositories";
            // 
            // repositoryListWorkspace
            // 
            this.repositoryListWorkspace.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.repositoryListWorkspace.Location = new System.Drawing.Point(6, 19);
            this.repositoryListWorkspace.Name = "repositoryListWorkspace";
            this.repositoryListWorkspace.Size = new System.Drawing.Size(210, 341);
            this.repositoryListWorkspace.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.grpBoxEncryption);
            this.groupBox1.Controls.Add(this.textBoxDescription);
            this.groupBox1.Controls.Add(this.textBoxFreeSpace);
            this.groupBox1.Controls.Add(this.textBoxLocation);
            this.groupBox1.Controls.Add(this.textBoxType);
            this.groupBox1.Controls.Add(this.textBoxName);
            this.groupBox1.Controls.Add(this.labelFreeSpace);
            this.groupBox1.Controls.Add(this.labelDescription);
            this.groupBox1.Controls.Add(this.labelLocation);
            this.groupBox1.Controls.Add(this.labelType);
            this.groupBox1.Controls.Add(this.labelName);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.TopOnBorder;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(364, 366);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.Text = "Selected Repository";
            // 
            // grpBoxEncryption
            // 
            this.grpBoxEncryption.Controls.Add(this.lblNotSupported);
            this.grpBoxEncryption.Controls.Add(this.chkboxUseEncryption);
            this.grpBoxEncryption.Controls.Add(this.labelKey);
            this.grpBoxEncryption.Controls.Add(this.labelConfirmKey);
            this.grpBoxEncryption.Controls.Add(this.txtConfirmEncryptionKey);
            this.grpBoxEncryption.Controls.Add(this.txtEncryptionKey);
            this.grpBoxEncryption.Location = new System.Drawing.Point(16, 211);
            this.grpBoxEncryption.Name = "grpBoxEncryption";
            this.grpBoxEncryption.Size = new System.Drawing.Size(360, 120);
            this.grpBoxEncryption.TabIndex = 25;
            // 
            // chkboxUseEncryption
            // 
            this.chkboxUseEncryption.BackColor = System.Drawing.Color.Transparent;
            this.chkboxUseEncryption.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkboxUseEncryption.Enabled = false;
            this.chkboxUseEncryption.Location = new System.Drawing.Point(9, 7);
            this.chkboxUseEncryption.Name = "chkboxUseEncryption";
            this.chkboxUseEncryption.Size = new System.Drawing.Size(330, 27);
            this.chkboxUseEncryption.TabIndex = 20;
            this.chkboxUseEncryption.Text = "Encrypt all backups to this repository";
            // 
            // labelKey
            // 
            this.labelKey.Location = new System.Drawing.Point(30, 40);
            this.labelKey.Name = "labelKey";
            this.labelKey.Size = new System.Drawing.Size(60, 13);
            this.labelKey.TabIndex = 21;
            this.labelKey.Text = "Password";
            // 
            // labelConfirmKey
            // 
            this.labelConfirmKey.Location = new System.Drawing.Point(30, 63);
            this.labelConfirmKey.Name = "labelConfirmKey";
            this.labelConfirmKey.Size = new System.Drawing.Size(70, 13);
            this.labelConfirmKey.TabIndex = 23;
            this.labelConfirmKey.Text = "Confirm";
            // 
            // txtConfirmEncryptionKey
            // 
            this.txtConfirmEncryptionKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtConfirmEncryptionKey.Location = new System.Drawing.Point(125, 59);
            this.txtConfirmEncryptionKey.Name = "txtConfirmEncryptionKey";
            this.txtConfirmEncryptionKey.NullText = "Confirm the Password";
            appearance48.ForeColor = System.Drawing.Color.Silver;
            this.txtConfirmEncryptionKey.NullTextAppearance = appearance48;
            this.txtConfirmEncryptionKey.PasswordChar = '*';
            this.txtConfirmEncryptionKey.ReadOnly = true;
            this.txtConfirmEncryptionKey.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.txtConfirmEncryptionKey.Size = new System.Drawing.Size(225, 21);
            this.txtConfirmEncryptionKey.TabIndex = 24;
            this.txtConfirmEncryptionKey.WordWrap = false;
            // 
            // txtEncryptionKey
            // 
            this.txtEncryptionKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEncryptionKey.Location = new System.Drawing.Point(125, 36);
            this.txtEncryptionKey.Name = "txtEncryptionKey";
            this.txtEncryptionKey.NullText = "Password for the repository";
            appearance49.ForeColor = System.Drawing.Color.Silver;
            this.txtEncryptionKey.NullTextAppearance = appearance49;
            this.txtEncryptionKey.PasswordChar = '*';
            this.txtEncryptionKey.ReadOnly = true;
            this.txtEncryptionKey.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.txtEncryptionKey.Size = new System.Drawing.Size(225, 21);
            this.txtEncryptionKey.TabIndex = 22;
            this.txtEncryptionKey.WordWrap = false;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescription.Location = new System.Drawing.Point(127, 95);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            appearance50.ForeColor = System.Drawing.Color.Silver;
            this.textBoxDescription.NullTextAppearance = appearance50;
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.textBoxDescription.Size = new System.Drawing.Size(219, 59);
            this.textBoxDescription.TabIndex = 7;
            // 
            // textBoxFreeSpace
            // 
            this.textBoxFreeSpace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFreeSpace.Location = new System.Drawing.Point(127, 158);
            this.textBoxFreeSpace.Name = "textBoxFreeSpace";
            appearance51.ForeColor = System.Drawing.Color.Silver;
            this.textBoxFreeSpace.NullTextAppearance = appearance51;
            this.textBoxFreeSpace.ReadOnly = true;
            this.textBoxFreeSpace.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.textBoxFreeSpace.Size = new System.Drawing.Size(219, 21);
            this.textBoxFreeSpace.TabIndex = 9;
            this.textBoxFreeSpace.WordWrap = false;
            // 
            // textBoxLocation
            // 
            this.textBoxLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLocation.Location = new System.Drawing.Point(127, 70);
            this.textBoxLocation.Name = "textBoxLocation";
            appearance52.ForeColor = System.Drawing.Color.Silver;
            this.textBoxLocation.NullTextAppearance = appearance52;
            this.textBoxLocation.ReadOnly = true;
            this.textBoxLocation.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.textBoxLocation.Size = new System.Drawing.Size(219, 21);
            this.textBoxLocation.TabIndex = 5;
            this.textBoxLocation.WordWrap = false;
            // 
            // textBoxType
            // 
            this.textBoxType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxType.Location = new System.Drawing.Point(127, 46);
            this.textBoxType.Name = "textBoxType";
            appearance39.ForeColor = System.Drawing.Color.Silver;
            this.textBoxType.NullTextAppearance = appearance39;
            this.textBoxType.ReadOnly = true;
            this.textBoxType.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.textBoxType.Size = new System.Drawing.Size(219, 21);
            this.textBoxType.TabIndex = 3;
            this.textBoxType.WordWrap = false;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(127, 21);
            this.textBoxName.Name = "textBoxName";
            appearance53.ForeColor = System.Drawing.Color.Silver;
            this.textBoxName.NullTextAppearance = appearance53;
            this.textBoxName.ReadOnly = true;
            this.textBoxName.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.textBoxName.Size = new System.Drawing.Size(219, 21);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.WordWrap = false;
            // 
            // labelFreeSpace
            // 
            this.labelFreeSpace.Location = new System.Drawing.Point(16, 162);
            this.labelFreeSpace.Name = "labelFreeSpace";
            this.labelFreeSpace.Size = new System.Drawing.Size(110, 13);
            this.labelFreeSpace.TabIndex = 8;
            this.labelFreeSpace.Text = "Free Space";
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(16, 98);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(110, 13);
            this.labelDescription.TabIndex = 6;
            this.labelDescription.Text = "Description";
            // 
            // labelLocation
            // 
            this.labelLocation.Location = new System.Drawing.Point(16, 74);
            this.labelLocation.Name = "labelLocation";
            this.labelLocation.Size = new System.Drawing.Size(110, 13);
            this.labelLocation.TabIndex = 4;
            this.labelLocation.Text = "Location";
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(16, 50);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(110, 13);
            this.labelType.TabIndex = 2;
            this.labelType.Text = "Type";
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(16, 25);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(110, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name";
            // 
            // lblNotSupported
            // 
            this.lblNotSupported.Location = new System.Drawing.Point(9, 87);
            this.lblNotSupported.Name = "lblNotSupported";
            this.lblNotSupported.Size = new System.Drawing.Size(321, 26);
            this.lblNotSupported.TabIndex = 26;
            this.lblNotSupported.Text = "Encryption is not supported on this repository type.";
            // 
            // RepositorySelView
            // 
            this.AccessibleDescription = "Select the repository to use with this job.";
            this.AccessibleName = "Repository Selection";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.workspaceSplitter);
            this.Name = "RepositorySelView";
            this.Size = new System.Drawing.Size(590, 366);
            this.workspaceSplitter.Panel1.ResumeLayout(false);
            this.workspaceSplitter.Panel2.ResumeLayout(false);
            this.workspaceSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox0)).EndInit();
            this.groupBox0.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxEncryption)).EndInit();
            this.grpBoxEncryption.ResumeLayout(false);
            this.grpBoxEncryption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkboxUseEncryption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConfirmEncryptionKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEncryptionKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFreeSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxName)).EndInit();
            this.ResumeLayout(false);

		}
        #endregion
        
        #endregion

        private System.Windows.Forms.SplitContainer workspaceSplitter;
        /// <summary>
        /// This is the deck workspace inside the Repositories group box. AddRepositoryViewer
        /// resolves the target workspace by name through the root work item, not through this
        /// field.
        /// </summary>
        public Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace repositoryListWorkspace;
        private Zalvitec.Windows.Forms.Controls.Label labelName;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;
        private Zalvitec.Windows.Forms.Controls.Label labelDescription;
        private Zalvitec.Windows.Forms.Controls.Label labelLocation;
        private Zalvitec.Windows.Forms.Controls.Label labelType;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox0;
        private Zalvitec.Windows.Forms.Controls.Label labelFreeSpace;
        private Zalvitec.Windows.Forms.Controls.TextBox textBoxName;
        private Zalvitec.Windows.Forms.Controls.TextBox textBoxDescription;
        private Zalvitec.Windows.Forms.Controls.TextBox textBoxFreeSpace;
        private Zalvitec.Windows.Forms.Controls.TextBox textBoxLocation;
        private Zalvitec.Windows.Forms.Controls.TextBox textBoxType;
        private Zalvitec.Windows.Forms.Controls.GroupBox grpBoxEncryption;
        private Zalvitec.Windows.Forms.Controls.Checkbox chkboxUseEncryption;
        /// <summary>
        /// Holds the repository's encryption key as masked, read-only text. The text is copied
        /// straight from the DTO in UpdateRepositoryDetails.
        /// </summary>
        private Zalvitec.Windows.Forms.Controls.TextBox txtEncryptionKey;
        private Zalvitec.Windows.Forms.Controls.Label labelKey;
        private Zalvitec.Windows.Forms.Controls.TextBox txtConfirmEncryptionKey;
        private Zalvitec.Windows.Forms.Controls.Label labelConfirmKey;
        private Zalvitec.Windows.Forms.Controls.Label lblNotSupported;
	}
}
