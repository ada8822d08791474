/*
 * Provides a dialog box for choosing a from and a to date that filter a save point list view. The
 * constructor that takes the list view stores it, builds the controls and swaps the designer's
 * literal text for localized strings. OK copies the chosen dates into the list view's StartDate
 * and EndDate only when both pickers show text, then closes. The end date is moved to the last
 * second of its day so the range covers that whole day. Cancel closes without changing anything.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Dialogs;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
	public class ChooseDateRangeForSavePoints : DialogBox
	{
        private RepositorySavePointListView spview ;
        private System.ComponentModel.IContainer components;
        private Label lblFrom;
        private Label lblTo;
        private Zalvitec.Windows.Forms.Controls.DateTimePicker dateTimePicker2;
        private Zalvitec.Windows.Forms.Controls.DateTimePicker dateTimePicker1;

		/// <summary>
		/// Leaves spview null; the constructor below is the one that supplies the list view that OK
		/// writes to.
		/// </summary>
		public ChooseDateRangeForSavePoints()
		{
            this.InitializeComponent();
            
            LocalizeStrings();
		}

        public ChooseDateRangeForSavePoints(RepositorySavePointListView spview)
        {
            this.spview = spview;
            this.InitializeComponent();
            LocalizeStrings();
            
        }

        #region Control Events

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Clicking OK without selecting any date must not empty the save point list.
            if ((dateTimePicker1.Text.Length != 0) && (dateTimePicker2.Text.Length != 0))
            {
                // StartDate takes the picker's value unchanged, time of day included.
                this.spview.StartDate = this.dateTimePicker1.DateTime;
                // Only the date part of the picker is kept. For example, any time on 5 March
                // becomes 5 March 23:59:59.
                this.spview.EndDate = new DateTime(this.dateTimePicker2.DateTime.Year, this.dateTimePicker2.DateTime.Month, this.dateTimePicker2.DateTime.Day, 23, 59, 59);
            }
            // The dialog closes whether or not the dates were applied.
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            
        }

        #endregion

        #region Localization

        /// <summary>
        /// Called after InitializeComponent so these strings overwrite the English literals it
        /// assigns.
        /// </summary>
        private void LocalizeStrings()
        {
            Header.Description = ixleVanCommonStrings.SavePointDateRangeDescription;
            Header.Title = ixleVanCommonStrings.FilterSavepointsByDate;
            lblFrom.Text = ixleVanCommonStrings.From;
            lblTo.Text = ixleVanCommonStrings.To;
            this.Text = ixleVanCommonStrings.FilterSavepointsByDate;
            
        }

        #endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblFrom = new Zalvitec.Windows.Forms.Controls.Label(components);
            this.lblTo = new Zalvitec.Windows.Forms.Controls.Label(components);
            this.dateTimePicker1 = new Zalvitec.Windows.Forms.Controls.DateTimePicker(components);
            this.dateTimePicker2 = new Zalvitec.Windows.Forms.Controls.DateTimePicker(components);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
            this.GroupBox.SuspendLayout();
            this.Buttons.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePicker1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePicker2)).BeginInit();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.dateTimePicker2);
            this.GroupBox.Controls.Add(this.dateTimePicker1);
            this.GroupBox.Controls.Add(this.lblTo);
            this.GroupBox.Controls.Add(this.lblFrom);
            this.GroupBox.Size = new System.Drawing.Size(369, 65);
            // 
            // Header
            // 
            this.Header.Description = "Enter a date range to display selected savepoints.";
            this.Header.Size = new System.Drawing.Size(369, 48);
            this.Header.Title = "Filter Savepoints By Date";
            // 
            // Buttons
            // 
            this.Buttons.Location = new System.Drawing.Point(0, 113);
            this.Buttons.Size = new System.Drawing.Size(369, 48);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(60, 12);
            this.buttonOK.Size = new System.Drawing.Size(75, 26);
            this.buttonOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(152, 12);
            this.buttonCancel.Size = new System.Drawing.Size(100, 26);
            this.buttonCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(101, 2);
            // 
            // lblFrom
            // 
            this.lblFrom.Location = new System.Drawing.Point(5, 24);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(53, 23);
            this.lblFrom.TabIndex = 2;
            this.lblFrom.Text = "From";
            // 
            // lblTo
            // 
            this.lblTo.Location = new System.Drawing.Point(189, 24);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(50, 23);
            this.lblTo.TabIndex = 5;
            this.lblTo.Text = "To";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new System.Drawing.Point(62, 20);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(120, 22);
            this.dateTimePicker1.TabIndex = 7;
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.Location = new System.Drawing.Point(245, 20);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(120, 22);
            this.dateTimePicker2.TabIndex = 8;
            // 
            // ChooseDateRangeForSavePoints
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 16F);
            this.ClientSize = new System.Drawing.Size(369, 161);
            this.Name = "ChooseDateRangeForSavePoints";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Filter Savepoints By Date";
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.GroupBox.PerformLayout();
            this.Buttons.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePicker1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePicker2)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
	}

  
   
}
