namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Views
{
    partial class ReplTypeSelectView
    {
        private System.ComponentModel.IContainer components;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;
        private Zalvitec.Windows.Forms.Controls.RadioButton radioDiffReplication;
        private Zalvitec.Windows.Forms.Controls.Label label1;
        private Zalvitec.Windows.Forms.Controls.Label label3;
        private Zalvitec.Windows.Forms.Controls.Label label5;
        private Zalvitec.Windows.Forms.Controls.RadioButton radioHybridReplication;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.radioDiffReplication = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.radioHybridReplication = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.label1 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.label3 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.label5 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioDiffReplication);
            this.groupBox1.Controls.Add(this.radioHybridReplication);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(617, 533);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.Text = "Replication Type";
            // 
            // radioDiffReplication
            // 
            this.radioDiffReplication.AutoSize = true;
            this.radioDiffReplication.Checked = true;
            this.radioDiffReplication.Location = new System.Drawing.Point(22, 19);
            this.radioDiffReplication.Name = "radioDiffReplication";
            this.radioDiffReplication.Size = new System.Drawing.Size(131, 17);
            this.radioDiffReplication.TabIndex = 12;
            this.radioDiffReplication.TabStop = true;
            this.radioDiffReplication.Text = "&Differential Replication";
            this.radioDiffReplication.UseVisualStyleBackColor = true;
            this.radioDiffReplication.CheckedChanged += new System.EventHandler(this.RadioDiffReplicationCheckedChanged);
            // 
            // radioHybridReplication
            // 
            this.radioHybridReplication.AutoSize = true;
            this.radioHybridReplication.Location = new System.Drawing.Point(22, 107);
            this.radioHybridReplication.Name = "radioHybridReplication";
            this.radioHybridReplication.Size = new System.Drawing.Size(111, 17);
            this.radioHybridReplication.TabIndex = 14;
            this.radioHybridReplication.Text = "&Hybrid Replication";
            this.radioHybridReplication.UseVisualStyleBackColor = true;
            this.radioHybridReplication.CheckedChanged += new System.EventHandler(this.RadioHybridReplicationCheckedChanged);
            // 
            // label3
            // 
            appearance1.ForeColor = System.Drawing.Color.Gray;
            this.label3.Appearance = appearance1;
            this.label3.Location = new System.Drawing.Point(41, 125);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(500, 64);
            this.label3.TabIndex = 17;
            this.label3.Text = "Uses Zalvitec's differential engine to replicate.";
            // 
            // label5
            // 
            appearance3.ForeColor = System.Drawing.Color.Red;
            this.label5.Appearance = appearance3;
            this.label5.Location = new System.Drawing.Point(22, 180);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(500, 64);
            this.label5.TabIndex = 18;
            this.label5.Text = "";
            // 
            // label1
            // 
            appearance2.ForeColor = System.Drawing.Color.Gray;
            this.label1.Appearance = appearance2;
            this.label1.Location = new System.Drawing.Point(41, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(500, 64);
            this.label1.TabIndex = 15;
            this.label1.Text = "Uses Zalvitec's differential engine to replicate.";
            // 
            // ReplTypeSelectView
            // 
            this.AccessibleDescription = "Please choose the mode to replicate your virtual machine with.";
            this.AccessibleName = "Replication Mode";
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBox1);
            this.Name = "ReplTypeSelectView";
            this.Size = new System.Drawing.Size(617, 533);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
