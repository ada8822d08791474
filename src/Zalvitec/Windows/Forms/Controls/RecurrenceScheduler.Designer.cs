namespace Zalvitec.Windows.Forms.Controls
{
    partial class RecurrenceScheduler
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                HookControlEvents(true);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem11 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem12 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem13 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem14 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem15 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem16 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem17 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem18 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem19 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem20 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem21 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem22 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem23 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem24 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem25 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem26 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem27 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem28 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem29 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem30 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem31 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem32 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem33 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem34 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem35 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem36 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem37 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem38 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem39 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem40 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem41 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem42 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem43 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem44 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem45 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem46 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem47 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem48 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.groupBoxStartWhen = new GroupBox(this.components);
            this.cboOccurrenceStartTime = new ComboTime(this.components);
            this.lblStartTime = new Label(this.components);
            this.dtpRangeStartDate = new ComboCalendar(this.components);
            this.lblDate = new Label(this.components);
            this.groupBoxRecurrencePattern = new GroupBox(this.components);
            this.panelActivePattern = new Panel(this.components);
            this.lblSeperator1 = new Label(this.components);
            this.panelOptionSelection = new Panel(this.components);
            this.optPatternFrequency = new OptionList(this.components);
            this.groupBoxEndWhen = new GroupBox(this.components);
            this.dtpRangeEndDate = new ComboCalendar(this.components);
            this.lblRangeMaxOccurrences = new Label(this.components);
            this.numericRangeMaxOccurrences = new NumericUpDown(this.components);
            this.optRangeLimit = new OptionList(this.components);
            this.pnlYearly = new Panel(this.components);
            this.cboMonthOfYearCalculatedYearly = new ComboBoxEditor(this.components);
            this.lblCalculatedYearly = new Label(this.components);
            this.lblDateYearly = new Label(this.components);
            this.cboDayOfWeekYearly = new ComboBoxEditor(this.components);
            this.cboOccurrenceOfDayInMonthYearly = new ComboBoxEditor(this.components);
            this.numericTextPatternDayOfMonthYearly = new NumericTextBox(this.components);
            this.cboMonthOfYearExplicitYearly = new ComboBoxEditor(this.components);
            this.optPatternType_Yearly = new OptionList(this.components);
            this.pnlDaily = new Panel(this.components);
            this.lblPatternIntervalDaily = new Label(this.components);
            this.numericRangePatternIntervalDaily = new NumericUpDown(this.components);
            this.optPatternDaysOfWeek_Daily = new OptionList(this.components);
            this.pnlMonthly = new Panel(this.components);
            this.lblPatternInterval4Monthly = new Label(this.components);
            this.numericRangePatternIntervalCalculatedMonthly = new NumericUpDown(this.components);
            this.lblPatternInterval3Monthly = new Label(this.components);
            this.cboDayOfWeekMonthly = new ComboBoxEditor(this.components);
            this.cboOccurrenceOfDayInMonthMonthly = new ComboBoxEditor(this.components);
            this.numericRangePatternIntervalExplicitMonthly = new NumericUpDown(this.components);
            this.lblPatternInterval2Monthly = new Label(this.components);
            this.lblPatternInterval1Monthly = new Label(this.components);
            this.numericTextPatternDayOfMonthMonthly = new NumericTextBox(this.components);
            this.optPatternType_Monthly = new OptionList(this.components);
            this.pnlWeekly = new Panel(this.components);
            this.chkSaturday = new Checkbox(this.components);
            this.chkFriday = new Checkbox(this.components);
            this.chkThursday = new Checkbox(this.components);
            this.chkWednesday = new Checkbox(this.components);
            this.chkTuesday = new Checkbox(this.components);
            this.chkMonday = new Checkbox(this.components);
            this.chkSunday = new Checkbox(this.components);
            this.lblPatternInterval2Weekly = new Label(this.components);
            this.numericRangePatternIntervalWeekly = new NumericUpDown(this.components);
            this.lblPatternInterval1_Weekly = new Label(this.components);
            this.pnlInterval = new Panel(this.components);
            this.numericRangeIntervalMinute = new NumericUpDown(this.components);
            this.numericRangeIntervalHour = new NumericUpDown(this.components);
            this.numericRangeIntervalDay = new NumericUpDown(this.components);
            this.label4 = new Label(this.components);
            this.label3 = new Label(this.components);
            this.label2 = new Label(this.components);
            this.label1 = new Label(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxStartWhen)).BeginInit();
            this.groupBoxStartWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboOccurrenceStartTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpRangeStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxRecurrencePattern)).BeginInit();
            this.groupBoxRecurrencePattern.SuspendLayout();
            this.panelOptionSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optPatternFrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxEndWhen)).BeginInit();
            this.groupBoxEndWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpRangeEndDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangeMaxOccurrences)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optRangeLimit)).BeginInit();
            this.pnlYearly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboMonthOfYearCalculatedYearly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDayOfWeekYearly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboOccurrenceOfDayInMonthYearly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTextPatternDayOfMonthYearly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboMonthOfYearExplicitYearly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optPatternType_Yearly)).BeginInit();
            this.pnlDaily.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangePatternIntervalDaily)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optPatternDaysOfWeek_Daily)).BeginInit();
            this.pnlMonthly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangePatternIntervalCalculatedMonthly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDayOfWeekMonthly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboOccurrenceOfDayInMonthMonthly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangePatternIntervalExplicitMonthly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTextPatternDayOfMonthMonthly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optPatternType_Monthly)).BeginInit();
            this.pnlWeekly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaturday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFriday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThursday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWednesday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTuesday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMonday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSunday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangePatternIntervalWeekly)).BeginInit();
            this.pnlInterval.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangeIntervalMinute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangeIntervalHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangeIntervalDay)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxStartWhen
            // 
            this.groupBoxStartWhen.Controls.Add(this.cboOccurrenceStartTime);
            this.groupBoxStartWhen.Controls.Add(this.lblStartTime);
            this.groupBoxStartWhen.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxStartWhen.Location = new System.Drawing.Point(0, 0);
            this.groupBoxStartWhen.Name = "groupBoxStartWhen";
            this.groupBoxStartWhen.Size = new System.Drawing.Size(843, 49);
            this.groupBoxStartWhen.TabIndex = 0;
            this.groupBoxStartWhen.Text = "Start Time";
            // 
            // cboOccurrenceStartTime
            // 
            valueListItem1.DataValue = "12:00 AM";
            valueListItem1.DisplayText = "12:00 AM";
            valueListItem2.DataValue = "12:30 AM";
            valueListItem2.DisplayText = "12:30 AM";
            valueListItem3.DataValue = "1:00 AM";
            valueListItem3.DisplayText = "1:00 AM";
            valueListItem4.DataValue = "1:30 AM";
            valueListItem4.DisplayText = "1:30 AM";
            valueListItem5.DataValue = "2:00 AM";
            valueListItem5.DisplayText = "2:00 AM";
            valueListItem6.DataValue = "2:30 AM";
            valueListItem6.DisplayText = "2:30 AM";
            valueListItem7.DataValue = "3:00 AM";
            valueListItem7.DisplayText = "3:00 AM";
            valueListItem8.DataValue = "3:30 AM";
            valueListItem8.DisplayText = "3:30 AM";
            valueListItem9.DataValue = "4:00 AM";
            valueListItem9.DisplayText = "4:00 AM";
            valueListItem10.DataValue = "4:30 AM";
            valueListItem10.DisplayText = "4:30 AM";
            valueListItem11.DataValue = "5:00 AM";
            valueListItem11.DisplayText = "5:00 AM";
            valueListItem12.DataValue = "5:30 AM";
            valueListItem12.DisplayText = "5:30 AM";
            valueListItem13.DataValue = "6:00 AM";
            valueListItem13.DisplayText = "6:00 AM";
            valueListItem14.DataValue = "6:30 AM";
            valueListItem14.DisplayText = "6:30 AM";
            valueListItem15.DataValue = "7:00 AM";
            valueListItem15.DisplayText = "7:00 AM";
            valueListItem16.DataValue = "7:30 AM";
            valueListItem16.DisplayText = "7:30 AM";
            valueListItem17.DataValue = "8:00 AM";
            valueListItem17.DisplayText = "8:00 AM";
            valueListItem18.DataValue = "8:30 AM";
            valueListItem18.DisplayText = "8:30 AM";
            valueListItem19.DataValue = "9:00 AM";
            valueListItem19.DisplayText = "9:00 AM";
            valueListItem20.DataValue = "9:30 AM";
            valueListItem20.DisplayText = "9:30 AM";
            valueListItem21.DataValue = "10:00 AM";
            valueListItem21.DisplayText = "10:00 AM";
            valueListItem22.DataValue = "10:30 AM";
            valueListItem22.DisplayText = "10:30 AM";
            valueListItem23.DataValue = "11:00 AM";
            valueListItem23.DisplayText = "11:00 AM";
            valueListItem24.DataValue = "11:30 AM";
            valueListItem24.DisplayText = "11:30 AM";
            valueListItem25.DataValue = "12:00 PM";
            valueListItem25.DisplayText = "12:00 PM";
            valueListItem26.DataValue = "12:30 PM";
            valueListItem26.DisplayText = "12:30 PM";
            valueListItem27.DataValue = "1:00 PM";
            valueListItem27.DisplayText = "1:00 PM";
            valueListItem28.DataValue = "1:30 PM";
            valueListItem28.DisplayText = "1:30 PM";
            valueListItem29.DataValue = "2:00 PM";
            valueListItem29.DisplayText = "2:00 PM";
            valueListItem30.DataValue = "2:30 PM";
            valueListItem30.DisplayText = "2:30 PM";
            valueListItem31.DataValue = "3:00 PM";
            valueListItem31.DisplayText = "3:00 PM";
            valueListItem32.DataValue = "3:30 PM";
            valueListItem32.DisplayText = "3:30 PM";
            valueListItem33.DataValue = "4:00 PM";
            valueListItem33.DisplayText = "4:00 PM";
            valueListItem34.DataValue = "4:30 PM";
            valueListItem34.DisplayText = "4:30 PM";
            valueListItem35.DataValue = "5:00 PM";
            valueListItem35.DisplayText = "5:00 PM";
            valueListItem36.DataValue = "5:30 PM";
            valueListItem36.DisplayText = "5:30 PM";
            valueListItem37.DataValue = "6:00 PM";
            valueListItem37.DisplayText = "6:00 PM";
            valueListItem38.DataValue = "6:30 PM";
            valueListItem38.DisplayText = "6:30 PM";
            valueListItem39.DataValue = "7:00 PM";
            valueListItem39.DisplayText = "7:00 PM";
            valueListItem40.DataValue = "7:30 PM";
            valueListItem40.DisplayText = "7:30 PM";
            valueListItem41.DataValue = "8:00 PM";
            valueListItem41.DisplayText = "8:00 PM";
            valueListItem42.DataValue = "8:30 PM";
            valueListItem42.DisplayText = "8:30 PM";
            valueListItem43.DataValue = "9:00 PM";
            valueListItem43.DisplayText = "9:00 PM";
            valueListItem44.DataValue = "9:30 PM";
            valueListItem44.DisplayText = "9:30 PM";
            valueListItem45.DataValue = "10:00 PM";
            valueListItem45.DisplayText = "10:00 PM";
            valueListItem46.DataValue = "10:30 PM";
            valueListItem46.DisplayText = "10:30 PM";
            valueListItem47.DataValue = "11:00 PM";
            valueListItem47.DisplayText = "11:00 PM";
            valueListItem48.DataValue = "11:30 PM";
            valueListItem48.DisplayText = "11:30 PM";
            this.cboOccurrenceStartTime.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5,
            valueListItem6,
            valueListItem7,
            valueListItem8,
            valueListItem9,
            valueListItem10,
            valueListItem11,
            valueListItem12,
            valueListItem13,
            valueListItem14,
            valueListItem15,
            valueListItem16,
            valueListItem17,
            valueListItem18,
            valueListItem19,
            valueListItem20,
            valueListItem21,
            valueListItem22,
            valueListItem23,
            valueListItem24,
            valueListItem25,
            valueListItem26,
            valueListItem27,
            valueListItem28,
            valueListItem29,
            valueListItem30,
            valueListItem31,
            valueListItem32,
            valueListItem33,
            valueListItem34,
            valueListItem35,
            valueListItem36,
            valueListItem37,
            valueListItem38,
            valueListItem39,
            valueListItem40,
            valueListItem41,
            valueListItem42,
            valueListItem43,
            valueListItem44,
            valueListItem45,
            valueListItem46,
            valueListItem47,
            valueListItem48});
            this.cboOccurrenceStartTime.Location = new System.Drawing.Point(75, 19);
            this.cboOccurrenceStartTime.Name = "cboOccurrenceStartTime";
            this.cboOccurrenceStartTime.Size = new System.Drawing.Size(132, 21);
            this.cboOccurrenceStartTime.TabIndex = 1;
            this.cboOccurrenceStartTime.Text = "12:00 AM";
            // 
            // lblStartTime
            // 
            this.lblStartTime.AutoSize = true;
            this.lblStartTime.Location = new System.Drawing.Point(15, 22);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Size = new System.Drawing.Size(38, 14);
            this.lblStartTime.TabIndex = 0;
            this.lblStartTime.Text = "&Start";
            // 
            // dtpRangeStartDate
            // 
            this.dtpRangeStartDate.DateButtons.Add(dateButton1);
            this.dtpRangeStartDate.Format = "ddd M/d/yyyy";
            this.dtpRangeStartDate.Location = new System.Drawing.Point(75, 19);
            this.dtpRangeStartDate.Name = "dtpRangeStartDate";
            this.dtpRangeStartDate.NonAutoSizeHeight = 21;
            this.dtpRangeStartDate.Size = new System.Drawing.Size(128, 21);
            this.dtpRangeStartDate.TabIndex = 1;
            this.dtpRangeStartDate.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(15, 22);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(28, 14);
            this.lblDate.TabIndex = 0;
            this.lblDate.Text = "Sta&rt";
            // 
            // groupBoxRecurrencePattern
            // 
            this.groupBoxRecurrencePattern.Controls.Add(this.panelActivePattern);
            this.groupBoxRecurrencePattern.Controls.Add(this.lblSeperator1);
            this.groupBoxRecurrencePattern.Controls.Add(this.panelOptionSelection);
            this.groupBoxRecurrencePattern.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxRecurrencePattern.Location = new System.Drawing.Point(0, 49);
            this.groupBoxRecurrencePattern.Name = "groupBoxRecurrencePattern";
            this.groupBoxRecurrencePattern.Size = new System.Drawing.Size(843, 126);
            this.groupBoxRecurrencePattern.TabIndex = 1;
            this.groupBoxRecurrencePattern.Text = "Recurrence Pattern";
            // 
            // panelActivePattern
            // 
            this.panelActivePattern.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelActivePattern.Location = new System.Drawing.Point(93, 16);
            this.panelActivePattern.Name = "panelActivePattern";
            this.panelActivePattern.Size = new System.Drawing.Size(747, 107);
            this.panelActivePattern.TabIndex = 1;
            // 
            // lblSeperator1
            // 
            this.lblSeperator1.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.lblSeperator1.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblSeperator1.Location = new System.Drawing.Point(92, 16);
            this.lblSeperator1.Name = "lblSeperator1";
            this.lblSeperator1.Size = new System.Drawing.Size(1, 107);
            this.lblSeperator1.TabIndex = 0;
            // 
            // panelOptionSelection
            // 
            this.panelOptionSelection.Controls.Add(this.optPatternFrequency);
            this.panelOptionSelection.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelOptionSelection.Location = new System.Drawing.Point(3, 16);
            this.panelOptionSelection.Name = "panelOptionSelection";
            this.panelOptionSelection.Size = new System.Drawing.Size(89, 107);
            this.panelOptionSelection.TabIndex = 0;
            // 
            // optPatternFrequency
            // 
            this.optPatternFrequency.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.optPatternFrequency.BackColor = System.Drawing.Color.Transparent;
            this.optPatternFrequency.BackColorInternal = System.Drawing.Color.Transparent;
            this.optPatternFrequency.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optPatternFrequency.ItemSpacingVertical = 5;
            this.optPatternFrequency.Location = new System.Drawing.Point(4, 6);
            this.optPatternFrequency.Name = "optPatternFrequency";
            this.optPatternFrequency.Size = new System.Drawing.Size(86, 96);
            this.optPatternFrequency.TabIndex = 0;
            // 
            // groupBoxEndWhen
            // 
            this.groupBoxEndWhen.Controls.Add(this.dtpRangeEndDate);
            this.groupBoxEndWhen.Controls.Add(this.dtpRangeStartDate);
            this.groupBoxEndWhen.Controls.Add(this.lblRangeMaxOccurrences);
            this.groupBoxEndWhen.Controls.Add(this.lblDate);
            this.groupBoxEndWhen.Controls.Add(this.numericRangeMaxOccurrences);
            this.groupBoxEndWhen.Controls.Add(this.optRangeLimit);
            this.groupBoxEndWhen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxEndWhen.Location = new System.Drawing.Point(0, 175);
            this.groupBoxEndWhen.Name = "groupBoxEndWhen";
            this.groupBoxEndWhen.Size = new System.Drawing.Size(843, 329);
            this.groupBoxEndWhen.TabIndex = 6;
            this.groupBoxEndWhen.Text = "Range of Recurrence";
            // 
            // dtpRangeEndDate
            // 
            this.dtpRangeEndDate.DateButtons.Add(dateButton2);
            this.dtpRangeEndDate.Format = "ddd M/d/yyyy";
            this.dtpRangeEndDate.Location = new System.Drawing.Point(388, 75);
            this.dtpRangeEndDate.Name = "dtpRangeEndDate";
            this.dtpRangeEndDate.NonAutoSizeHeight = 21;
            this.dtpRangeEndDate.Size = new System.Drawing.Size(128, 21);
            this.dtpRangeEndDate.TabIndex = 3;
            this.dtpRangeEndDate.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            // 
            // lblRangeMaxOccurrences
            // 
            this.lblRangeMaxOccurrences.AutoSize = true;
            this.lblRangeMaxOccurrences.Location = new System.Drawing.Point(449, 51);
            this.lblRangeMaxOccurrences.Name = "lblRangeMaxOccurrences";
            this.lblRangeMaxOccurrences.Size = new System.Drawing.Size(73, 14);
            this.lblRangeMaxOccurrences.TabIndex = 0;
            this.lblRangeMaxOccurrences.Text = "occurrence(s)";
            // 
            // numericRangeMaxOccurrences
            // 
            this.numericRangeMaxOccurrences.Location = new System.Drawing.Point(388, 49);
            this.numericRangeMaxOccurrences.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericRangeMaxOccurrences.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericRangeMaxOccurrences.Name = "numericRangeMaxOccurrences";
            this.numericRangeMaxOccurrences.Size = new System.Drawing.Size(55, 20);
            this.numericRangeMaxOccurrences.TabIndex = 2;
            this.numericRangeMaxOccurrences.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // optRangeLimit
            // 
            this.optRangeLimit.BackColor = System.Drawing.Color.Transparent;
            this.optRangeLimit.BackColorInternal = System.Drawing.Color.Transparent;
            this.optRangeLimit.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optRangeLimit.ItemSpacingVertical = 14;
            this.optRangeLimit.Location = new System.Drawing.Point(208, 13);
            this.optRangeLimit.Name = "optRangeLimit";
            this.optRangeLimit.Size = new System.Drawing.Size(178, 93);
            this.optRangeLimit.TabIndex = 1;
            // 
            // pnlYearly
            // 
            this.pnlYearly.Controls.Add(this.cboMonthOfYearCalculatedYearly);
            this.pnlYearly.Controls.Add(this.lblCalculatedYearly);
            this.pnlYearly.Controls.Add(this.lblDateYearly);
            this.pnlYearly.Controls.Add(this.cboDayOfWeekYearly);
            this.pnlYearly.Controls.Add(this.cboOccurrenceOfDayInMonthYearly);
            this.pnlYearly.Controls.Add(this.numericTextPatternDayOfMonthYearly);
            this.pnlYearly.Controls.Add(this.cboMonthOfYearExplicitYearly);
            this.pnlYearly.Controls.Add(this.optPatternType_Yearly);
            this.pnlYearly.Location = new System.Drawing.Point(470, 332);
            this.pnlYearly.Name = "pnlYearly";
            this.pnlYearly.Size = new System.Drawing.Size(380, 96);
            this.pnlYearly.TabIndex = 5;
            this.pnlYearly.Visible = false;
            // 
            // cboMonthOfYearCalculatedYearly
            // 
            this.cboMonthOfYearCalculatedYearly.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboMonthOfYearCalculatedYearly.Location = new System.Drawing.Point(295, 45);
            this.cboMonthOfYearCalculatedYearly.MaxDropDownItems = 12;
            this.cboMonthOfYearCalculatedYearly.Name = "cboMonthOfYearCalculatedYearly";
            this.cboMonthOfYearCalculatedYearly.Size = new System.Drawing.Size(70, 21);
            this.cboMonthOfYearCalculatedYearly.TabIndex = 5;
            // 
            // lblCalculatedYearly
            // 
            this.lblCalculatedYearly.AutoSize = true;
            this.lblCalculatedYearly.Location = new System.Drawing.Point(253, 49);
            this.lblCalculatedYearly.Name = "lblCalculatedYearly";
            this.lblCalculatedYearly.Size = new System.Drawing.Size(14, 14);
            this.lblCalculatedYearly.TabIndex = 0;
            this.lblCalculatedYearly.Text = "of";
            // 
            // lblDateYearly
            // 
            this.lblDateYearly.AutoSize = true;
            this.lblDateYearly.Location = new System.Drawing.Point(253, 12);
            this.lblDateYearly.Name = "lblDateYearly";
            this.lblDateYearly.Size = new System.Drawing.Size(0, 0);
            this.lblDateYearly.TabIndex = 6;
            // 
            // cboDayOfWeekYearly
            // 
            this.cboDayOfWeekYearly.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboDayOfWeekYearly.Location = new System.Drawing.Point(175, 45);
            this.cboDayOfWeekYearly.MaxDropDownItems = 10;
            this.cboDayOfWeekYearly.Name = "cboDayOfWeekYearly";
            this.cboDayOfWeekYearly.Size = new System.Drawing.Size(76, 21);
            this.cboDayOfWeekYearly.TabIndex = 4;
            // 
            // cboOccurrenceOfDayInMonthYearly
            // 
            this.cboOccurrenceOfDayInMonthYearly.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboOccurrenceOfDayInMonthYearly.Location = new System.Drawing.Point(95, 45);
            this.cboOccurrenceOfDayInMonthYearly.Name = "cboOccurrenceOfDayInMonthYearly";
            this.cboOccurrenceOfDayInMonthYearly.Size = new System.Drawing.Size(78, 21);
            this.cboOccurrenceOfDayInMonthYearly.TabIndex = 3;
            // 
            // numericTextPatternDayOfMonthYearly
            // 
            this.numericTextPatternDayOfMonthYearly.Location = new System.Drawing.Point(175, 10);
            this.numericTextPatternDayOfMonthYearly.MaskInput = "nn";
            this.numericTextPatternDayOfMonthYearly.MaxValue = 31;
            this.numericTextPatternDayOfMonthYearly.MinValue = 1;
            this.numericTextPatternDayOfMonthYearly.Name = "numericTextPatternDayOfMonthYearly";
            this.numericTextPatternDayOfMonthYearly.PromptChar = ' ';
            this.numericTextPatternDayOfMonthYearly.Size = new System.Drawing.Size(60, 21);
            this.numericTextPatternDayOfMonthYearly.TabIndex = 2;
            // 
            // cboMonthOfYearExplicitYearly
            // 
            this.cboMonthOfYearExplicitYearly.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboMonthOfYearExplicitYearly.Location = new System.Drawing.Point(95, 10);
            this.cboMonthOfYearExplicitYearly.MaxDropDownItems = 12;
            this.cboMonthOfYearExplicitYearly.Name = "cboMonthOfYearExplicitYearly";
            this.cboMonthOfYearExplicitYearly.Size = new System.Drawing.Size(78, 21);
            this.cboMonthOfYearExplicitYearly.TabIndex = 1;
            // 
            // optPatternType_Yearly
            // 
            this.optPatternType_Yearly.BackColor = System.Drawing.Color.Transparent;
            this.optPatternType_Yearly.BackColorInternal = System.Drawing.Color.Transparent;
            this.optPatternType_Yearly.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optPatternType_Yearly.ItemSpacingVertical = 19;
            this.optPatternType_Yearly.Location = new System.Drawing.Point(15, 5);
            this.optPatternType_Yearly.Name = "optPatternType_Yearly";
            this.optPatternType_Yearly.Size = new System.Drawing.Size(80, 67);
            this.optPatternType_Yearly.TabIndex = 0;
            // 
            // pnlDaily
            // 
            this.pnlDaily.Controls.Add(this.lblPatternIntervalDaily);
            this.pnlDaily.Controls.Add(this.numericRangePatternIntervalDaily);
            this.pnlDaily.Controls.Add(this.optPatternDaysOfWeek_Daily);
            this.pnlDaily.Location = new System.Drawing.Point(470, 12);
            this.pnlDaily.Name = "pnlDaily";
            this.pnlDaily.Size = new System.Drawing.Size(350, 96);
            this.pnlDaily.TabIndex = 2;
            this.pnlDaily.Visible = false;
            // 
            // lblPatternIntervalDaily
            // 
            this.lblPatternIntervalDaily.AutoSize = true;
            this.lblPatternIntervalDaily.Location = new System.Drawing.Point(156, 13);
            this.lblPatternIntervalDaily.Name = "lblPatternIntervalDaily";
            this.lblPatternIntervalDaily.Size = new System.Drawing.Size(36, 14);
            this.lblPatternIntervalDaily.TabIndex = 0;
            this.lblPatternIntervalDaily.Text = "day(s)";
            // 
            // numericRangePatternIntervalDaily
            // 
            this.numericRangePatternIntervalDaily.Location = new System.Drawing.Point(90, 10);
            this.numericRangePatternIntervalDaily.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericRangePatternIntervalDaily.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericRangePatternIntervalDaily.Name = "numericRangePatternIntervalDaily";
            this.numericRangePatternIntervalDaily.Size = new System.Drawing.Size(55, 20);
            this.numericRangePatternIntervalDaily.TabIndex = 0;
            this.numericRangePatternIntervalDaily.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // optPatternDaysOfWeek_Daily
            // 
            this.optPatternDaysOfWeek_Daily.BackColor = System.Drawing.Color.Transparent;
            this.optPatternDaysOfWeek_Daily.BackColorInternal = System.Drawing.Color.Transparent;
            this.optPatternDaysOfWeek_Daily.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optPatternDaysOfWeek_Daily.ItemSpacingVertical = 19;
            this.optPatternDaysOfWeek_Daily.Location = new System.Drawing.Point(15, 5);
            this.optPatternDaysOfWeek_Daily.Name = "optPatternDaysOfWeek_Daily";
            this.optPatternDaysOfWeek_Daily.Size = new System.Drawing.Size(163, 67);
            this.optPatternDaysOfWeek_Daily.TabIndex = 0;
            // 
            // pnlMonthly
            // 
            this.pnlMonthly.AutoSize = true;
            this.pnlMonthly.Controls.Add(this.lblPatternInterval4Monthly);
            this.pnlMonthly.Controls.Add(this.numericRangePatternIntervalCalculatedMonthly);
            this.pnlMonthly.Controls.Add(this.lblPatternInterval3Monthly);
            this.pnlMonthly.Controls.Add(this.cboDayOfWeekMonthly);
            this.pnlMonthly.Controls.Add(this.cboOccurrenceOfDayInMonthMonthly);
            this.pnlMonthly.Controls.Add(this.numericRangePatternIntervalExplicitMonthly);
            this.pnlMonthly.Controls.Add(this.lblPatternInterval2Monthly);
            this.pnlMonthly.Controls.Add(this.lblPatternInterval1Monthly);
            this.pnlMonthly.Controls.Add(this.numericTextPatternDayOfMonthMonthly);
            this.pnlMonthly.Controls.Add(this.optPatternType_Monthly);
            this.pnlMonthly.Location = new System.Drawing.Point(470, 224);
            this.pnlMonthly.Name = "pnlMonthly";
            this.pnlMonthly.Size = new System.Drawing.Size(412, 96);
            this.pnlMonthly.TabIndex = 4;
            this.pnlMonthly.Visible = false;
            // 
            // lblPatternInterval4Monthly
            // 
            this.lblPatternInterval4Monthly.AutoSize = true;
            this.lblPatternInterval4Monthly.Location = new System.Drawing.Point(400, 49);
            this.lblPatternInterval4Monthly.Name = "lblPatternInterval4Monthly";
            this.lblPatternInterval4Monthly.Size = new System.Drawing.Size(49, 14);
            this.lblPatternInterval4Monthly.TabIndex = 0;
            this.lblPatternInterval4Monthly.Text = "month(s)";
            // 
            // numericRangePatternIntervalCalculatedMonthly
            // 
            this.numericRangePatternIntervalCalculatedMonthly.Location = new System.Drawing.Point(360, 45);
            this.numericRangePatternIntervalCalculatedMonthly.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numericRangePatternIntervalCalculatedMonthly.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericRangePatternIntervalCalculatedMonthly.Name = "numericRangePatternIntervalCalculatedMonthly";
            this.numericRangePatternIntervalCalculatedMonthly.Size = new System.Drawing.Size(38, 20);
            this.numericRangePatternIntervalCalculatedMonthly.TabIndex = 5;
            this.numericRangePatternIntervalCalculatedMonthly.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblPatternInterval3Monthly
            // 
            this.lblPatternInterval3Monthly.AutoSize = true;
            this.lblPatternInterval3Monthly.Location = new System.Drawing.Point(286, 49);
            this.lblPatternInterval3Monthly.Name = "lblPatternInterval3Monthly";
            this.lblPatternInterval3Monthly.Size = new System.Drawing.Size(44, 14);
            this.lblPatternInterval3Monthly.TabIndex = 0;
            this.lblPatternInterval3Monthly.Text = "of every";
            // 
            // cboDayOfWeekMonthly
            // 
            this.cboDayOfWeekMonthly.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboDayOfWeekMonthly.Location = new System.Drawing.Point(190, 45);
            this.cboDayOfWeekMonthly.MaxDropDownItems = 10;
            this.cboDayOfWeekMonthly.Name = "cboDayOfWeekMonthly";
            this.cboDayOfWeekMonthly.Size = new System.Drawing.Size(95, 21);
            this.cboDayOfWeekMonthly.TabIndex = 4;
            // 
            // cboOccurrenceOfDayInMonthMonthly
            // 
            this.cboOccurrenceOfDayInMonthMonthly.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboOccurrenceOfDayInMonthMonthly.Location = new System.Drawing.Point(108, 45);
            this.cboOccurrenceOfDayInMonthMonthly.Name = "cboOccurrenceOfDayInMonthMonthly";
            this.cboOccurrenceOfDayInMonthMonthly.Size = new System.Drawing.Size(75, 21);
            this.cboOccurrenceOfDayInMonthMonthly.TabIndex = 3;
            // 
            // numericRangePatternIntervalExplicitMonthly
            // 
            this.numericRangePatternIntervalExplicitMonthly.Location = new System.Drawing.Point(360, 10);
            this.numericRangePatternIntervalExplicitMonthly.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numericRangePatternIntervalExplicitMonthly.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericRangePatternIntervalExplicitMonthly.Name = "numericRangePatternIntervalExplicitMonthly";
            this.numericRangePatternIntervalExplicitMonthly.Size = new System.Drawing.Size(38, 20);
            this.numericRangePatternIntervalExplicitMonthly.TabIndex = 2;
            this.numericRangePatternIntervalExplicitMonthly.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblPatternInterval2Monthly
            // 
            this.lblPatternInterval2Monthly.AutoSize = true;
            this.lblPatternInterval2Monthly.Location = new System.Drawing.Point(400, 13);
            this.lblPatternInterval2Monthly.Name = "lblPatternInterval2Monthly";
            this.lblPatternInterval2Monthly.Size = new System.Drawing.Size(49, 14);
            this.lblPatternInterval2Monthly.TabIndex = 0;
            this.lblPatternInterval2Monthly.Text = "month(s)";
            // 
            // lblPatternInterval1Monthly
            // 
            this.lblPatternInterval1Monthly.AutoSize = false;
            this.lblPatternInterval1Monthly.Location = new System.Drawing.Point(190, 13);
            this.lblPatternInterval1Monthly.Name = "lblPatternInterval1Monthly";
            this.lblPatternInterval1Monthly.Size = new System.Drawing.Size(54, 14);
            this.lblPatternInterval1Monthly.TabIndex = 0;
            this.lblPatternInterval1Monthly.Text = "of every";
            // 
            // numericTextPatternDayOfMonthMonthly
            // 
            this.numericTextPatternDayOfMonthMonthly.Location = new System.Drawing.Point(108, 10);
            this.numericTextPatternDayOfMonthMonthly.MaskInput = "nn";
            this.numericTextPatternDayOfMonthMonthly.MaxValue = 31;
            this.numericTextPatternDayOfMonthMonthly.MinValue = 1;
            this.numericTextPatternDayOfMonthMonthly.Name = "numericTextPatternDayOfMonthMonthly";
            this.numericTextPatternDayOfMonthMonthly.PromptChar = ' ';
            this.numericTextPatternDayOfMonthMonthly.Size = new System.Drawing.Size(75, 21);
            this.numericTextPatternDayOfMonthMonthly.TabIndex = 1;
            // 
            // optPatternType_Monthly
            // 
            this.optPatternType_Monthly.BackColor = System.Drawing.Color.Transparent;
            this.optPatternType_Monthly.BackColorInternal = System.Drawing.Color.Transparent;
            this.optPatternType_Monthly.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optPatternType_Monthly.ItemSpacingVertical = 19;
            this.optPatternType_Monthly.Location = new System.Drawing.Point(15, 5);
            this.optPatternType_Monthly.Name = "optPatternType_Monthly";
            this.optPatternType_Monthly.Size = new System.Drawing.Size(85, 67);
            this.optPatternType_Monthly.TabIndex = 0;
            // 
            // pnlWeekly
            // 
            this.pnlWeekly.Controls.Add(this.chkSaturday);
            this.pnlWeekly.Controls.Add(this.chkFriday);
            this.pnlWeekly.Controls.Add(this.chkThursday);
            this.pnlWeekly.Controls.Add(this.chkWednesday);
            this.pnlWeekly.Controls.Add(this.chkTuesday);
            this.pnlWeekly.Controls.Add(this.chkMonday);
            this.pnlWeekly.Controls.Add(this.chkSunday);
            this.pnlWeekly.Controls.Add(this.lblPatternInterval2Weekly);
            this.pnlWeekly.Controls.Add(this.numericRangePatternIntervalWeekly);
            this.pnlWeekly.Controls.Add(this.lblPatternInterval1_Weekly);
            this.pnlWeekly.Location = new System.Drawing.Point(470, 120);
            this.pnlWeekly.Name = "pnlWeekly";
            this.pnlWeekly.Size = new System.Drawing.Size(373, 96);
            this.pnlWeekly.TabIndex = 3;
            this.pnlWeekly.Visible = false;
            // 
            // chkSaturday
            // 
            this.chkSaturday.BackColor = System.Drawing.Color.Transparent;
            this.chkSaturday.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkSaturday.Location = new System.Drawing.Point(175, 61);
            this.chkSaturday.Name = "chkSaturday";
            this.chkSaturday.Size = new System.Drawing.Size(72, 16);
            this.chkSaturday.TabIndex = 8;
            this.chkSaturday.Text = "Saturday";
            // 
            // chkFriday
            // 
            this.chkFriday.BackColor = System.Drawing.Color.Transparent;
            this.chkFriday.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkFriday.Location = new System.Drawing.Point(95, 61);
            this.chkFriday.Name = "chkFriday";
            this.chkFriday.Size = new System.Drawing.Size(72, 16);
            this.chkFriday.TabIndex = 7;
            this.chkFriday.Text = "Friday";
            // 
            // chkThursday
            // 
            this.chkThursday.BackColor = System.Drawing.Color.Transparent;
            this.chkThursday.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkThursday.Location = new System.Drawing.Point(5, 61);
            this.chkThursday.Name = "chkThursday";
            this.chkThursday.Size = new System.Drawing.Size(95, 16);
            this.chkThursday.TabIndex = 6;
            this.chkThursday.Text = "Thursday";
            // 
            // chkWednesday
            // 
            this.chkWednesday.BackColor = System.Drawing.Color.Transparent;
            this.chkWednesday.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkWednesday.Location = new System.Drawing.Point(252, 37);
            this.chkWednesday.Name = "chkWednesday";
            this.chkWednesday.Size = new System.Drawing.Size(88, 16);
            this.chkWednesday.TabIndex = 5;
            this.chkWednesday.Text = "Wednesday";
            // 
            // chkTuesday
            // 
            this.chkTuesday.BackColor = System.Drawing.Color.Transparent;
            this.chkTuesday.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkTuesday.Location = new System.Drawing.Point(175, 37);
            this.chkTuesday.Name = "chkTuesday";
            this.chkTuesday.Size = new System.Drawing.Size(72, 16);
            this.chkTuesday.TabIndex = 4;
            this.chkTuesday.Text = "Tuesday";
            // 
            // chkMonday
            // 
            this.chkMonday.BackColor = System.Drawing.Color.Transparent;
            this.chkMonday.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkMonday.Location = new System.Drawing.Point(95, 37);
            this.chkMonday.Name = "chkMonday";
            this.chkMonday.Size = new System.Drawing.Size(64, 16);
            this.chkMonday.TabIndex = 3;
            this.chkMonday.Text = "Monday";
            // 
            // chkSunday
            // 
            this.chkSunday.BackColor = System.Drawing.Color.Transparent;
            this.chkSunday.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkSunday.Location = new System.Drawing.Point(5, 37);
            this.chkSunday.Name = "chkSunday";
            this.chkSunday.Size = new System.Drawing.Size(74, 16);
            this.chkSunday.TabIndex = 2;
            this.chkSunday.Text = "Sunday";
            // 
            // lblPatternInterval2Weekly
            // 
            this.lblPatternInterval2Weekly.AutoSize = true;
            this.lblPatternInterval2Weekly.Location = new System.Drawing.Point(204, 13);
            this.lblPatternInterval2Weekly.Name = "lblPatternInterval2Weekly";
            this.lblPatternInterval2Weekly.Size = new System.Drawing.Size(63, 14);
            this.lblPatternInterval2Weekly.TabIndex = 0;
            this.lblPatternInterval2Weekly.Text = "week(s) on:";
            // 
            // numericRangePatternIntervalWeekly
            // 
            this.numericRangePatternIntervalWeekly.Location = new System.Drawing.Point(128, 10);
            this.numericRangePatternIntervalWeekly.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numericRangePatternIntervalWeekly.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericRangePatternIntervalWeekly.Name = "numericRangePatternIntervalWeekly";
            this.numericRangePatternIntervalWeekly.Size = new System.Drawing.Size(55, 20);
            this.numericRangePatternIntervalWeekly.TabIndex = 1;
            this.numericRangePatternIntervalWeekly.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblPatternInterval1_Weekly
            // 
            this.lblPatternInterval1_Weekly.AutoSize = true;
            this.lblPatternInterval1_Weekly.Location = new System.Drawing.Point(15, 13);
            this.lblPatternInterval1_Weekly.Name = "lblPatternInterval1_Weekly";
            this.lblPatternInterval1_Weekly.Size = new System.Drawing.Size(65, 14);
            this.lblPatternInterval1_Weekly.TabIndex = 0;
            this.lblPatternInterval1_Weekly.Text = "Re&cur every";
            // 
            // pnlInterval
            // 
            this.pnlInterval.Controls.Add(this.numericRangeIntervalMinute);
            this.pnlInterval.Controls.Add(this.numericRangeIntervalHour);
            this.pnlInterval.Controls.Add(this.numericRangeIntervalDay);
            this.pnlInterval.Controls.Add(this.label4);
            this.pnlInterval.Controls.Add(this.label3);
            this.pnlInterval.Controls.Add(this.label2);
            this.pnlInterval.Controls.Add(this.label1);
            this.pnlInterval.Location = new System.Drawing.Point(470, 435);
            this.pnlInterval.Name = "pnlInterval";
            this.pnlInterval.Size = new System.Drawing.Size(350, 96);
            this.pnlInterval.TabIndex = 3;
            this.pnlInterval.Visible = false;
            // 
            // numericRangeIntervalMinute
            // 
            this.numericRangeIntervalMinute.Location = new System.Drawing.Point(205, 10);
            this.numericRangeIntervalMinute.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numericRangeIntervalMinute.Name = "numericRangeIntervalMinute";
            this.numericRangeIntervalMinute.Size = new System.Drawing.Size(43, 20);
            this.numericRangeIntervalMinute.TabIndex = 11;
            // 
            // numericRangeIntervalHour
            // 
            this.numericRangeIntervalHour.Location = new System.Drawing.Point(113, 9);
            this.numericRangeIntervalHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.numericRangeIntervalHour.Name = "numericRangeIntervalHour";
            this.numericRangeIntervalHour.Size = new System.Drawing.Size(43, 20);
            this.numericRangeIntervalHour.TabIndex = 10;
            this.numericRangeIntervalHour.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numericRangeIntervalDay
            // 
            this.numericRangeIntervalDay.Location = new System.Drawing.Point(25, 9);
            this.numericRangeIntervalDay.Maximum = new decimal(new int[] {
            49,
            0,
            0,
            0});
            this.numericRangeIntervalDay.Name = "numericRangeIntervalDay";
            this.numericRangeIntervalDay.Size = new System.Drawing.Size(43, 20);
            this.numericRangeIntervalDay.TabIndex = 9;
            // 
            // label4
            // 
            appearance1.ForeColor = System.Drawing.Color.Gray;
            this.label4.Appearance = appearance1;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(25, 37);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(260, 14);
            this.label4.TabIndex = 8;
            this.label4.Text = "Interval must be greater than or equal to 5 minutes.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(251, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 14);
            this.label3.TabIndex = 6;
            this.label3.Text = "minute(s)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(159, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 14);
            this.label2.TabIndex = 4;
            this.label2.Text = "hour(s)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(71, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "day(s)";
            // 
            // RecurrenceScheduler
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlInterval);
            this.Controls.Add(this.pnlYearly);
            this.Controls.Add(this.pnlDaily);
            this.Controls.Add(this.pnlMonthly);
            this.Controls.Add(this.pnlWeekly);
            this.Controls.Add(this.groupBoxEndWhen);
            this.Controls.Add(this.groupBoxRecurrencePattern);
            this.Controls.Add(this.groupBoxStartWhen);
            this.Name = "RecurrenceScheduler";
            this.Size = new System.Drawing.Size(843, 504);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxStartWhen)).EndInit();
            this.groupBoxStartWhen.ResumeLayout(false);
            this.groupBoxStartWhen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboOccurrenceStartTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpRangeStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxRecurrencePattern)).EndInit();
            this.groupBoxRecurrencePattern.ResumeLayout(false);
            this.panelOptionSelection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optPatternFrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxEndWhen)).EndInit();
            this.groupBoxEndWhen.ResumeLayout(false);
            this.groupBoxEndWhen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpRangeEndDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangeMaxOccurrences)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optRangeLimit)).EndInit();
            this.pnlYearly.ResumeLayout(false);
            this.pnlYearly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboMonthOfYearCalculatedYearly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDayOfWeekYearly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboOccurrenceOfDayInMonthYearly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTextPatternDayOfMonthYearly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboMonthOfYearExplicitYearly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optPatternType_Yearly)).EndInit();
            this.pnlDaily.ResumeLayout(false);
            this.pnlDaily.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangePatternIntervalDaily)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optPatternDaysOfWeek_Daily)).EndInit();
            this.pnlMonthly.ResumeLayout(false);
            this.pnlMonthly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangePatternIntervalCalculatedMonthly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDayOfWeekMonthly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboOccurrenceOfDayInMonthMonthly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangePatternIntervalExplicitMonthly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTextPatternDayOfMonthMonthly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optPatternType_Monthly)).EndInit();
            this.pnlWeekly.ResumeLayout(false);
            this.pnlWeekly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaturday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFriday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThursday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWednesday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTuesday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMonday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSunday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangePatternIntervalWeekly)).EndInit();
            this.pnlInterval.ResumeLayout(false);
            this.pnlInterval.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangeIntervalMinute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangeIntervalHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRangeIntervalDay)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GroupBox groupBoxStartWhen;
        private Label lblStartTime;
        private Label lblDate;
        private ComboTime cboOccurrenceStartTime;
        private ComboCalendar dtpRangeStartDate;
        private GroupBox groupBoxRecurrencePattern;
        private Label lblSeperator1;
        private OptionList optPatternFrequency;
        private GroupBox groupBoxEndWhen;
        private ComboCalendar dtpRangeEndDate;
        private Label lblRangeMaxOccurrences;
        private NumericUpDown numericRangeMaxOccurrences;
        private OptionList optRangeLimit;
        private Panel pnlYearly;
        private ComboBoxEditor cboMonthOfYearCalculatedYearly;
        private Label lblCalculatedYearly;
        private Label lblDateYearly;
        private ComboBoxEditor cboDayOfWeekYearly;
        private ComboBoxEditor cboOccurrenceOfDayInMonthYearly;
        private NumericTextBox numericTextPatternDayOfMonthYearly;
        private ComboBoxEditor cboMonthOfYearExplicitYearly;
        private OptionList optPatternType_Yearly;
        private Panel pnlDaily;
        private Label lblPatternIntervalDaily;
        private NumericUpDown numericRangePatternIntervalDaily;
        private OptionList optPatternDaysOfWeek_Daily;
        private Panel pnlMonthly;
        private Label lblPatternInterval4Monthly;
        private NumericUpDown numericRangePatternIntervalCalculatedMonthly;
        private Label lblPatternInterval3Monthly;
        private ComboBoxEditor cboDayOfWeekMonthly;
        private ComboBoxEditor cboOccurrenceOfDayInMonthMonthly;
        private NumericUpDown numericRangePatternIntervalExplicitMonthly;
        private Label lblPatternInterval2Monthly;
        private Label lblPatternInterval1Monthly;
        private NumericTextBox numericTextPatternDayOfMonthMonthly;
        private OptionList optPatternType_Monthly;
        private Panel pnlWeekly;
        private Checkbox chkSaturday;
        private Checkbox chkFriday;
        private Checkbox chkThursday;
        private Checkbox chkWednesday;
        private Checkbox chkTuesday;
        private Checkbox chkMonday;
        private Checkbox chkSunday;
        private Label lblPatternInterval2Weekly;
        private NumericUpDown numericRangePatternIntervalWeekly;
        private Label lblPatternInterval1_Weekly;
        private Panel panelActivePattern;
        private Panel panelOptionSelection;
        private Panel pnlInterval;
        private Label label3;
        private Label label2;
        private Label label1;
        private Label label4;
        private NumericUpDown numericRangeIntervalDay;
        private NumericUpDown numericRangeIntervalMinute;
        private NumericUpDown numericRangeIntervalHour;
    }
}
