/*
 * Modal form that hosts the startup wizard in a WizardWorkSpace filling the whole window. The
 * framework injects the initialization service, the root work item and a new presenter, and the
 * presenter setter links the presenter back to this form. On Load the presenter sets the title
 * through WizardTitle and rebuilds the wizard pages. On Shown, which WinForms raises after Load,
 * the form clears ShowWelcomeScreen and reassigns the header image. The designer makes it a fixed
 * dialog with no control box, hidden from the taskbar and centered on its parent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Localization.Properties;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.Windows.Forms.Workspaces;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;

using Zalvitec.ixleVan.Client.StartupWizardModule.Services;
using Infragistics.Win;

using Zalvitec.ixleVan.Client.StartupWizardModule.Properties;

namespace Zalvitec.ixleVan.Client.StartupWizardModule
{
    /// <summary>
    /// Represents the main window of the product Startup Wizard GUI.
    /// </summary>
    public class StartupWizardModuleShellView : Form, IStartupWizardModuleShellView
    {
        #region Private Properties

        StartupWizardModuleShellPresenter _presenter;
        WorkItem rootWorkItem;
        IStartupWizardInitializationService startupWizardInitializationService;
        private System.ComponentModel.IContainer components = null;
        private Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider infoProvider;
        /// <summary>
        /// The Name given to this workspace in InitializeComponent is the same string as
        /// WorkSpaceNames.MAIN_SHELL_WORKSPACE.
        /// </summary>
        public Zalvitec.Windows.Forms.Workspaces.WizardWorkSpace mainWorkspace;

        #endregion Private Properties

        #region < ServiceDependency Properties >

        [ServiceDependency]
        public IStartupWizardInitializationService StartupWizardInitializationService
        {
            set { this.startupWizardInitializationService = value; }
        }

        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set { this.rootWorkItem = value; }
        }

        [CreateNew]
        public StartupWizardModuleShellPresenter Presenter
        {
            // The presenter gets this form as its view at injection time, before Load can call
            // InitializeView.
            set { _presenter = value; _presenter.View = this; }
        }

        #endregion < ServiceDependency Properties >

        #region < Constructor > 

        public StartupWizardModuleShellView()
        {
            InitializeComponent();
        }

        #endregion < Constructor > 

        #region < Events >

        private void mainWorkspace_CloseFromFinish(object sender, EventArgs e)
        {
        }

        private void StartupWizardModuleShellView_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void mainWorkspace_CloseFromCancel(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void StartupWizardModuleShellView_Shown(object sender, EventArgs e)
        {
            // Needs the injected service; clearing the flag here happens after the presenter's
            // initialization on Load.
            startupWizardInitializationService.ShowWelcomeScreen = false;
            this.mainWorkspace.HeaderBackgroundImage = Properties.Resources.Background;
        }

        private void StartupWizardModuleShellView_Load(object sender, EventArgs e)
        {
            // Load fires before the first display, so the title and pages are in place when the
            // form appears.
            _presenter.InitializeView();
        }

        #endregion < Events > 

        #region < IStartupWizardShellView Members > 
        /// <summary>
        /// Set-only; replaces the designer's placeholder caption with the title the presenter
        /// supplies.
        /// </summary>
        public string WizardTitle
        {
            set
            {
                this.Text = value;
            }
        }
        #endregion < IStartupWizardShellView Members > 

        #region < Windows Form Designer generated code >

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoScaleMode is None, so the 674 by 560 client size stays fixed regardless of system
        /// font settings.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainWorkspace = new Zalvitec.Windows.Forms.Workspaces.WizardWorkSpace();
            this.infoProvider = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider();
            this.SuspendLayout();
            // 
            // mainWorkspace
            // 
            this.mainWorkspace.AutoSize = true;
            this.mainWorkspace.CurrentPageIndex = -1;
            this.mainWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainWorkspace.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainWorkspace.HeaderBackgroundImage = global::Zalvitec.ixleVan.Client.StartupWizardModule.Properties.Resources.Background;
            this.mainWorkspace.HeaderFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainWorkspace.HeaderForeFont = System.Drawing.Color.White;
            this.mainWorkspace.HeaderIconImage = global::Zalvitec.ixleVan.Client.StartupWizardModule.Properties.Resources.Wizard48x48;
            this.mainWorkspace.IsCurrentPageDirty = false;
            this.mainWorkspace.Location = new System.Drawing.Point(0, 0);
            this.mainWorkspace.Name = "mainWorkspace";
            this.mainWorkspace.PageDescription = "Description";
            this.mainWorkspace.PageTitle = "Title";
            this.mainWorkspace.ShowHeader = true;
            this.mainWorkspace.Size = new System.Drawing.Size(674, 560);
            this.mainWorkspace.TabIndex = 7;
            this.mainWorkspace.CloseFromCancel += new System.ComponentModel.CancelEventHandler(this.mainWorkspace_CloseFromCancel);
            this.mainWorkspace.CloseFromFinish += new System.EventHandler(this.mainWorkspace_CloseFromFinish);
            // 
            // StartupWizardModuleShellView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(674, 560);
            this.ControlBox = false;
            this.Controls.Add(this.mainWorkspace);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "StartupWizardModuleShellView";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WizardModuleShellView";
            this.Load += new System.EventHandler(this.StartupWizardModuleShellView_Load);
            this.Shown += new System.EventHandler(this.StartupWizardModuleShellView_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StartupWizardModuleShellView_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion < Windows Form Designer generated code >
    }
}
