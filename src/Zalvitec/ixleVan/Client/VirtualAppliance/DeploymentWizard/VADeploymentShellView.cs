using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Workspaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.Properties;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard
{
	/// <summary>
	/// This is the shell of the wizard window. Most controls in here are mapped to smartparts,
	/// so follow the trail to the Views.IntroView.cs files.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
		Justification = "This is the top-level form class for the wizard window, and must be able to manage all aspects of the UI.")]
	[SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", 
		Justification = "The Dispose method is implemented, but it warns that IDisposable is not implemented")]
	public class VADeploymentShellView : Form, IVADeploymentWizardModuleShellView
	{
		// Holds the registered refrence to the presenter loaded
		private VADeploymentModuleShellPresenter _presenter;
		// Holds our reference to our rootworkitem
		private WorkItem _rootWorkItem;

		private IContainer components = null;
		private SmartPartInfoProvider infoProvider;
		internal WizardWorkSpace mainWorkspace;

		[ServiceDependency]
		// Sets the value of our registered rootworkitem
		public WorkItem RootWorkItem { set { _rootWorkItem = value; } }

		[CreateNew]
		// Sets the value of our registered prenter
		public VADeploymentModuleShellPresenter Presenter
		{
			set
			{
				_presenter = value;
				_presenter.View = this;
			}
		}

		public VADeploymentShellView ()
		{
			InitializeComponent ();
			WizardTitle = ixleVanCommonStrings.VADeploymentWizard;
		}

		private void VADeploymentShellView_Shown (object sender, EventArgs e) { }

		private void VADeploymentShellView_Load (object sender, EventArgs e)
		{
			((VADeploymentWizardWorkItem)_rootWorkItem).AddSmartParts();
		}

		private void VADeploymentShellView_FormClosed (object sender, EventArgs e)
		{
			((VADeploymentWizardWorkItem)_rootWorkItem).RemoveSmartParts ();
		}

		public string WizardTitle
		{
			set { Text = value; }
		}

		/// <summary>
		/// This method helps cleans the memory overhead by disposing of the object in a clean
		/// matter (as opposed to making sure each instance of the object is disposed of properly).
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed",
			Justification="Tool doesn't recognize custom GUI Libs")]
		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			ComponentResourceManager resources =
                new ComponentResourceManager (typeof (VADeploymentShellView));
			this.mainWorkspace = new WizardWorkSpace();
			this.infoProvider = new SmartPartInfoProvider();
			this.SuspendLayout();
			// 
			// mainWorkspace
			// 
			this.mainWorkspace.AutoSize = true;
			this.mainWorkspace.CurrentPageIndex = -1;
			this.mainWorkspace.Dock = DockStyle.Fill;
			this.mainWorkspace.Font = new Font("Tahoma", 8.25F, FontStyle.Regular,
				GraphicsUnit.Point, ((byte)(0)));
			this.mainWorkspace.HeaderBackgroundImage =
				((Image)(resources.GetObject("mainWorkspace.HeaderBackgroundImage")));
			this.mainWorkspace.HeaderFont = new Font("Tahoma", 9.75F, FontStyle.Regular,
				GraphicsUnit.Point, ((byte)(0)));
			this.mainWorkspace.HeaderForeFont = Color.White;
			this.mainWorkspace.HeaderIconImage = Properties.Resources.VA48x48;
			this.mainWorkspace.IsCurrentPageDirty = false;
			this.mainWorkspace.Location = new Point (0, 0);
			this.mainWorkspace.Name = "mainWorkspace";
			this.mainWorkspace.PageDescription = "Description";
			this.mainWorkspace.PageTitle = "Title";
			this.mainWorkspace.ShowHeader = true;
			this.mainWorkspace.Size = new Size(551, 560);
			this.mainWorkspace.TabIndex = 7;
			// 
			// VADeploymentShellView
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.ClientSize = new Size(551, 560);
			this.ControlBox = false;
			this.Controls.Add(this.mainWorkspace);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "VADeploymentShellView";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "WizardModuleShellView";
			this.FormClosed += new FormClosedEventHandler(VADeploymentShellView_FormClosed);
			this.Load += new EventHandler(VADeploymentShellView_Load);
			this.Shown += new EventHandler(VADeploymentShellView_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion Windows Form Designer generated code
	}
}
