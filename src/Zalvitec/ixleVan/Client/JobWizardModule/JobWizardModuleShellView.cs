using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Workspaces;

namespace Zalvitec.ixleVan.Client.JobWizardModule
{
    /// <summary>
    /// The job wizard's dialog: the wizard workspace (WorkSpaceNames.MAIN_SHELL_WORKSPACE) that shows the pages of the
    /// backup, replication and restore job wizards, with its title and message line.
    /// </summary>
    public class JobWizardModuleShellView : Form, IJobWizardModuleShellView
    {
        private JobWizardModuleShellPresenter _presenter;
        private bool _finished;

        public JobWizardModuleShellView()
        {
            InitializeComponent();
        }

        [CreateNew]
        public JobWizardModuleShellPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #region IJobWizardModuleShellView

        public string WizardTitle
        {
            set { Text = value; }
        }

        public string WizardMessage
        {
            set { messageLabel.Text = value; }
        }

        public bool ShowWizardMessage
        {
            set { messageLabel.Visible = value; }
        }

        #endregion

        private void JobWizardModuleShellView_Load(object sender, EventArgs e)
        {
            _finished = false;
            _presenter.InitializeView();
        }

        private void mainWorkspace_CloseFromFinish(object sender, EventArgs e)
        {
            _finished = true;
            _presenter.OnWizardCompleted();
            Close();
        }

        private void mainWorkspace_CloseFromCancel(object sender, CancelEventArgs e)
        {
            Close();
        }

        private void JobWizardModuleShellView_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!_finished)
            {
                _presenter.OnWizardClearResources();
            }
            _presenter.RemoveSmartParts();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainWorkspace = new WizardWorkSpace();
            this.messageLabel = new Label();
            this.SuspendLayout();
            // mainWorkspace
            this.mainWorkspace.Dock = DockStyle.Fill;
            this.mainWorkspace.HeaderBackgroundImage = global::Zalvitec.ixleVan.Client.JobWizardModule.Properties.Resources.Wizard48x48;
            this.mainWorkspace.HeaderIconImage = global::Zalvitec.ixleVan.Client.JobWizardModule.Properties.Resources.Wizard48x48;
            this.mainWorkspace.HeaderForeFont = System.Drawing.Color.White;
            this.mainWorkspace.Name = "mainWorkspace";
            this.mainWorkspace.ShowHeader = true;
            this.mainWorkspace.CloseFromFinish += new EventHandler(this.mainWorkspace_CloseFromFinish);
            this.mainWorkspace.CloseFromCancel += new CancelEventHandler(this.mainWorkspace_CloseFromCancel);
            // messageLabel
            this.messageLabel.Dock = DockStyle.Bottom;
            this.messageLabel.Height = 22;
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Visible = false;
            // JobWizardModuleShellView
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font; // scales with its pages, which are laid out for 6x13 and scale by the font
            this.ClientSize = new System.Drawing.Size(655, 529);
            this.ControlBox = false;
            this.Controls.Add(this.mainWorkspace);
            this.Controls.Add(this.messageLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "JobWizardModuleShellView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "JobWizardModuleShellView";
            this.Load += new EventHandler(this.JobWizardModuleShellView_Load);
            this.FormClosed += new FormClosedEventHandler(this.JobWizardModuleShellView_FormClosed);
            this.ResumeLayout(false);
        }

        private IContainer components;
        internal WizardWorkSpace mainWorkspace;
        private Label messageLabel;
    }
}
