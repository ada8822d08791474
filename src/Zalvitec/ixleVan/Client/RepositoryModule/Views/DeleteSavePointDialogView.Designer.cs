using Zalvitec.ixleVan.Client.RepositoryModule.Controls;

using Zalvitec.ixleVan.Localization.Properties;

using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views {
    partial class DeleteSavePointDialogView {

        #region INITIALIZE COMPONENTS
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.ProgressBarStatus = new Zalvitec.Windows.Forms.Controls.ProgressBar(this.components);
            this.gridSavePoint = new Zalvitec.ixleVan.Client.RepositoryModule.Controls.GridSavePoint();
            this.LabelStatusMessage = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cbConfirmRemoveDDBStorageUnit = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
            this.GroupBox.SuspendLayout();
            this.Buttons.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbConfirmRemoveDDBStorageUnit)).BeginInit();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.tableLayoutPanel1);
            this.GroupBox.Controls.Add(this.gridSavePoint);
            this.GroupBox.Location = new System.Drawing.Point(0, 64);
            this.GroupBox.Size = new System.Drawing.Size(686, 288);
            // 
            // Header
            // 
            this.Header.Description = "Please confirm that you wish to delete the following savepoints.";
            this.Header.Size = new System.Drawing.Size(686, 64);
            this.Header.Title = "Delete Savepoints";
            // 
            // Buttons
            // 
            this.Buttons.Controls.Add(this.cbConfirmRemoveDDBStorageUnit);
            this.Buttons.Location = new System.Drawing.Point(0, 352);
            this.Buttons.Size = new System.Drawing.Size(686, 48);
            this.Buttons.Controls.SetChildIndex(this.cbConfirmRemoveDDBStorageUnit, 0);
            // 
            // buttonOK
            // 
            this.buttonOK.Click += new System.EventHandler(this.ButtonDelete_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // ProgressBarStatus
            // 
            this.ProgressBarStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgressBarStatus.Location = new System.Drawing.Point(266, 3);
            this.ProgressBarStatus.Name = "ProgressBarStatus";
            this.ProgressBarStatus.Size = new System.Drawing.Size(415, 22);
            this.ProgressBarStatus.TabIndex = 5;
            this.ProgressBarStatus.Text = "[Formatted]";
            // 
            // gridSavePoint
            // 
            this.gridSavePoint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSavePoint.FilteredType = Zalvitec.ixleVan.Client.RepositoryModule.Controls.GridSavePoint.FilterType.None;
            this.gridSavePoint.GroupByBoxHidden = false;
            this.gridSavePoint.HideRowSelection = false;
            this.gridSavePoint.Location = new System.Drawing.Point(1, 0);
            this.gridSavePoint.Name = "gridSavePoint";
            this.gridSavePoint.Size = new System.Drawing.Size(684, 287);
            this.gridSavePoint.TabIndex = 0;
            // 
            // LabelStatusMessage
            // 
            this.LabelStatusMessage.AutoSize = true;
            this.LabelStatusMessage.Location = new System.Drawing.Point(3, 5);
            this.LabelStatusMessage.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.LabelStatusMessage.Name = "LabelStatusMessage";
            this.LabelStatusMessage.Size = new System.Drawing.Size(257, 14);
            this.LabelStatusMessage.TabIndex = 4;
            this.LabelStatusMessage.Text = "Status: {0}    Total: {1}  Processed: {2}  Errored: {3}";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.ProgressBarStatus, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.LabelStatusMessage, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(1, 259);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(684, 28);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // cbConfirmRemoveDDBStorageUnit
            // 
            this.cbConfirmRemoveDDBStorageUnit.BackColor = System.Drawing.Color.Transparent;
            this.cbConfirmRemoveDDBStorageUnit.BackColorInternal = System.Drawing.Color.Transparent;
            this.cbConfirmRemoveDDBStorageUnit.Location = new System.Drawing.Point(19, 10);
            this.cbConfirmRemoveDDBStorageUnit.Name = "cbConfirmRemoveDDBStorageUnit";
            this.cbConfirmRemoveDDBStorageUnit.Size = new System.Drawing.Size(330, 30);
            this.cbConfirmRemoveDDBStorageUnit.TabIndex = 9;
            this.cbConfirmRemoveDDBStorageUnit.Text = "Delete DD Boost Storage Unit";
            this.cbConfirmRemoveDDBStorageUnit.Visible = false;

            // 
            // DeleteSavePointDialogView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DeleteSavePointDialogView";
            this.Size = new System.Drawing.Size(686, 400);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.Buttons.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbConfirmRemoveDDBStorageUnit)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion INITIALIZE COMPONENTS
        #region Control Declarations
        private System.ComponentModel.IContainer components;
        private GridSavePoint gridSavePoint;
        private Label LabelStatusMessage;
        private ProgressBar ProgressBarStatus;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Checkbox cbConfirmRemoveDDBStorageUnit;
        #endregion Control Declarations
    }
}
