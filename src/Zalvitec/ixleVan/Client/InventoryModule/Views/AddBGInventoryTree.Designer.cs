namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    using System.ComponentModel;

    public partial class AddBGInventoryTree
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.treeInventory)).BeginInit();
            this.panelConnectionFailed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnectionFailed)).BeginInit();
            this.panelPartialLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPartialLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBarManagerInventoryDirectory)).BeginInit();
            this.SuspendLayout();
            this.toolBarManagerInventoryDirectory.SetContextMenuUltra(this.treeInventory, "ContextMenuPopupMenuTool");
            this.toolBarManagerInventoryDirectory.MenuSettings.ForceSerialization = true;
            this.toolBarManagerInventoryDirectory.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            this.toolBarManagerInventoryDirectory.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AddBGInventoryTree";
            ((System.ComponentModel.ISupportInitialize)(this.treeInventory)).EndInit();
            this.panelConnectionFailed.ResumeLayout(false);
            this.panelConnectionFailed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnectionFailed)).EndInit();
            this.panelPartialLoading.ResumeLayout(false);
            this.panelPartialLoading.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPartialLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBarManagerInventoryDirectory)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
