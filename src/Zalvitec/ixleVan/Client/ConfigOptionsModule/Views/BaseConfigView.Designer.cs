namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Views
{
    partial class BaseConfigView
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseConfigView));
            this.basePanel = new System.Windows.Forms.Panel();
            this.viewHeader = new Zalvitec.Windows.Forms.Wizard.Header();
            this.SuspendLayout();
            // 
            // basePanel
            // 
            this.basePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.basePanel.Location = new System.Drawing.Point(0, 52);
            this.basePanel.Name = "basePanel";
            this.basePanel.Size = new System.Drawing.Size(647, 409);
            this.basePanel.TabIndex = 7;
            // 
            // viewHeader
            // 
            this.viewHeader.BackColor = System.Drawing.SystemColors.Window;
            this.viewHeader.BackgroundImage = global::Zalvitec.ixleVan.Client.ConfigOptionsModule.Properties.Resources.Background;
            this.viewHeader.CausesValidation = false;
            this.viewHeader.Description = "Description";
            this.viewHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.viewHeader.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.viewHeader.Image = ((System.Drawing.Image)(resources.GetObject("viewHeader.Image")));
            this.viewHeader.Location = new System.Drawing.Point(0, 0);
            this.viewHeader.Name = "viewHeader";
            this.viewHeader.Padding = new System.Windows.Forms.Padding(8, 6, 4, 4);
            this.viewHeader.PageCount = "";
            this.viewHeader.Size = new System.Drawing.Size(647, 52);
            this.viewHeader.TabIndex = 6;
            this.viewHeader.Title = "Title";
            // 
            // BaseConfigView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.basePanel);
            this.Controls.Add(this.viewHeader);
            this.Name = "BaseConfigView";
            this.Size = new System.Drawing.Size(647, 461);
            this.ResumeLayout(false);

        }

        #endregion

        protected Zalvitec.Windows.Forms.Wizard.Header viewHeader;
        public System.Windows.Forms.Panel basePanel;

    }
}
