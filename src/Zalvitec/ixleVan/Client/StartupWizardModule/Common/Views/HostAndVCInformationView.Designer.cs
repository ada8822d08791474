namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Views
{
   partial class HostAndVCInformationView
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
         this.components = new System.ComponentModel.Container();
         this.WorkspaceVCList = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
         this.WorkspaceHostList = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
         this.panel1 = new System.Windows.Forms.Panel();
         this.groupBoxVcList = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
         this.panel2 = new System.Windows.Forms.Panel();
         this.groupBoxHostList = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
         this.panel1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.groupBoxVcList)).BeginInit();
         this.groupBoxVcList.SuspendLayout();
         this.panel2.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.groupBoxHostList)).BeginInit();
         this.groupBoxHostList.SuspendLayout();
         this.SuspendLayout();
         // 
         // WorkspaceVCList
         // 
         this.WorkspaceVCList.Dock = System.Windows.Forms.DockStyle.Fill;
         this.WorkspaceVCList.Location = new System.Drawing.Point(7, 16);
         this.WorkspaceVCList.Name = "WorkspaceVCList";
         this.WorkspaceVCList.Size = new System.Drawing.Size(648, 177);
         this.WorkspaceVCList.TabIndex = 4;
         // 
         // WorkspaceHostList
         // 
         this.WorkspaceHostList.Dock = System.Windows.Forms.DockStyle.Fill;
         this.WorkspaceHostList.Location = new System.Drawing.Point(7, 16);
         this.WorkspaceHostList.Name = "WorkspaceHostList";
         this.WorkspaceHostList.Size = new System.Drawing.Size(648, 225);
         this.WorkspaceHostList.TabIndex = 5;
         // 
         // panel1
         // 
         this.panel1.Controls.Add(this.groupBoxVcList);
         this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
         this.panel1.Location = new System.Drawing.Point(0, 0);
         this.panel1.Name = "panel1";
         this.panel1.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
         this.panel1.Size = new System.Drawing.Size(670, 200);
         this.panel1.TabIndex = 6;
         // 
         // groupBoxVcList
         // 
         this.groupBoxVcList.ContentPadding.Bottom = 4;
         this.groupBoxVcList.ContentPadding.Left = 4;
         this.groupBoxVcList.ContentPadding.Right = 4;
         this.groupBoxVcList.Controls.Add(this.WorkspaceVCList);
         this.groupBoxVcList.Dock = System.Windows.Forms.DockStyle.Fill;
         this.groupBoxVcList.Location = new System.Drawing.Point(4, 0);
         this.groupBoxVcList.Name = "groupBoxVcList";
         this.groupBoxVcList.Size = new System.Drawing.Size(662, 200);
         this.groupBoxVcList.TabIndex = 5;
         this.groupBoxVcList.Text = "groupBox1";
         // 
         // panel2
         // 
         this.panel2.Controls.Add(this.groupBoxHostList);
         this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
         this.panel2.Location = new System.Drawing.Point(0, 200);
         this.panel2.Name = "panel2";
         this.panel2.Padding = new System.Windows.Forms.Padding(4, 0, 4, 2);
         this.panel2.Size = new System.Drawing.Size(670, 250);
         this.panel2.TabIndex = 7;
         // 
         // groupBoxHostList
         // 
         this.groupBoxHostList.ContentPadding.Bottom = 4;
         this.groupBoxHostList.ContentPadding.Left = 4;
         this.groupBoxHostList.ContentPadding.Right = 4;
         this.groupBoxHostList.Controls.Add(this.WorkspaceHostList);
         this.groupBoxHostList.Dock = System.Windows.Forms.DockStyle.Fill;
         this.groupBoxHostList.Location = new System.Drawing.Point(4, 0);
         this.groupBoxHostList.Name = "groupBoxHostList";
         this.groupBoxHostList.Size = new System.Drawing.Size(662, 248);
         this.groupBoxHostList.TabIndex = 6;
         this.groupBoxHostList.Text = "groupBox1";
         // 
         // HostAndVCInformationView
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.panel2);
         this.Controls.Add(this.panel1);
         this.Name = "HostAndVCInformationView";
         this.Size = new System.Drawing.Size(670, 450);
         this.panel1.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.groupBoxVcList)).EndInit();
         this.groupBoxVcList.ResumeLayout(false);
         this.panel2.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.groupBoxHostList)).EndInit();
         this.groupBoxHostList.ResumeLayout(false);
         this.ResumeLayout(false);

      }

      #endregion

      private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace WorkspaceVCList;
      private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace WorkspaceHostList;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Panel panel2;
      private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxHostList;
      private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxVcList;
   }
}
