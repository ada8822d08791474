/*
 * Hosts a deck workspace in which the presenter shows the deployment options, and turns the
 * wizard's Next button on or off from the presenter's Error flag. The presenter is injected and
 * linked back to this view. Showing the page from either direction asks the presenter to fill the
 * workspace, then revalidates; leaving the page revalidates again. The wizard comes from the event
 * sender on show, or else from a lazy lookup in the root work item.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Wizard;

using Wizard = Zalvitec.Windows.Forms.Wizard.Wizard;
using WizardPage = Zalvitec.Windows.Forms.Wizard.WizardPage;
using Constants = Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views {
	[SmartPart]
	public class SelectOptionsView: WizardPage, ISelectOptionsView {
		private SelectOptionsPresenter _presenter;
		private Wizard _wizardContainer;
		private WorkItem rootWorkItem;
		private System.ComponentModel.IContainer components;
		private DeckWorkspace vaSelectViewWorkspace;
		private Zalvitec.Windows.Forms.Controls.Panel panel1;
		
		[ServiceDependency]
		public WorkItem WorkItem {private get; set;}

		[CreateNew]
		public SelectOptionsPresenter Presenter {
			set {
				_presenter = value;
				// Links the presenter back to this view; this setter is the only place _presenter
				// is assigned, so it must run before ShowView or ValidateViewSettings.
				_presenter.View = this;
			}
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="SelectOptionsView"/> class.
		/// </summary>
		public SelectOptionsView() {
			InitializeComponent();
			this.ShowFromBack += this.ShowView;
			this.ShowFromNext += this.ShowView;
			this.CloseFromNext += new PageEventHandler(CloseView);
			this.CloseFromBack += new PageEventHandler(CloseView);
			AccessibleDescription = ixleVanCommonStrings.VADOptionsDescription;
			AccessibleName = ixleVanCommonStrings.VADOptionTitle;
		}
		
		[ServiceDependency]
		public WorkItem RootWorkItem{
			set { 
				rootWorkItem = value;
			}
		}
		internal Wizard WizardContainer{
			get{
				if(_wizardContainer == null)
                  {
                      // Runs only while no wizard is cached and needs RootWorkItem set first; the
                      // "as" cast gives null if that workspace is not a Wizard, and then the
                      // enable methods do nothing.
                      _wizardContainer = rootWorkItem.Workspaces[Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE] as Wizard;
                  }
				return _wizardContainer;
			}
		}

		private void CloseView(object sender, PageEventArgs e){
			ValidateViewSettings();
		}
		private void ShowView(object sender, EventArgs e){
			// Replaces the cached wizard with the sender; a non-Wizard sender sets it to null, so
			// WizardContainer falls back to the lookup.
			_wizardContainer = sender as Wizard;
			_presenter.ShowVADeployment(vaSelectViewWorkspace);
            // Validation comes after the presenter has filled the workspace, so Error reflects the
            // view just shown.
            ValidateViewSettings();
		}

		public void ValidateViewSettings(){
			if(_presenter.Error){
				InvalidSettings();
			}else{
				ValidSettings();
			}
		}

		public void InvalidSettings(){
            if (WizardContainer != null)
                WizardContainer.NextEnabled = false;
		}
		public void ValidSettings(){
            if (WizardContainer != null)
                WizardContainer.NextEnabled = true;
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.vaSelectViewWorkspace = new global::Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.vaSelectViewWorkspace);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(570, 589);
            this.panel1.TabIndex = 0;
            // 
            // vaSelectViewWorkspace
            // 
            this.vaSelectViewWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vaSelectViewWorkspace.Location = new System.Drawing.Point(0, 0);
            this.vaSelectViewWorkspace.Name = "vaSelectViewWorkspace";
            this.vaSelectViewWorkspace.Size = new System.Drawing.Size(570, 589);
            this.vaSelectViewWorkspace.TabIndex = 5;
            this.vaSelectViewWorkspace.TabStop = false;
            // 
            // SelectOptionsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "SelectOptionsView";
            this.Size = new System.Drawing.Size(570, 589);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion
	}
}
