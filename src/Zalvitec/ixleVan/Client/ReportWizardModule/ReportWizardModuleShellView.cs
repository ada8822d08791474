/*
 * Hosts the report wizard as a fixed dialog whose single docked wizard workspace shows the pages.
 * The Composite UI builder injects the root work item and creates a new presenter through the
 * marked setters. The presenter setter links the presenter back to this form. On Load the
 * presenter fills in the title and pages, so the presenter must be injected before the form is
 * shown.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Workspaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Properties;

namespace Zalvitec.ixleVan.Client.ReportWizardModule
{
    public class ReportWizardModuleShellView : Form, IReportWizardModuleShellView
    {
        private ReportWizardModuleShellPresenter _presenter;
        private WorkItem _rootWorkItem;

        #region Constructor

        public ReportWizardModuleShellView()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Form Commands

        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set { _rootWorkItem = value; }
        }

        /// <summary>
        /// A fresh presenter is built for each view, and assigning View here gives the presenter
        /// the form it will update.
        /// </summary>
        [CreateNew]
        public ReportWizardModuleShellPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion Form Commands

        #region Form Events

        private void mainWorkspace_CloseFromFinish(object sender, EventArgs e)
        {
        }

        private void mainWorkspace_CloseFromCancel(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Load fires when ShowDialog first displays the form, so the pages are built only when the
        /// dialog opens.
        /// </summary>
        private void StartupWizardModuleShellView_Load(object sender, EventArgs e)
        {
            _presenter.InitializeView();
        }
        #endregion Form Events

        #region Properties

        public string WizardTitle
        {
            // The presenter sets the window caption through this setter, which replaces the
            // designer's placeholder text.
            set { Text = value; }
        }

        #endregion Properties

        #region Auto-Generated Windows Form Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
        	this.mainWorkspace = new Zalvitec.Windows.Forms.Workspaces.WizardWorkSpace();
            this.infoProvider = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider();
        	this.SuspendLayout();
        	// 
        	// mainWorkspace
        	// 
        	this.mainWorkspace.CurrentPageIndex = -1;
        	this.mainWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
        	this.mainWorkspace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.mainWorkspace.HeaderBackgroundImage = global::Zalvitec.ixleVan.Client.ReportWizardModule.Properties.Resources.Background;
        	this.mainWorkspace.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.mainWorkspace.HeaderForeFont = System.Drawing.Color.White;
        	this.mainWorkspace.HeaderIconImage = global::Zalvitec.ixleVan.Client.ReportWizardModule.Properties.Resources.Wizard48x48;
        	this.mainWorkspace.IsCurrentPageDirty = false;
        	this.mainWorkspace.Location = new System.Drawing.Point(0, 0);
        	this.mainWorkspace.Name = "mainWorkspace";
        	this.mainWorkspace.PageDescription = "Description";
        	this.mainWorkspace.PageTitle = "Title";
        	this.mainWorkspace.ShowHeader = true;
        	this.mainWorkspace.Size = new System.Drawing.Size(655, 529);
        	this.mainWorkspace.TabIndex = 7;
        	this.mainWorkspace.CloseFromFinish += new System.EventHandler(this.mainWorkspace_CloseFromFinish);
        	this.mainWorkspace.CloseFromCancel += new System.ComponentModel.CancelEventHandler(this.mainWorkspace_CloseFromCancel);
        	// 
        	// StartupWizardModuleShellView
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        	this.ClientSize = new System.Drawing.Size(655, 529);
        	this.ControlBox = false;
        	this.Controls.Add(this.mainWorkspace);
        	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        	this.Name = "ReportWizardModuleShellView";
        	this.ShowInTaskbar = false;
        	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        	this.Text = "WizardModuleShellView";
        	this.Load += new System.EventHandler(this.StartupWizardModuleShellView_Load);
        	this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider infoProvider;
        /// <summary>
        /// Internal, so other code in this assembly can reach the wizard workspace that hosts the
        /// pages.
        /// </summary>
        internal WizardWorkSpace mainWorkspace;
		#endregion Auto-Generated Windows Form Code
    }
}
