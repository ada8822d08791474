using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.Shell
{
    partial class WorkspaceContainer 
    {     
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.DockWorkspace = new Zalvitec.ixleVan.Client.Common.CustomWorkspaces.DockingWorkspace(this.components);
            this._WorkspaceContainerUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._WorkspaceContainerUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._WorkspaceContainerUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._WorkspaceContainerUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._WorkspaceContainerAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            ((System.ComponentModel.ISupportInitialize)(this.DockWorkspace)).BeginInit();
            this.SuspendLayout();
            // 
            // DockWorkspace
            // 
            this.DockWorkspace.HostControl = this;
            this.DockWorkspace.LayoutStyle = Infragistics.Win.UltraWinDock.DockAreaLayoutStyle.FillContainer;
            // 
            // _WorkspaceContainerUnpinnedTabAreaLeft
            // 
            this._WorkspaceContainerUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._WorkspaceContainerUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._WorkspaceContainerUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 0);
            this._WorkspaceContainerUnpinnedTabAreaLeft.Name = "_WorkspaceContainerUnpinnedTabAreaLeft";
            this._WorkspaceContainerUnpinnedTabAreaLeft.Owner = this.DockWorkspace;
            this._WorkspaceContainerUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 150);
            this._WorkspaceContainerUnpinnedTabAreaLeft.TabIndex = 0;
            // 
            // _WorkspaceContainerUnpinnedTabAreaRight
            // 
            this._WorkspaceContainerUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._WorkspaceContainerUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._WorkspaceContainerUnpinnedTabAreaRight.Location = new System.Drawing.Point(150, 0);
            this._WorkspaceContainerUnpinnedTabAreaRight.Name = "_WorkspaceContainerUnpinnedTabAreaRight";
            this._WorkspaceContainerUnpinnedTabAreaRight.Owner = this.DockWorkspace;
            this._WorkspaceContainerUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 150);
            this._WorkspaceContainerUnpinnedTabAreaRight.TabIndex = 1;
            // 
            // _WorkspaceContainerUnpinnedTabAreaTop
            // 
            this._WorkspaceContainerUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._WorkspaceContainerUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._WorkspaceContainerUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 0);
            this._WorkspaceContainerUnpinnedTabAreaTop.Name = "_WorkspaceContainerUnpinnedTabAreaTop";
            this._WorkspaceContainerUnpinnedTabAreaTop.Owner = this.DockWorkspace;
            this._WorkspaceContainerUnpinnedTabAreaTop.Size = new System.Drawing.Size(150, 0);
            this._WorkspaceContainerUnpinnedTabAreaTop.TabIndex = 2;
            // 
            // _WorkspaceContainerUnpinnedTabAreaBottom
            // 
            this._WorkspaceContainerUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._WorkspaceContainerUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._WorkspaceContainerUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 150);
            this._WorkspaceContainerUnpinnedTabAreaBottom.Name = "_WorkspaceContainerUnpinnedTabAreaBottom";
            this._WorkspaceContainerUnpinnedTabAreaBottom.Owner = this.DockWorkspace;
            this._WorkspaceContainerUnpinnedTabAreaBottom.Size = new System.Drawing.Size(150, 0);
            this._WorkspaceContainerUnpinnedTabAreaBottom.TabIndex = 3;
            // 
            // _WorkspaceContainerAutoHideControl
            // 
            this._WorkspaceContainerAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._WorkspaceContainerAutoHideControl.Location = new System.Drawing.Point(0, 0);
            this._WorkspaceContainerAutoHideControl.Name = "_WorkspaceContainerAutoHideControl";
            this._WorkspaceContainerAutoHideControl.Owner = this.DockWorkspace;
            this._WorkspaceContainerAutoHideControl.Size = new System.Drawing.Size(0, 0);
            this._WorkspaceContainerAutoHideControl.TabIndex = 4;
            // 
            // WorkspaceContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add((System.Windows.Forms.Control)this._WorkspaceContainerAutoHideControl);
            this.Controls.Add((System.Windows.Forms.Control)this._WorkspaceContainerUnpinnedTabAreaTop);
            this.Controls.Add((System.Windows.Forms.Control)this._WorkspaceContainerUnpinnedTabAreaBottom);
            this.Controls.Add((System.Windows.Forms.Control)this._WorkspaceContainerUnpinnedTabAreaLeft);
            this.Controls.Add((System.Windows.Forms.Control)this._WorkspaceContainerUnpinnedTabAreaRight);
            this.Name = "WorkspaceContainer";
            ((System.ComponentModel.ISupportInitialize)(this.DockWorkspace)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public Common.CustomWorkspaces.DockingWorkspace DockWorkspace;
        public Infragistics.Win.UltraWinDock.AutoHideControl _WorkspaceContainerAutoHideControl;
        public Infragistics.Win.UltraWinDock.UnpinnedTabArea _WorkspaceContainerUnpinnedTabAreaTop;
        public Infragistics.Win.UltraWinDock.UnpinnedTabArea _WorkspaceContainerUnpinnedTabAreaBottom;
        public Infragistics.Win.UltraWinDock.UnpinnedTabArea _WorkspaceContainerUnpinnedTabAreaLeft;
        public Infragistics.Win.UltraWinDock.UnpinnedTabArea _WorkspaceContainerUnpinnedTabAreaRight;
    }
}
