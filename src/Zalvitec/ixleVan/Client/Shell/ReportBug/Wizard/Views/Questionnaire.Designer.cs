namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.Views
{
    partial class Questionnaire
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            this.pnlQuestionnaire = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.grpBoxFrequency = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.panelFrequencyOthers = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.txtBoxOtherFrequency = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.rbtnOthers = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.rbtnMonthly = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.rbtnWeekly = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.rbtnDaily = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.label3 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.grpBoxReproducible = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.rbtnIntermittent = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.rbtnNotReproducible = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.rbtnYesReproducible = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.label2 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.grpBoxBugDescription = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.textboxDescription = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.label1 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.grpBoxDateTime = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.DateLabel = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.comboCalendar1 = new Zalvitec.Windows.Forms.Controls.ComboCalendar(this.components);
            this.pnlQuestionnaire.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxFrequency)).BeginInit();
            this.grpBoxFrequency.SuspendLayout();
            this.panelFrequencyOthers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBoxOtherFrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxReproducible)).BeginInit();
            this.grpBoxReproducible.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxBugDescription)).BeginInit();
            this.grpBoxBugDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textboxDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxDateTime)).BeginInit();
            this.grpBoxDateTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboCalendar1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlQuestionnaire
            // 
            this.pnlQuestionnaire.Controls.Add(this.grpBoxFrequency);
            this.pnlQuestionnaire.Controls.Add(this.grpBoxReproducible);
            this.pnlQuestionnaire.Controls.Add(this.grpBoxBugDescription);
            this.pnlQuestionnaire.Controls.Add(this.grpBoxDateTime);
            this.pnlQuestionnaire.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlQuestionnaire.Location = new System.Drawing.Point(0, 0);
            this.pnlQuestionnaire.Name = "pnlQuestionnaire";
            this.pnlQuestionnaire.Size = new System.Drawing.Size(488, 474);
            this.pnlQuestionnaire.TabIndex = 3;
            // 
            // grpBoxFrequency
            // 
            this.grpBoxFrequency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxFrequency.Controls.Add(this.panelFrequencyOthers);
            this.grpBoxFrequency.Controls.Add(this.rbtnOthers);
            this.grpBoxFrequency.Controls.Add(this.rbtnMonthly);
            this.grpBoxFrequency.Controls.Add(this.rbtnWeekly);
            this.grpBoxFrequency.Controls.Add(this.rbtnDaily);
            this.grpBoxFrequency.Controls.Add(this.label3);
            this.grpBoxFrequency.Location = new System.Drawing.Point(3, 299);
            this.grpBoxFrequency.Name = "grpBoxFrequency";
            this.grpBoxFrequency.Size = new System.Drawing.Size(482, 161);
            this.grpBoxFrequency.TabIndex = 6;
            // 
            // panelFrequencyOthers
            // 
            this.panelFrequencyOthers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelFrequencyOthers.Controls.Add(this.txtBoxOtherFrequency);
            this.panelFrequencyOthers.Location = new System.Drawing.Point(20, 120);
            this.panelFrequencyOthers.Name = "panelFrequencyOthers";
            this.panelFrequencyOthers.Size = new System.Drawing.Size(456, 32);
            this.panelFrequencyOthers.TabIndex = 5;
            // 
            // txtBoxOtherFrequency
            // 
            this.txtBoxOtherFrequency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBoxOtherFrequency.Enabled = false;
            this.txtBoxOtherFrequency.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxOtherFrequency.Location = new System.Drawing.Point(3, 3);
            this.txtBoxOtherFrequency.Name = "txtBoxOtherFrequency";
            this.txtBoxOtherFrequency.NullText = "Please specify the frequency at which  the bug occurs.";
            appearance1.ForeColor = System.Drawing.Color.Gray;
            this.txtBoxOtherFrequency.NullTextAppearance = appearance1;
            this.txtBoxOtherFrequency.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.txtBoxOtherFrequency.Size = new System.Drawing.Size(450, 21);
            this.txtBoxOtherFrequency.TabIndex = 1;
            // 
            // rbtnOthers
            // 
            this.rbtnOthers.AutoSize = true;
            this.rbtnOthers.Location = new System.Drawing.Point(20, 97);
            this.rbtnOthers.Name = "rbtnOthers";
            this.rbtnOthers.Size = new System.Drawing.Size(51, 17);
            this.rbtnOthers.TabIndex = 4;
            this.rbtnOthers.TabStop = true;
            this.rbtnOthers.Text = "Other";
            this.rbtnOthers.UseVisualStyleBackColor = true;
            // 
            // rbtnMonthly
            // 
            this.rbtnMonthly.AutoSize = true;
            this.rbtnMonthly.Location = new System.Drawing.Point(20, 74);
            this.rbtnMonthly.Name = "rbtnMonthly";
            this.rbtnMonthly.Size = new System.Drawing.Size(112, 17);
            this.rbtnMonthly.TabIndex = 3;
            this.rbtnMonthly.TabStop = true;
            this.rbtnMonthly.Text = "Once every month";
            this.rbtnMonthly.UseVisualStyleBackColor = true;
            // 
            // rbtnWeekly
            // 
            this.rbtnWeekly.AutoSize = true;
            this.rbtnWeekly.Location = new System.Drawing.Point(20, 51);
            this.rbtnWeekly.Name = "rbtnWeekly";
            this.rbtnWeekly.Size = new System.Drawing.Size(109, 17);
            this.rbtnWeekly.TabIndex = 2;
            this.rbtnWeekly.TabStop = true;
            this.rbtnWeekly.Text = "Once every week";
            this.rbtnWeekly.UseVisualStyleBackColor = true;
            // 
            // rbtnDaily
            // 
            this.rbtnDaily.AutoSize = true;
            this.rbtnDaily.Location = new System.Drawing.Point(20, 28);
            this.rbtnDaily.Name = "rbtnDaily";
            this.rbtnDaily.Size = new System.Drawing.Size(100, 17);
            this.rbtnDaily.TabIndex = 1;
            this.rbtnDaily.TabStop = true;
            this.rbtnDaily.Text = "Once every day";
            this.rbtnDaily.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(398, 21);
            this.label3.TabIndex = 0;
            this.label3.Text = "4.  What is the frequency at which this bug occurs ?";
            // 
            // grpBoxReproducible
            // 
            this.grpBoxReproducible.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxReproducible.Controls.Add(this.rbtnIntermittent);
            this.grpBoxReproducible.Controls.Add(this.rbtnNotReproducible);
            this.grpBoxReproducible.Controls.Add(this.rbtnYesReproducible);
            this.grpBoxReproducible.Controls.Add(this.label2);
            this.grpBoxReproducible.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grpBoxReproducible.Location = new System.Drawing.Point(3, 195);
            this.grpBoxReproducible.Name = "grpBoxReproducible";
            this.grpBoxReproducible.Size = new System.Drawing.Size(482, 99);
            this.grpBoxReproducible.TabIndex = 5;
            // 
            // rbtnIntermittent
            // 
            this.rbtnIntermittent.AutoSize = true;
            this.rbtnIntermittent.Location = new System.Drawing.Point(20, 71);
            this.rbtnIntermittent.Name = "rbtnIntermittent";
            this.rbtnIntermittent.Size = new System.Drawing.Size(172, 17);
            this.rbtnIntermittent.TabIndex = 3;
            this.rbtnIntermittent.TabStop = true;
            this.rbtnIntermittent.Text = "Intermittent (Occurs sometimes)";
            this.rbtnIntermittent.UseVisualStyleBackColor = true;
            // 
            // rbtnNotReproducible
            // 
            this.rbtnNotReproducible.AutoSize = true;
            this.rbtnNotReproducible.Location = new System.Drawing.Point(20, 48);
            this.rbtnNotReproducible.Name = "rbtnNotReproducible";
            this.rbtnNotReproducible.Size = new System.Drawing.Size(126, 17);
            this.rbtnNotReproducible.TabIndex = 2;
            this.rbtnNotReproducible.TabStop = true;
            this.rbtnNotReproducible.Text = "No (Not reproducible)";
            this.rbtnNotReproducible.UseVisualStyleBackColor = true;
            // 
            // rbtnYesReproducible
            // 
            this.rbtnYesReproducible.AutoSize = true;
            this.rbtnYesReproducible.Location = new System.Drawing.Point(20, 25);
            this.rbtnYesReproducible.Name = "rbtnYesReproducible";
            this.rbtnYesReproducible.Size = new System.Drawing.Size(229, 17);
            this.rbtnYesReproducible.TabIndex = 1;
            this.rbtnYesReproducible.TabStop = true;
            this.rbtnYesReproducible.Text = "Yes (Reproducible using given set of steps)";
            this.rbtnYesReproducible.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(272, 20);
            this.label2.TabIndex = 0;
            this.label2.Text = "3.  Please tell us if this bug is reproducible ?";
            // 
            // grpBoxBugDescription
            // 
            this.grpBoxBugDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxBugDescription.Controls.Add(this.textboxDescription);
            this.grpBoxBugDescription.Controls.Add(this.label1);
            this.grpBoxBugDescription.Location = new System.Drawing.Point(3, 53);
            this.grpBoxBugDescription.Name = "grpBoxBugDescription";
            this.grpBoxBugDescription.Size = new System.Drawing.Size(482, 137);
            this.grpBoxBugDescription.TabIndex = 4;
            // 
            // textboxDescription
            // 
            this.textboxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textboxDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textboxDescription.Location = new System.Drawing.Point(20, 24);
            this.textboxDescription.Multiline = true;
            this.textboxDescription.Name = "textboxDescription";
            this.textboxDescription.NullText = "Enter the reporting bug details here. Supply steps to reproduce (if possible)";
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.FontData.ItalicAsString = "False";
            appearance2.ForeColor = System.Drawing.Color.Gray;
            this.textboxDescription.NullTextAppearance = appearance2;
            this.textboxDescription.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
            this.textboxDescription.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.textboxDescription.Size = new System.Drawing.Size(456, 107);
            this.textboxDescription.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(263, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "2.  Please supply a detailed bug description ";
            // 
            // grpBoxDateTime
            // 
            this.grpBoxDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxDateTime.Controls.Add(this.DateLabel);
            this.grpBoxDateTime.Controls.Add(this.comboCalendar1);
            this.grpBoxDateTime.Location = new System.Drawing.Point(3, 3);
            this.grpBoxDateTime.Name = "grpBoxDateTime";
            this.grpBoxDateTime.Size = new System.Drawing.Size(482, 44);
            this.grpBoxDateTime.TabIndex = 3;
            // 
            // DateLabel
            // 
            appearance3.TextVAlignAsString = "Middle";
            this.DateLabel.Appearance = appearance3;
            this.DateLabel.Location = new System.Drawing.Point(6, 5);
            this.DateLabel.Name = "DateLabel";
            this.DateLabel.Size = new System.Drawing.Size(164, 23);
            this.DateLabel.TabIndex = 0;
            this.DateLabel.Text = "1.  When did the error happen?";
            // 
            // comboCalendar1
            // 
            this.comboCalendar1.DateButtons.Add(dateButton1);
            this.comboCalendar1.Location = new System.Drawing.Point(176, 7);
            this.comboCalendar1.Name = "comboCalendar1";
            this.comboCalendar1.NonAutoSizeHeight = 21;
            this.comboCalendar1.Size = new System.Drawing.Size(162, 21);
            this.comboCalendar1.TabIndex = 2;
            this.comboCalendar1.Value = new System.DateTime(2011, 3, 21, 0, 0, 0, 0);
            // 
            // Questionnaire
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlQuestionnaire);
            this.Name = "Questionnaire";
            this.Size = new System.Drawing.Size(488, 474);
            this.pnlQuestionnaire.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxFrequency)).EndInit();
            this.grpBoxFrequency.ResumeLayout(false);
            this.grpBoxFrequency.PerformLayout();
            this.panelFrequencyOthers.ResumeLayout(false);
            this.panelFrequencyOthers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBoxOtherFrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxReproducible)).EndInit();
            this.grpBoxReproducible.ResumeLayout(false);
            this.grpBoxReproducible.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxBugDescription)).EndInit();
            this.grpBoxBugDescription.ResumeLayout(false);
            this.grpBoxBugDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textboxDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxDateTime)).EndInit();
            this.grpBoxDateTime.ResumeLayout(false);
            this.grpBoxDateTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboCalendar1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.Label DateLabel;
        private Zalvitec.Windows.Forms.Controls.ComboCalendar comboCalendar1;
        private Zalvitec.Windows.Forms.Controls.Panel pnlQuestionnaire;
        private Zalvitec.Windows.Forms.Controls.GroupBox grpBoxFrequency;
        private Zalvitec.Windows.Forms.Controls.Panel panelFrequencyOthers;
        private Zalvitec.Windows.Forms.Controls.TextBox txtBoxOtherFrequency;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnOthers;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnMonthly;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnWeekly;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnDaily;
        private Zalvitec.Windows.Forms.Controls.Label label3;
        private Zalvitec.Windows.Forms.Controls.GroupBox grpBoxReproducible;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnIntermittent;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnNotReproducible;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnYesReproducible;
        private Zalvitec.Windows.Forms.Controls.Label label2;
        private Zalvitec.Windows.Forms.Controls.GroupBox grpBoxBugDescription;
        private Zalvitec.Windows.Forms.Controls.TextBox textboxDescription;
        private Zalvitec.Windows.Forms.Controls.Label label1;
        private Zalvitec.Windows.Forms.Controls.GroupBox grpBoxDateTime;
    }
}
