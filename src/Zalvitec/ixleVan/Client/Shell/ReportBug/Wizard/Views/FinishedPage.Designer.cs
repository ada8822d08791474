using Zalvitec.ixleVan.Facade.BugReport;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Dialogs;

namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.Views
{
    partial class FinishedPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private WaitPanel Waiter;
        private LinkLabel OutputLocationLinkLabel;
        private Panel ResultPanel;
        private Label DescriptionLabel;
        private Label HeaderLabel;
        private GroupBox GroupBox;
        private Panel WaitPanel;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.Waiter = new WaitPanel();
            this.OutputLocationLinkLabel = new LinkLabel(this.components);
            this.ResultPanel = new Panel(this.components);
            this.HeaderLabel = new Label(this.components);
            this.DescriptionLabel = new Label(this.components);
            this.GroupBox = new GroupBox(this.components);
            this.WaitPanel = new Panel(this.components);
            this.ResultPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
            this.GroupBox.SuspendLayout();
            this.WaitPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Waiter
            // 
            this.Waiter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Waiter.Location = new System.Drawing.Point(0, 0);
            this.Waiter.Name = "Waiter";
            this.Waiter.Size = new System.Drawing.Size(369, 205);
            this.Waiter.TabIndex = 0;
            // 
            // OutputLocationLinkLabel
            // 
            this.OutputLocationLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance1.FontData.BoldAsString = "False";
            appearance1.FontData.ItalicAsString = "False";
            appearance1.FontData.Name = "Microsoft Sans Serif";
            appearance1.FontData.SizeInPoints = 8.25F;
            appearance1.FontData.StrikeoutAsString = "False";
            appearance1.FontData.UnderlineAsString = "False";
            this.OutputLocationLinkLabel.Appearance = appearance1;
            this.OutputLocationLinkLabel.Location = new System.Drawing.Point(3, 94);
            this.OutputLocationLinkLabel.Name = "OutputLocationLinkLabel";
            this.OutputLocationLinkLabel.Size = new System.Drawing.Size(363, 108);
            this.OutputLocationLinkLabel.TabIndex = 1;
            this.OutputLocationLinkLabel.TabStop = true;
            this.OutputLocationLinkLabel.Value = "File Location: <a href=\"\">{0}</a>";
            // 
            // ResultPanel
            // 
            this.ResultPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ResultPanel.Controls.Add(this.DescriptionLabel);
            this.ResultPanel.Controls.Add(this.HeaderLabel);
            this.ResultPanel.Controls.Add(this.OutputLocationLinkLabel);
            this.ResultPanel.Location = new System.Drawing.Point(6, 3);
            this.ResultPanel.Name = "ResultPanel";
            this.ResultPanel.Size = new System.Drawing.Size(369, 205);
            this.ResultPanel.TabIndex = 2;
            // 
            // HeaderLabel
            // 
            this.HeaderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HeaderLabel.Location = new System.Drawing.Point(3, 3);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new System.Drawing.Size(167, 23);
            this.HeaderLabel.TabIndex = 2;
            this.HeaderLabel.Text = "Report Created!";
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.DescriptionLabel.Location = new System.Drawing.Point(3, 32);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(363, 56);
            this.DescriptionLabel.TabIndex = 3;
            this.DescriptionLabel.Text = "ixleVan has created the diagnostic file at the location specified below. This fil" +
                "e would help us diagnose and solve your problem more efficiently. Please attach" +
                " the file to your support request.";
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.WaitPanel);
            this.GroupBox.Controls.Add(this.ResultPanel);
            this.GroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GroupBox.Location = new System.Drawing.Point(0, 0);
            this.GroupBox.Name = "GroupBox";
            this.GroupBox.Size = new System.Drawing.Size(381, 214);
            this.GroupBox.TabIndex = 3;
            // 
            // WaitPanel
            // 
            this.WaitPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.WaitPanel.Controls.Add(this.Waiter);
            this.WaitPanel.Location = new System.Drawing.Point(6, 3);
            this.WaitPanel.Name = "WaitPanel";
            this.WaitPanel.Size = new System.Drawing.Size(369, 205);
            this.WaitPanel.TabIndex = 4;
            // 
            // FinishedPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GroupBox);
            this.Name = "FinishedPage";
            this.Size = new System.Drawing.Size(381, 214);
            this.ResultPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.WaitPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
