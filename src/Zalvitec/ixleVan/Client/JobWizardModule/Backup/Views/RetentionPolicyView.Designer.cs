namespace Zalvitec.ixleVan.Client.JobWizardModule.Backup.Views
{
    partial class RetentionPolicyView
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox( this.components  );
            this.grpOptions = new Zalvitec.Windows.Forms.Controls.GroupBox( this.components  );
            this.lblDiffMinMaxSavepoints = new Zalvitec.Windows.Forms.Controls.Label( this.components  );
            this.numThresholdSize = new Zalvitec.Windows.Forms.Controls.NumericUpDown( this.components  );
            this.lblThresholdSizeTitle = new Zalvitec.Windows.Forms.Controls.Label( this.components  );
            this.lblThresholdCountDescription = new Zalvitec.Windows.Forms.Controls.Label( this.components  );
            this.numThresholdCount = new Zalvitec.Windows.Forms.Controls.NumericUpDown( this.components  );
            this.lblThresholdSizeDescription = new Zalvitec.Windows.Forms.Controls.Label( this.components  );
            this.lblThresholdCountTitle = new Zalvitec.Windows.Forms.Controls.Label( this.components  );
            this.lblDifferentialDesc = new Zalvitec.Windows.Forms.Controls.Label( this.components  );
            this.lblIncrementalDesc = new Zalvitec.Windows.Forms.Controls.Label( this.components  );
            this.label1 = new Zalvitec.Windows.Forms.Controls.Label( this.components  );
            this.radiobtnDifferential = new Zalvitec.Windows.Forms.Controls.RadioButton( this.components  );
            this.radiobtnIncremental = new Zalvitec.Windows.Forms.Controls.RadioButton( this.components  );
            this.radiobtnNone = new Zalvitec.Windows.Forms.Controls.RadioButton( this.components  );
            this.groupBox3 = new Zalvitec.Windows.Forms.Controls.GroupBox( this.components  );
            this.label9 = new Zalvitec.Windows.Forms.Controls.Label( this.components  );
            this.numSavepointCount = new Zalvitec.Windows.Forms.Controls.NumericUpDown( this.components  );
            this.label8 = new Zalvitec.Windows.Forms.Controls.Label( this.components  );
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpOptions)).BeginInit();
            this.grpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSavepointCount)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.grpOptions);
            this.groupBox1.Controls.Add(this.lblDifferentialDesc);
            this.groupBox1.Controls.Add(this.lblIncrementalDesc);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.radiobtnDifferential);
            this.groupBox1.Controls.Add(this.radiobtnIncremental);
            this.groupBox1.Controls.Add(this.radiobtnNone);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 70);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(590, 310);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.Text = "Space Saving Technology";
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.lblDiffMinMaxSavepoints);
            this.grpOptions.Controls.Add(this.numThresholdSize);
            this.grpOptions.Controls.Add(this.lblThresholdSizeTitle);
            this.grpOptions.Controls.Add(this.lblThresholdCountDescription);
            this.grpOptions.Controls.Add(this.numThresholdCount);
            this.grpOptions.Controls.Add(this.lblThresholdSizeDescription);
            this.grpOptions.Controls.Add(this.lblThresholdCountTitle);
            this.grpOptions.Location = new System.Drawing.Point( 42, 126 );
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(492, 149);
            this.grpOptions.TabIndex = 5;
            this.grpOptions.Text = "Options";
            this.grpOptions.Visible = false;
            // 
            // lblDiffMinMaxSavepoints
            // 
            appearance1.ForeColor = System.Drawing.Color.DimGray;
            this.lblDiffMinMaxSavepoints.Appearance = appearance1;
            this.lblDiffMinMaxSavepoints.AutoSize = true;
            this.lblDiffMinMaxSavepoints.Location = new System.Drawing.Point( 19, 65 );
            this.lblDiffMinMaxSavepoints.Name = "lblDiffMinMaxSavepoints";
            this.lblDiffMinMaxSavepoints.Size = new System.Drawing.Size(336, 14);
            this.lblDiffMinMaxSavepoints.TabIndex = 18;
            this.lblDiffMinMaxSavepoints.Text = "The minimum number of savepoints is {0} and the maximum is {1}.";
            // 
            // numThresholdSize
            // 
            this.numThresholdSize.Location = new System.Drawing.Point( 22, 110 );
            this.numThresholdSize.Minimum = new decimal(new int[] {1,0,0,0});
            this.numThresholdSize.Name = "numThresholdSize";
            this.numThresholdSize.Size = new System.Drawing.Size(50, 20);
            this.numThresholdSize.TabIndex = 10;
            this.numThresholdSize.Value = new decimal(new int[] {50,0,0,0});
            // 
            // lblThresholdSizeTitle
            // 
            this.lblThresholdSizeTitle.AutoSize = true;
            this.lblThresholdSizeTitle.Location = new System.Drawing.Point( 19, 91 );
            this.lblThresholdSizeTitle.Name = "lblThresholdSizeTitle";
            this.lblThresholdSizeTitle.Size = new System.Drawing.Size(80, 14);
            this.lblThresholdSizeTitle.TabIndex = 9;
            this.lblThresholdSizeTitle.Text = "&Threshold Size";
            // 
            // lblThresholdCountDescription
            // 
            this.lblThresholdCountDescription.AutoSize = true;
            this.lblThresholdCountDescription.Location = new System.Drawing.Point( 78, 40 );
            this.lblThresholdCountDescription.Name = "lblThresholdCountDescription";
            this.lblThresholdCountDescription.Size = new System.Drawing.Size(361, 14);
            this.lblThresholdCountDescription.TabIndex = 8;
            this.lblThresholdCountDescription.Text = "The number of {0} savepoints to create before performing a full backup.";
            // 
            // numThresholdCount
            // 
            this.numThresholdCount.Location = new System.Drawing.Point( 22, 38 );
            this.numThresholdCount.Minimum = new decimal(new int[] {1,0,0,0});
            this.numThresholdCount.Name = "numThresholdCount";
            this.numThresholdCount.Size = new System.Drawing.Size(50, 20);
            this.numThresholdCount.TabIndex = 7;
            this.numThresholdCount.Value = new decimal(new int[] {6,0,0,0});
            this.numThresholdCount.ValueChanged += new System.EventHandler(this.numThresholdCount_ValueChanged);
            // 
            // lblThresholdSizeDescription
            // 
            this.lblThresholdSizeDescription.Location = new System.Drawing.Point( 78, 108 );
            this.lblThresholdSizeDescription.Name = "lblThresholdSizeDescription";
            this.lblThresholdSizeDescription.Size = new System.Drawing.Size(407, 31);
            this.lblThresholdSizeDescription.TabIndex = 11;
            this.lblThresholdSizeDescription.Text = "The size to allow as a percentage of the virtual machine hard disk file before pe" +
                "rforming a full backup.";
            // 
            // lblThresholdCountTitle
            // 
            this.lblThresholdCountTitle.AutoSize = true;
            this.lblThresholdCountTitle.Location = new System.Drawing.Point( 19, 19 );
            this.lblThresholdCountTitle.Name = "lblThresholdCountTitle";
            this.lblThresholdCountTitle.Size = new System.Drawing.Size(88, 14);
            this.lblThresholdCountTitle.TabIndex = 6;
            this.lblThresholdCountTitle.Text = "Threshold &Count";
            // 
            // lblDifferentialDesc
            // 
            appearance2.ForeColor = System.Drawing.Color.DimGray;
            this.lblDifferentialDesc.Appearance = appearance2;
            this.lblDifferentialDesc.Location = new System.Drawing.Point( 41, 107 );
            this.lblDifferentialDesc.Name = "lblDifferentialDesc";
            this.lblDifferentialDesc.Size = new System.Drawing.Size(570, 30);
            this.lblDifferentialDesc.TabIndex = 17;
            this.lblDifferentialDesc.Text = "Perform a differential backup unless the count threshold or the size threshold ha" +
                "s been exceeded.";
            // 
            // lblIncrementalDesc
            // 
            appearance3.ForeColor = System.Drawing.Color.DimGray;
            this.lblIncrementalDesc.Appearance = appearance3;
            this.lblIncrementalDesc.AutoSize = true;
            this.lblIncrementalDesc.Location = new System.Drawing.Point( 41, 72 );
            this.lblIncrementalDesc.Name = "lblIncrementalDesc";
            this.lblIncrementalDesc.Size = new System.Drawing.Size(570, 14);
            this.lblIncrementalDesc.TabIndex = 15;
            this.lblIncrementalDesc.Text = "Perform an incremental backup unless the threshold count has been exceeded.";
            // 
            // label1
            // 
            appearance4.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Appearance = appearance4;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 41, 37 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(236, 14);
            this.label1.TabIndex = 13;
            this.label1.Text = "Perform a full backup each time this job is run.";
            // 
            // radiobtnDifferential
            // 
            this.radiobtnDifferential.AutoSize = true;
            this.radiobtnDifferential.Location = new System.Drawing.Point( 22, 89 );
            this.radiobtnDifferential.Name = "radiobtnDifferential";
            this.radiobtnDifferential.Size = new System.Drawing.Size(75, 17);
            this.radiobtnDifferential.TabIndex = 16;
            this.radiobtnDifferential.Text = "&Differential";
            this.radiobtnDifferential.UseVisualStyleBackColor = true;
            this.radiobtnDifferential.Click += new System.EventHandler(this.radioBtn_Clicked);
            // 
            // radiobtnIncremental
            // 
            this.radiobtnIncremental.AutoSize = true;
            this.radiobtnIncremental.Location = new System.Drawing.Point( 22, 54 );
            this.radiobtnIncremental.Name = "radiobtnIncremental";
            this.radiobtnIncremental.Size = new System.Drawing.Size(80, 17);
            this.radiobtnIncremental.TabIndex = 14;
            this.radiobtnIncremental.Text = "&Incremental";
            this.radiobtnIncremental.UseVisualStyleBackColor = true;
            this.radiobtnIncremental.Click += new System.EventHandler(this.radioBtn_Clicked);
            // 
            // radiobtnNone
            // 
            this.radiobtnNone.AutoSize = true;
            this.radiobtnNone.Checked = true;
            this.radiobtnNone.Location = new System.Drawing.Point( 22, 19 );
            this.radiobtnNone.Name = "radiobtnNone";
            this.radiobtnNone.Size = new System.Drawing.Size(51, 17);
            this.radiobtnNone.TabIndex = 12;
            this.radiobtnNone.TabStop = true;
            this.radiobtnNone.Text = "N&one";
            this.radiobtnNone.UseVisualStyleBackColor = true;
            this.radiobtnNone.Click += new System.EventHandler(this.radioBtn_Clicked);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.numSavepointCount);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(590, 70);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.Text = "Retention Policy";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point( 78, 37 );
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(278, 14);
            this.label9.TabIndex = 3;
            this.label9.Text = "The minimum number of savepoints that will be stored.";
            // 
            // numSavepointCount
            // 
            this.numSavepointCount.Location = new System.Drawing.Point( 22, 35 );
            this.numSavepointCount.Minimum = new decimal(new int[] {1,0,0,0});
            this.numSavepointCount.Name = "numSavepointCount";
            this.numSavepointCount.Size = new System.Drawing.Size(50, 20);
            this.numSavepointCount.TabIndex = 2;
            this.numSavepointCount.Value = new decimal(new int[] {7,0,0,0});
            this.numSavepointCount.ValueChanged += new System.EventHandler(this.numSavepointCount_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point( 19, 19 );
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(88, 14);
            this.label8.TabIndex = 1;
            this.label8.Text = "&Savepoint Count";
            // 
            // RetentionPolicyView
            // 
            this.AccessibleDescription = "Specify the retention policy and space saving settings for this job.";
            this.AccessibleName = "Retention Policy Selection";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox3);
            this.Name = "RetentionPolicyView";
            this.Size = new System.Drawing.Size(590, 380);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpOptions)).EndInit();
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThresholdCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSavepointCount)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;
        private Zalvitec.Windows.Forms.Controls.GroupBox grpOptions;
        private Zalvitec.Windows.Forms.Controls.Label lblThresholdSizeDescription;
        private Zalvitec.Windows.Forms.Controls.Label lblThresholdCountTitle;
        private Zalvitec.Windows.Forms.Controls.NumericUpDown numThresholdSize;
        private Zalvitec.Windows.Forms.Controls.NumericUpDown numThresholdCount;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox3;
        private Zalvitec.Windows.Forms.Controls.Label lblThresholdSizeTitle;
        private Zalvitec.Windows.Forms.Controls.Label lblThresholdCountDescription;
        private Zalvitec.Windows.Forms.Controls.NumericUpDown numSavepointCount;
        private Zalvitec.Windows.Forms.Controls.Label label8;
        private Zalvitec.Windows.Forms.Controls.Label label9;
        private Zalvitec.Windows.Forms.Controls.Label lblDiffMinMaxSavepoints;
        private Zalvitec.Windows.Forms.Controls.Label lblIncrementalDesc;
        private Zalvitec.Windows.Forms.Controls.Label label1;
        private Zalvitec.Windows.Forms.Controls.RadioButton radiobtnDifferential;
        private Zalvitec.Windows.Forms.Controls.RadioButton radiobtnIncremental;
        private Zalvitec.Windows.Forms.Controls.RadioButton radiobtnNone;
        private Zalvitec.Windows.Forms.Controls.Label lblDifferentialDesc;
    }
}
