namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Views
{
   partial class HostLicensingView
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      private void InitializeComponent()
      {
         this.HostLicensingWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
         this.SuspendLayout();
         // 
         // HostLicensingWorkspace
         // 
         this.HostLicensingWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
         this.HostLicensingWorkspace.Location = new System.Drawing.Point(0, 0);
         this.HostLicensingWorkspace.Name = "HostLicensingWorkspace";
         this.HostLicensingWorkspace.Size = new System.Drawing.Size(590, 366);
         this.HostLicensingWorkspace.TabIndex = 0;
         this.HostLicensingWorkspace.Text = "HostLicensingWorkspace";
         // 
         // HostLicensingView
         // 
         this.AccessibleDescription = "Manage host licensing information used by ixleVan Backup & Replication.";
         this.AccessibleName = "Host Licensing Information";
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.HostLicensingWorkspace);
         this.Name = "HostLicensingView";
         this.Size = new System.Drawing.Size(590, 366);
         this.Load += new System.EventHandler(this.HostLicensingView_Load);
         this.ResumeLayout(false);

      }

      #endregion

      private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace HostLicensingWorkspace;
   }
}
