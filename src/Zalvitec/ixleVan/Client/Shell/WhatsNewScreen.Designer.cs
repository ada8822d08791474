using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.Common;

namespace Zalvitec.ixleVan.Client.Shell
{
    partial class WhatsNewScreen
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
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WhatsNewScreen));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            labelText60 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            labelWhatsNew = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            labelVersion60 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            label601 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            labelText601 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.SuspendLayout();
            // 
            // labelText60
            // 
            appearance26.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            this.labelText60.Appearance = appearance26;
            this.labelText60.Font = new System.Drawing.Font("Trebuchet MS", 9F);
            this.labelText60.Location = new System.Drawing.Point(27, 108);
            this.labelText60.Name = "labelText60";
            this.labelText60.Size = new System.Drawing.Size(567, 144);
            this.labelText60.TabIndex = 0;
            this.labelText60.Text = resources.GetString("labelText60.Text");
            this.labelText60.Click += new System.EventHandler(this.label_Click);
            // 
            // labelWhatsNew
            // 
            this.labelWhatsNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.Transparent;
            appearance2.ForeColor = System.Drawing.Color.White;
            this.labelWhatsNew.Appearance = appearance2;
            this.labelWhatsNew.AutoSize = true;
            this.labelWhatsNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F);
            this.labelWhatsNew.Location = new System.Drawing.Point(372, 21);
            this.labelWhatsNew.Name = "labelWhatsNew";
            this.labelWhatsNew.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelWhatsNew.Size = new System.Drawing.Size(203, 44);
            this.labelWhatsNew.TabIndex = 1;
            this.labelWhatsNew.Text = "What\'s New";
            // 
            // labelVersion60
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            this.labelVersion60.Appearance = appearance3;
            this.labelVersion60.AutoSize = true;
            this.labelVersion60.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelVersion60.Location = new System.Drawing.Point(27, 90);
            this.labelVersion60.Name = "labelVersion60";
            this.labelVersion60.Size = new System.Drawing.Size(80, 17);
            this.labelVersion60.TabIndex = 2;
            this.labelVersion60.Text = "ixleVan 6.0";
            // 
            // label601
            // 
            appearance5.BackColor = System.Drawing.Color.Transparent;
            this.label601.Appearance = appearance5;
            this.label601.AutoSize = true;
            this.label601.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this.label601.Location = new System.Drawing.Point(27, 257);
            this.label601.Name = "label601";
            this.label601.Size = new System.Drawing.Size(93, 17);
            this.label601.TabIndex = 3;
            this.label601.Text = "ixleVan 6.0.1";
            // 
            // labelText601
            // 
            appearance25.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            this.labelText601.Appearance = appearance25;
            this.labelText601.Font = new System.Drawing.Font("Trebuchet MS", 9F);
            this.labelText601.Location = new System.Drawing.Point(27, 274);
            this.labelText601.Name = "labelText601";
            this.labelText601.Size = new System.Drawing.Size(567, 90);
            this.labelText601.TabIndex = 4;
            this.labelText601.Text = resources.GetString("labelText601.Text");
            // 
            // WhatsNewScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(600, 376);
            this.Controls.Add(this.labelText601);
            this.Controls.Add(this.label601);
            this.Controls.Add(this.labelVersion60);
            this.Controls.Add(this.labelWhatsNew);
            this.Controls.Add(this.labelText60);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WhatsNewScreen";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WhatsNewScreen";
            this.Click += new System.EventHandler(this.WhatsNewScreen_Click);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.Label labelText60;
        private Zalvitec.Windows.Forms.Controls.Label labelWhatsNew;
        private Zalvitec.Windows.Forms.Controls.Label labelVersion60;
        private Zalvitec.Windows.Forms.Controls.Label label601;
        private Zalvitec.Windows.Forms.Controls.Label labelText601;
    }
}
