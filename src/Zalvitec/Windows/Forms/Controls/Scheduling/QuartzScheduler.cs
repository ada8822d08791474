/*
 * Provides a WinForms user control for editing a recurring schedule: daily or chosen weekdays,
 * once a day or every N minutes or hours inside a time window, a date range with an optional end,
 * and exclusions. Setup stores the result of Clone on the caller's schedule as the working copy in
 * _recurrenceData, subscribes handlers throughout the control tree, and pushes each schedule value
 * into the controls while flags stop those writes from echoing back. After that, option-set,
 * checkbox, text and Leave handlers read the controls through the private properties and write
 * into the working copy, mostly through OnValueChangeCommitted. Schedule returns the result of
 * Clone on that working copy, so Setup must run before Schedule is read.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinSchedule;
using System.Drawing;
using Infragistics.Win.UltraWinSchedule.CalendarCombo;
using Zalvitec.Common.DTO.Scheduling;
using IControlSchedule = Zalvitec.Common.DTO.Scheduling.ISchedule;
using Schedule = Zalvitec.Common.DTO.Scheduling.ScheduleDTO;

namespace Zalvitec.Windows.Forms.Controls.Scheduling
{
    public class QuartzScheduler : UserControl
    {
        #region Constants

        /// <summary>
        /// Size given to the chosen Daily or Weekly group box when it is moved into
        /// panelActivePattern.
        /// </summary>
        private const int PANEL_HEIGHT = 81;
        private const int PANEL_WIDTH = 365;
        /// <summary>
        /// Size applied in OnLoad, replacing the designer size of 867 by 329.
        /// </summary>
        private const int CONTROL_HEIGHT = 329;
        private const int CONTROL_WIDTH = 474;
        /// <summary>
        /// Interval written back whenever the pattern frequency changes.
        /// </summary>
        private const int _defaultPatternInterval = 1;

        #endregion

        #region Fields

        /// <summary>
        /// While true, OptionSet_ValueChanged ignores every option set except optPatternFrequency;
        /// it is set only for the span of InitializeControls.
        /// </summary>
        private bool _suspendOptionButtonHandling;
        /// <summary>
        /// True for the span of Setup; UpdateRecurrence, UpdateRangeEndDate and
        /// OnValueChangeCommitted all return early while it is set.
        /// </summary>
        private bool _isInitializing;
        /// <summary>
        /// When false, PopulateOptionSets leaves out the "No end date" choice, so only an end-by
        /// date can be chosen.
        /// </summary>
        private bool _allowNoEndDate = true;
        /// <summary>
        /// Starts true and is cleared only at the end of ResetRecurrencePatternValues, so
        /// OnValueChangeCommitted writes nothing until a pattern frequency change has run that
        /// method.
        /// </summary>
        private bool _suspendUpdate = true;
        /// <summary>
        /// Working schedule that all handlers edit in place; it stays null until Setup runs.
        /// </summary>
        private IControlSchedule _recurrenceData;
        /// <summary>
        /// Caption for the message box shown when committing a control value throws.
        /// </summary>
        private string RecurrenceDialog_MessageBox_Caption =
            Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.JobRecurrence;

        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxOccurs;
        private OptionList optPatternFrequency;
        private GroupBox groupBoxDaily;
        private Label lblPatternIntervalDaily;
        private NumericTextBox numericTextPatternIntervalDaily;
        private OptionList optPatternDaysOfWeek_Daily;
        private GroupBox groupBoxWeekly;
        private Panel panelActivePattern;
        private Checkbox chkSaturday;
        private Checkbox chkFriday;
        private Checkbox chkThursday;
        private Checkbox chkWednesday;
        private Checkbox chkTuesday;
        private Checkbox chkMonday;
        private Checkbox chkSunday;
        private Label lblPatternInterval1_Weekly;
        private GroupBox groupBoxDailyFrequency;
        private ComboBoxEditor cboEveryMinuteOrHour;
        private System.Windows.Forms.DateTimePicker dtmEveryEndTime;
        private System.Windows.Forms.DateTimePicker dtmEveryStartTime;
        private NumericUpDown nudEveryAmountOfTime;
        private System.Windows.Forms.DateTimePicker dtmOnceStartTime;
        private OptionList optPatternDailyFrequency;
        private GroupBox groupBoxEndWhen;
        private ComboCalendar dtpRangeEndDate;
        private ComboCalendar dtpRangeStartDate;
        private Label lblStartDate;
        private OptionList optRangeLimit;
        private Label label4;
        private System.Windows.Forms.DateTimePicker dtpRangeStartTime;
        private Label label1;
        private Label lblStartTime;
        private Button btnManageExcludedDates;
        private GroupBox groupBoxExclusions;

        #endregion

        #region Properties

        /// <summary>
        ///  Returns the resulting quartz schedule.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public IControlSchedule Schedule
        {
            // Calls Clone on the working schedule instead of returning _recurrenceData itself;
            // reading this before Setup throws because the field is still null.
            get { return (IControlSchedule)_recurrenceData.Clone(); }
        }

        private static Size PanelSize
        {
            get { return new Size(PANEL_WIDTH, PANEL_HEIGHT); }
        }

        private static Point PanelLocation
        {
            get { return new Point(0, 0); }
        }

        /// <summary>
        /// Builds a fresh daily schedule each time it is read; SetupAsDefault passes it to Setup.
        /// </summary>
        private static IControlSchedule DefaultRecurrence
        {
            get
            {
                // Takes the next quarter hour and, if it is under 15 minutes away, the quarter
                // after it. Example: at 10:07 the first call gives 10:15, only 7 minutes ahead, so
                // the second call moves it to 10:30.
                DateTime minDate = QuartzScheduler.GetNextGivenMinuteDate(DateTime.Now, 15);
                if (minDate.Subtract(DateTime.Now).Minutes < 15)
                    minDate = QuartzScheduler.GetNextGivenMinuteDate(minDate, 15);

                // Today's date anchors the default window of 19:00 to 05:00 below; the end time is
                // earlier than the start time on the same day.
                DateTime nowDate = DateTime.Now;

                return new Schedule()
                {
                    DayOfMonth = 2,
                    DaysOfWeek = DaysOfWeekTypes.All,
                    Frequency = FrequencyTypes.Daily,
                    Interval = 1,
                    MonthOfYear = DateTime.Now.Month,
                    RangeLimit = RangeLimitTypes.NoLimit,
                    RangeStartDate = minDate,
                    RangeEndDate = DateTime.Now.AddMonths(6),
                    DailyFrequency = DailyFrequencyTypes.Once,
                    DailyOneTimeStart = minDate,
                    DailyStartTime = new DateTime(nowDate.Year, nowDate.Month, nowDate.Day, 19, 0, 0, 0),
                    DailyEndTime = new DateTime(nowDate.Year, nowDate.Month, nowDate.Day, 5, 0, 0, 0),
                    DailyEveryTimeInterval = DailyTimeSelectionTypes.Hours,
                    DailyEveryTimeValue = 1,
                    RemoveRecurrenceSchedule = false
                };

            }
        }
        private RangeLimitTypes RangeLimit
        {
            get { return (RangeLimitTypes)optRangeLimit.Value; }
            set { optRangeLimit.Value = value; }
        }
        /// <summary>
        /// Joins the date from the calendar combo with the hour and minute from the time picker,
        /// with seconds dropped; the setter writes the same value into both.
        /// </summary>
        private DateTime RangeStartDate
        {
            get
            {
                DateTime time = dtpRangeStartTime.Value;
                DateTime date = (DateTime)dtpRangeStartDate.Value;
                return new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, 0);
            }
            set
            {
                dtpRangeStartDate.Value = value;
                dtpRangeStartTime.Value = value;
            }
        }
        private DateTime RangeEndDate
        {
            get { return (DateTime)dtpRangeEndDate.Value; }
            set { dtpRangeEndDate.Value = value; }
        }
        /// <summary>
        /// Convert.ToInt32 rounds the decimal value of the up-down control to a whole number.
        /// </summary>
        private int DailyEveryTimeValue
        {
            get { return Convert.ToInt32(nudEveryAmountOfTime.Value); }
            set { nudEveryAmountOfTime.Value = value; }
        }
        /// <summary>
        /// The getter always returns today's date carrying the picker's hour and minute, so only
        /// the time of day is meaningful.
        /// </summary>
        private DateTime DailyEndTime
        {
            get 
            {
                DateTime time = dtmEveryEndTime.Value;
                DateTime date = DateTime.Now;
                return new DateTime(date.Year, DateTime.Now.Month, DateTime.Now.Day, time.Hour, time.Minute, 0);
            }
            set
            {
                // DateTimePicker throws when Value lies outside its MinDate to MaxDate range, so
                // the extreme DateTime values are moved to today, keeping their hour and minute
                // (00:00 for MinValue, 23:59 for MaxValue).
                if (value == DateTime.MaxValue || value == DateTime.MinValue)
                {
                    DateTime date = DateTime.Now;
                    value = new DateTime(date.Year, DateTime.Now.Month, DateTime.Now.Day, value.Hour, value.Minute, 0);
                }
                
                dtmEveryEndTime.Value = value; 
            }
        }
        /// <summary>
        /// Same today-anchored time handling as DailyEndTime, applied to the start of the run
        /// window.
        /// </summary>
        private DateTime DailyStartTime
        {
            get
            {
                DateTime time = dtmEveryStartTime.Value;
                DateTime date = DateTime.Now;
                return new DateTime(date.Year, DateTime.Now.Month, DateTime.Now.Day, time.Hour, time.Minute, 0);
            }
            set 
            {
                if (value == DateTime.MaxValue || value == DateTime.MinValue)
                {
                    DateTime date = DateTime.Now;
                    value = new DateTime(date.Year, DateTime.Now.Month, DateTime.Now.Day, value.Hour, value.Minute, 0);
                }

                dtmEveryStartTime.Value = value; 
            }
        }
        private DateTime DailyOneTimeStart
        {
            get { return dtmOnceStartTime.Value; }
            set { dtmOnceStartTime.Value = value; }
        }
        private DailyTimeSelectionTypes DailyEveryTimeInterval
        {
            get { return (DailyTimeSelectionTypes)cboEveryMinuteOrHour.Value; }
            set { cboEveryMinuteOrHour.Value = value; }
        }
        /// <summary>
        /// The setter enables only the inputs for the chosen mode: the single start time for Once,
        /// or the amount, unit and run window for Every.
        /// </summary>
        private DailyFrequencyTypes PatternDailyFrequency
        {
            get { return (DailyFrequencyTypes)optPatternDailyFrequency.Value; }
            set 
            {
                if (value == DailyFrequencyTypes.Once)
                {
                    dtmOnceStartTime.Enabled = true;
                    nudEveryAmountOfTime.Enabled = false;
                    cboEveryMinuteOrHour.Enabled = false;
                    dtmEveryEndTime.Enabled = false;
                    dtmEveryStartTime.Enabled = false;
                }
                else
                {
                    dtmOnceStartTime.Enabled = false;
                    nudEveryAmountOfTime.Enabled = true;
                    cboEveryMinuteOrHour.Enabled = true;
                    dtmEveryEndTime.Enabled = true;
                    dtmEveryStartTime.Enabled = true;
                }
                optPatternDailyFrequency.Value = value; 
            }
        }
        private FrequencyTypes PatternFrequency
        {
            get { return (FrequencyTypes)optPatternFrequency.Value; }
            set { optPatternFrequency.Value = value; }
        }
        /// <summary>
        /// The days come from a different control for each frequency, so PatternFrequency must
        /// already hold the intended value before this is read or written.
        /// </summary>
        private DaysOfWeekTypes PatternDaysOfWeek
        {
            get
            {
                if (this.PatternFrequency == FrequencyTypes.Daily)
                    return (DaysOfWeekTypes)optPatternDaysOfWeek_Daily.Value;

                // Weekly days are the bitwise OR of the ticked checkboxes; with none ticked the
                // result is None.
                if (this.PatternFrequency == FrequencyTypes.Weekly)
                {
                    DaysOfWeekTypes days = DaysOfWeekTypes.None;
                    if (this.chkSunday.Checked) days |= DaysOfWeekTypes.Sunday;
                    if (this.chkMonday.Checked) days |= DaysOfWeekTypes.Monday;
                    if (this.chkTuesday.Checked) days |= DaysOfWeekTypes.Tuesday;
                    if (this.chkWednesday.Checked) days |= DaysOfWeekTypes.Wednesday;
                    if (this.chkThursday.Checked) days |= DaysOfWeekTypes.Thursday;
                    if (this.chkFriday.Checked) days |= DaysOfWeekTypes.Friday;
                    if (this.chkSaturday.Checked) days |= DaysOfWeekTypes.Saturday;
                    return days;
                }
                // Any frequency other than Daily or Weekly has no day selection.
                return DaysOfWeekTypes.None;
            }
            set
            {
                // The daily option set offers only two choices, so any value other than exactly
                // AllWeekdays shows as every day.
                if (this.PatternFrequency == FrequencyTypes.Daily)
                {
                    optPatternDaysOfWeek_Daily.Value = value == DaysOfWeekTypes.AllWeekdays
                        ? DaysOfWeekTypes.AllWeekdays
                        : DaysOfWeekTypes.All;
                }
                else if (this.PatternFrequency == FrequencyTypes.Weekly)
                {
                    // All boxes are cleared first so that days absent from the new value do not
                    // stay ticked.
                    this.chkSunday.Checked = false;
                    this.chkMonday.Checked = false;
                    this.chkTuesday.Checked = false;
                    this.chkWednesday.Checked = false;
                    this.chkThursday.Checked = false;
                    this.chkFriday.Checked = false;
                    this.chkSaturday.Checked = false;

                    DaysOfWeekTypes newValue = value;
                    if ((newValue & DaysOfWeekTypes.Sunday) == DaysOfWeekTypes.Sunday)
                        this.chkSunday.Checked = true;
                    if ((newValue & DaysOfWeekTypes.Monday) == DaysOfWeekTypes.Monday)
                        this.chkMonday.Checked = true;
                    if ((newValue & DaysOfWeekTypes.Tuesday) == DaysOfWeekTypes.Tuesday)
                        this.chkTuesday.Checked = true;
                    if ((newValue & DaysOfWeekTypes.Wednesday) == DaysOfWeekTypes.Wednesday)
                        this.chkWednesday.Checked = true;
                    if ((newValue & DaysOfWeekTypes.Thursday) == DaysOfWeekTypes.Thursday)
                        this.chkThursday.Checked = true;
                    if ((newValue & DaysOfWeekTypes.Friday) == DaysOfWeekTypes.Friday)
                        this.chkFriday.Checked = true;
                    if ((newValue & DaysOfWeekTypes.Saturday) == DaysOfWeekTypes.Saturday)
                        this.chkSaturday.Checked = true;
                }
            }
        }
        /// <summary>
        /// Reads and writes the interval as text from the daily interval box.
        /// </summary>
        private int PatternInterval
        {
            get
            {
                string value = numericTextPatternIntervalDaily.Text;
                // Text that is not a whole number makes Convert.ToInt32 throw; when this runs
                // inside OnValueChangeCommitted the catch there shows the message and reselects
                // the box.
                return Convert.ToInt32(value);
            }
            set
            {
                string txt = value.ToString();
                numericTextPatternIntervalDaily.Text = txt;
            }
        }

        #endregion

        #region Constructors

        public QuartzScheduler()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets up the control to the schedule parameters. Sets allowEndDate to true.
        /// </summary>
        public void SetupAsDefault()
        {
            // Always allows the "No end date" choice.
            Setup(DefaultRecurrence, true /*allowNoEndDate*/);
        }
        /// <summary>
        /// Sets up the control to the schedule parameters. Sets allowEndDate to true.
        /// </summary>
        /// <param name="sched">The schedule object which contains the schedule values.</param>
        public void Setup(IControlSchedule sched)
        {
            Setup(sched, true /*allowNoEndDate*/);
        }
        /// <summary>
        /// The caller's schedule is never edited; only its clone is. A null sched throws on the
        /// Clone call.
        /// </summary>
        public void Setup(IControlSchedule sched, bool allowEndDate)
        {
            try
            {
                // Raised before any control is touched so that the value changes made during
                // population are not treated as user edits.
                _isInitializing = true;

                _allowNoEndDate = allowEndDate;

                _recurrenceData = sched.Clone() as IControlSchedule;

                // An argument of false subscribes the handlers; Dispose passes true to remove
                // them.
                HookControlEvents(false);

                // populate controls with schedule values
                this.InitializeControls();
            }
            finally
            {
                // Cleared in finally so an exception during population does not leave every
                // handler disabled.
                _isInitializing = false;
            }
        }

        #endregion  

        #region Private Methods

        #region Setup Fields

        /// <summary>
        /// Fills the option lists and then copies each schedule value into its control; the order
        /// of the assignments matters.
        /// </summary>
        private void InitializeControls()
        {
            try
            {
                _suspendOptionButtonHandling = true;

                this.PopulateMinuteHourCombos();
                this.PopulateOptionSets();
                SetUseMnemonicsForOptionSets(this);

                // The range start setter writes both the date combo and the start time picker.
                this.RangeLimit = _recurrenceData.RangeLimit;
                this.RangeStartDate = _recurrenceData.RangeStartDate;
                // The parsed string equals DateTime.MinValue, so a schedule with no end date set
                // shows its start date as the end instead.
                this.RangeEndDate = (_recurrenceData.RangeEndDate ==
                        DateTime.Parse("1/1/0001 12:00:00 AM", new CultureInfo("en-US")))
                        ? _recurrenceData.RangeStartDate
                        : _recurrenceData.RangeEndDate;

                // Goes through the property setter so the Once or Every inputs are enabled to
                // match.
                this.PatternDailyFrequency = _recurrenceData.DailyFrequency;
                // Setting the frequency can run PatternFrequencyOptionSet_ValueChanged, which
                // resets the interval and days, so those two are assigned after it; the days
                // setter also depends on this frequency.
                this.PatternFrequency = _recurrenceData.Frequency;
                this.PatternInterval = _recurrenceData.Interval;
                this.PatternDaysOfWeek = _recurrenceData.DaysOfWeek;

                this.DailyStartTime = _recurrenceData.DailyStartTime;
                this.DailyEndTime = _recurrenceData.DailyEndTime;
                this.DailyEveryTimeInterval = _recurrenceData.DailyEveryTimeInterval;
                // A stored amount of zero or less shows as 1.
                this.DailyEveryTimeValue = (_recurrenceData.DailyEveryTimeValue > 0)
                        ? _recurrenceData.DailyEveryTimeValue
                        : 1;
                this.DailyOneTimeStart = _recurrenceData.DailyOneTimeStart;
            }
            finally
            {
                _suspendOptionButtonHandling = false;
            }
        }
        /// <summary>
        /// Items are cleared before being added, so repeated Setup calls do not duplicate them. The
        /// ampersands mark mnemonic letters, which SetUseMnemonicsForOptionSets turns on.
        /// </summary>
        private void PopulateOptionSets()
        {
            // clear all the values
            optPatternFrequency.Items.Clear();
            optPatternFrequency.Items.Add(FrequencyTypes.Daily, "&Daily");
            optPatternFrequency.Items.Add(FrequencyTypes.Weekly, "&Weekly");

            optRangeLimit.Items.Clear();
            if (_allowNoEndDate)
            {
                optRangeLimit.Items.Add(RangeLimitTypes.NoLimit, "N&o end date");
            }
            else
            {
                // With no "No end date" item, the list is moved down 20 pixels and shrunk by 20 so
                // the remaining item keeps its place beside the end date combo.
                optRangeLimit.Top += 20;
                optRangeLimit.Height -= 20;
            }
            optRangeLimit.Items.Add(RangeLimitTypes.LimitByDate, "End &by");

            optPatternDaysOfWeek_Daily.Items.Clear();
            optPatternDaysOfWeek_Daily.Items.Add(DaysOfWeekTypes.All, "E&very");
            optPatternDaysOfWeek_Daily.Items.Add(DaysOfWeekTypes.AllWeekdays, "Every wee&kday");


            optPatternDailyFrequency.Items.Clear();
            optPatternDailyFrequency.Items.Add(DailyFrequencyTypes.Once, "Occurs &once at");
            optPatternDailyFrequency.Items.Add(DailyFrequencyTypes.Every, "Occurs &every");
        }
        private void PopulateMinuteHourCombos()
        {
            cboEveryMinuteOrHour.Items.Clear();
            cboEveryMinuteOrHour.Items.Add(DailyTimeSelectionTypes.Minutes, "minute(s)");
            cboEveryMinuteOrHour.Items.Add(DailyTimeSelectionTypes.Hours, "hour(s)");
        }
        /// <summary>
        /// Walks every descendant recursively, because the option sets sit inside group boxes and
        /// panels rather than directly on this control.
        /// </summary>
        private static void SetUseMnemonicsForOptionSets(Control parent)
        {
            if (parent == null || parent.Controls.Count == 0)
                return;

            foreach (Control c in parent.Controls)
            {
                UltraOptionSet optionSet = c as UltraOptionSet;
                if (optionSet != null)
                    optionSet.UseMnemonics = true;

                if (c.Controls.Count > 0)
                    SetUseMnemonicsForOptionSets(c);
            }
        }

        #endregion

        #region Event Hooking

        private void HideAllPatternFrequencyGroupBoxes()
        {
            groupBoxDaily.Visible = false;
            groupBoxWeekly.Visible = false;
        }
        /// <summary>
        /// Each helper walks the whole control tree from this control, adding handlers when unhook
        /// is false and removing them when it is true.
        /// </summary>
        private void HookControlEvents(bool unhook)
        {
            this.HookButtonClick(this, unhook);
            this.HookCheckedChanged(this, unhook);
            this.HookValueChanged(this, unhook);
            this.HookTextChanged(this, unhook);
            this.HookLeave(this, unhook);
        }

        #region Hook Button Events
        /// <summary>
        /// Subscribes every UltraOptionSet found at any depth to OptionSet_ValueChanged.
        /// </summary>
        private void HookValueChanged(Control parent, bool unhook)
        {
            if (parent == null || parent.Controls.Count == 0)
                return;

            foreach (Control c in parent.Controls)
            {
                UltraOptionSet optionSet = c as UltraOptionSet;
                if (optionSet != null)
                {
                    if (unhook)
                        optionSet.ValueChanged -= this.OptionSet_ValueChanged;
                    else
                        optionSet.ValueChanged += this.OptionSet_ValueChanged;
                }

                if (c.Controls.Count > 0)
                    HookValueChanged(c, unhook);
            }
        }
        /// <summary>
        /// Only btnManageExcludedDates is acted on by Button_Clicked, but every Button in the tree
        /// is subscribed.
        /// </summary>
        private void HookButtonClick(Control parent, bool unhook)
        {
            if (parent == null || parent.Controls.Count == 0)
                return;

            foreach (Control c in parent.Controls)
            {
                Button button = c as Button;
                if (button != null)
                {
                    if (unhook)
                        button.Click -= this.Button_Clicked;
                    else
                        button.Click += this.Button_Clicked;
                }

                if (c.Controls.Count > 0)
                    HookButtonClick(c, unhook);
            }
        }
        #endregion

        #region Hook Text Events
        /// <summary>
        /// Covers the editor types listed below; drop-down-list combos are skipped because their
        /// text cannot be typed.
        /// </summary>
        private void HookTextChanged(Control parent, bool unhook)
        {
            if (parent == null) return;

            if (parent.Controls.Count > 0)
            {
                foreach (Control c in parent.Controls)
                {
                    if (c is UltraTextEditor || c is UltraComboEditor || c is UltraCalendarCombo ||
                        c is System.Windows.Forms.DateTimePicker ||
                        c is UltraNumericEditor)
                    {
                        UltraComboEditor comboEditor = c as UltraComboEditor;
                        if (comboEditor != null && comboEditor.DropDownStyle == DropDownStyle.DropDownList)
                            continue;

                        if (unhook)
                            c.TextChanged -= this.TextBasedControl_TextChanged;
                        else
                            c.TextChanged += this.TextBasedControl_TextChanged;
                    }

                    if (c.Controls.Count > 0)
                        HookTextChanged(c, unhook);
                }
            }
        }
        #endregion

        #region Hook Checkbox Events
        /// <summary>
        /// Every UltraCheckEditor found at any depth commits its state as the days-of-week value.
        /// </summary>
        private void HookCheckedChanged(Control parent, bool unhook)
        {
            if (parent == null) return;

            if (parent.Controls.Count > 0)
            {
                foreach (Control c in parent.Controls)
                {
                    UltraCheckEditor checkbox = c as UltraCheckEditor;
                    if (checkbox != null)
                    {
                        if (unhook)
                            checkbox.CheckedChanged -= this.CheckBox_CheckedChanged;
                        else
                            checkbox.CheckedChanged += this.CheckBox_CheckedChanged;
                    }

                    if (c.Controls.Count > 0)
                        HookCheckedChanged(c, unhook);
                }
            }
        }
        #endregion

        /// <summary>
        /// Leave is where values typed into the listed editors are checked and committed; see
        /// OnLeaveControl.
        /// </summary>
        private void HookLeave(Control parent, bool unhook)
        {
            if (parent == null) return;

            if (parent.Controls.Count > 0)
            {
                foreach (Control c in parent.Controls)
                {
                    if (c is UltraTextEditor || c is UltraCheckEditor ||
                        c is UltraComboEditor || c is UltraCalendarCombo ||
                        c is NumericUpDown || c is UltraNumericEditor || c is System.Windows.Forms.DateTimePicker)
                    {
                        if (!unhook)
                            c.Leave += this.OnLeaveControl;
                        else
                            c.Leave -= this.OnLeaveControl;
                    }

                    if (c.Controls.Count > 0)
                        HookLeave(c, unhook);
                }
            }
        }
        #endregion

        #region Fields Handling
        /// <summary>
        /// Restores the interval to 1 and the days to the frequency's default: every day for Daily,
        /// or only the range start date's weekday for Weekly.
        /// </summary>
        private void ResetRecurrencePatternValues(FrequencyTypes patternFrequency)
        {
            try
            {
                // Keeps the checkbox and option writes below from committing part-way through;
                // finally clears the flag, which is also what first enables OnValueChangeCommitted
                // after Setup.
                _suspendUpdate = true;

                switch (patternFrequency)
                {
                    case FrequencyTypes.Daily:
                    case FrequencyTypes.Weekly:
                        this.PatternInterval = _defaultPatternInterval;
                        // Example: a range start on a Wednesday gives the Wednesday flag, so only
                        // chkWednesday ends up ticked.
                        this.PatternDaysOfWeek = (patternFrequency == FrequencyTypes.Daily)
                                ? DaysOfWeekTypes.All
                                : GetDaysOfWeekFromDayOfWeek(this.RangeStartDate.DayOfWeek);
                        break;
                }
            }
            finally
            {
                _suspendUpdate = false;
            }
        }
        /// <summary>
        /// If the start date is earlier than the stored end date, writes the stored end date back
        /// into the end date combo; it does nothing during setup or while updates are suspended.
        /// </summary>
        private void UpdateRangeEndDate()
        {
            if (!_isInitializing && !_suspendUpdate &&
                    Convert.ToDateTime(dtpRangeStartDate.Value) < _recurrenceData.RangeEndDate)
            {
                RangeEndDate = _recurrenceData.RangeEndDate;
            }
        }
        /// <summary>
        /// Produces the three-letter English day name and an unpadded month/day/year, matching the
        /// "ddd M/d/yyyy" format of the date combos.
        /// </summary>
        private static string UpdateEndDateText(DateTime dateTime)
        {
            return dateTime.DayOfWeek.ToString().Substring(0, 3) + " " + dateTime.Month + "/" +
                                dateTime.Day + "/" + dateTime.Year;
        }

        #endregion

        #region Conversion Functions
        /// <summary>
        /// Adds one hour and then drops minutes and seconds, so 10:40 gives 11:00 and 10:00 also
        /// gives 11:00; with no value it starts from UtcNow.
        /// </summary>
        private static DateTime GetEvenHourDate(DateTime? dateUtc)
        {
            if (!dateUtc.HasValue)
                dateUtc = DateTime.UtcNow;

            DateTime d = dateUtc.Value.AddHours(1);
            return new DateTime(d.Year, d.Month, d.Day, d.Hour, 0, 0);
        }
        /// <summary>
        /// Returns the first multiple of minuteBase strictly after the given minute within the
        /// hour, with seconds dropped; a null date starts from UtcNow.
        /// </summary>
        public static DateTime GetNextGivenMinuteDate(DateTime? dateUtc, int minuteBase)
        {
            if (minuteBase < 0 || minuteBase > 59)
                throw new ArgumentException("minuteBase must be >=0 and <= 59");

            if (!dateUtc.HasValue)
                dateUtc = DateTime.UtcNow;

            DateTime d = dateUtc.Value;
            // A base of 0 has no multiple inside the hour, so it rounds up to the next whole hour.
            if (minuteBase == 0)
            {
                d = d.AddHours(1);
                return new DateTime(d.Year, d.Month, d.Day, d.Hour, 0, 0);
            }

            // For non-zero, calculate offset
            int minute = d.Minute;
            // Example with base 15: minute 7 gives 0 and 15, minute 15 gives 1 and 30, and minute
            // 50 gives 3 and 60.
            int multiple = minute / minuteBase;
            int next = minuteBase * (multiple + 1);

            // A value of 60 or more leaves the hour, so the else branch moves to the start of the
            // next hour; AddHours carries 23:50 over to 00:00 on the next day.
            if (next < 60)
            {
                return new DateTime(d.Year, d.Month, d.Day, d.Hour, next, 0);
            }
            else
            {
                d = d.AddHours(1);
                return new DateTime(d.Year, d.Month, d.Day, d.Hour, 0, 0);
            }
        }
        #endregion

        #region UpdateValues

        /// <summary>
        /// Copies the pattern and range values from the controls into the working schedule; it is
        /// called after a pattern frequency change.
        /// </summary>
        private void UpdateRecurrence()
        {
            // don't update during set up of the control
            if (_isInitializing || _recurrenceData == null)
                return;

            // This is the working object itself, so each assignment changes _recurrenceData
            // directly.
            IControlSchedule rSched = _recurrenceData;
            rSched.Frequency = this.PatternFrequency;
            rSched.DaysOfWeek = this.PatternDaysOfWeek;
            rSched.RangeStartDate = this.RangeStartDate;
            rSched.Interval = this.PatternInterval;
            rSched.RangeLimit = this.RangeLimit;
            rSched.RangeStartDate = this.RangeStartDate;
            rSched.RangeEndDate = this.RangeEndDate;
        }
        /// <summary>
        /// Maps a DayOfWeek to one DaysOfWeekTypes value by bit position.
        /// </summary>
        public static DaysOfWeekTypes GetDaysOfWeekFromDayOfWeek(DayOfWeek dayOfWeek)
        {
            int iDayOfWeek = (int)dayOfWeek;
            // Raises 2 to the DayOfWeek number: Sunday (0) gives 1, Wednesday (3) gives 8,
            // Saturday (6) gives 64.
            int nValue = (int)Math.Pow(2, iDayOfWeek);
            return (DaysOfWeekTypes)nValue;
        }

        #endregion

        #region Control Event Handling

        /// <summary>
        /// Opens the exclusion dialog with the current exclusions; all three lists are replaced
        /// only when the dialog returns OK, and cancelling leaves them unchanged.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button == null) return;

            // Manage Excluded Dates Button
            if (button == btnManageExcludedDates)
            {
                using (QuartzSchedulerExclusionDialog dlg =
                        new QuartzSchedulerExclusionDialog(
                            _recurrenceData.ExcludedAnnual,
                            _recurrenceData.ExcludedDays,
                            _recurrenceData.ExcludedDates))
                {
                    DialogResult result = dlg.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        _recurrenceData.ExcludedAnnual = dlg.AnnualExclusions;
                        _recurrenceData.ExcludedDays = dlg.DayExclusions;
                        _recurrenceData.ExcludedDates = dlg.DateExclusions;
                    }
                }
            }
        }
        /// <summary>
        /// Routes an option-set change to its own handling, then commits it with a property id
        /// naming what changed.
        /// </summary>
        private void OptionSet_ValueChanged(object sender, EventArgs e)
        {
            UltraOptionSet option = sender as UltraOptionSet;
            // The frequency option set still runs during population because it has to show the
            // matching Daily or Weekly box.
            if (_suspendOptionButtonHandling && option != optPatternFrequency)
                return;

            // ClearedSendAsResource is used only as a "no specific property" marker;
            // OnValueChangeCommitted then relies on the sender checks alone.
            PropertyIds propId = PropertyIds.ClearedSendAsResource;
            if (option == optPatternFrequency)
            {
                this.PatternFrequencyOptionSet_ValueChanged(option);
                propId = PropertyIds.PatternFrequency;
            }
            else if (option == optRangeLimit)
            {
                propId = PropertyIds.RangeLimit;
            }
            else if (option == this.optPatternDailyFrequency && option != null)
            {
                // Goes through the setter to switch which inputs are enabled; the commit then
                // writes DailyFrequency and DailyOneTimeStart through the sender checks.
                this.PatternDailyFrequency = (DailyFrequencyTypes)option.Value;
            }
            else if (option == this.optPatternDaysOfWeek_Daily && this.optPatternDaysOfWeek_Daily != null)
            {
                // The weekday choice forces the interval back to 1.
                if ((DaysOfWeekTypes)optPatternDaysOfWeek_Daily.Value ==
                        DaysOfWeekTypes.AllWeekdays)
                {
                    this.PatternInterval = 1;
                }

                propId = PropertyIds.PatternDaysOfWeek;
            }

            // An option set that has no selection commits nothing.
            if (option != null && option.Value != null)
                this.OnValueChangeCommitted(option, propId);
        }
        /// <summary>
        /// Shows the group box for the chosen frequency inside panelActivePattern and resets the
        /// pattern values for it.
        /// </summary>
        private void PatternFrequencyOptionSet_ValueChanged(UltraOptionSet option)
        {
            if (option != null && option.Value is FrequencyTypes)
            {
                // Both boxes are hidden first so that only the chosen one is visible afterwards.
                this.HideAllPatternFrequencyGroupBoxes();

                GroupBox chosenGroupBox = null;
                if ((FrequencyTypes)option.Value == FrequencyTypes.Daily)
                    chosenGroupBox = groupBoxDaily;
                else if ((FrequencyTypes)option.Value == FrequencyTypes.Weekly)
                    chosenGroupBox = groupBoxWeekly;

                if (chosenGroupBox != null)
                {
                    // The box is placed at the panel origin, sized by the PANEL constants, moved
                    // into the panel and given the tab index after the option set.
                    chosenGroupBox.Location = PanelLocation;
                    chosenGroupBox.Size = PanelSize;
                    chosenGroupBox.Parent = this.panelActivePattern;
                    chosenGroupBox.TabIndex = option.TabIndex + 1;
                    // The reset comes before UpdateRecurrence so that the defaults it writes into
                    // the controls are the values copied into the schedule.
                    this.ResetRecurrencePatternValues(this.PatternFrequency);
                    this.UpdateRecurrence();
                    this.UpdateRangeEndDate();
                    chosenGroupBox.Visible = true;
                }
            }
        }
        /// <summary>
        /// Copies the value of the control that changed into the working schedule; a failure is
        /// shown to the user and focus returns to that control.
        /// </summary>
        private void OnValueChangeCommitted(Control sender, PropertyIds recurrencePropId)
        {
            // do not update when suspended or initializing
            if (sender == null) return;
            // Returns during Setup and until ResetRecurrencePatternValues has first cleared
            // _suspendUpdate.
            if (_suspendUpdate || _isInitializing)
                return;

            try
            {
                // These checks are separate ifs keyed on the sender, so they run even when the
                // property id is the marker value.
                if (sender == dtpRangeStartTime)
                    _recurrenceData.RangeStartDate = this.RangeStartDate;
                if (sender == dtmEveryStartTime)
                    _recurrenceData.DailyStartTime = this.DailyStartTime;
                if (sender == dtmEveryEndTime)
                    _recurrenceData.DailyEndTime = this.DailyEndTime;
                if (sender == nudEveryAmountOfTime)
                    _recurrenceData.DailyEveryTimeValue = this.DailyEveryTimeValue;
                if (sender == optPatternDailyFrequency)
                {
                    _recurrenceData.DailyFrequency = this.PatternDailyFrequency;
                    _recurrenceData.DailyOneTimeStart = this.DailyOneTimeStart;
                }
                if (sender == dtmOnceStartTime)
                    _recurrenceData.DailyOneTimeStart = this.DailyOneTimeStart;
                if (sender == cboEveryMinuteOrHour)
                    _recurrenceData.DailyEveryTimeInterval = this.DailyEveryTimeInterval;

                // Property-specific writes run only for a real id; every one except an end date
                // change also restores the end date combo through UpdateRangeEndDate.
                if (recurrencePropId != PropertyIds.ClearedSendAsResource)
                {
                    switch (recurrencePropId)
                    {
                        case PropertyIds.PatternDaysOfWeek:
                            _recurrenceData.DaysOfWeek = this.PatternDaysOfWeek;
                            break;
                        case PropertyIds.PatternFrequency:
                            _recurrenceData.Frequency = this.PatternFrequency;
                            break;
                        case PropertyIds.PatternInterval:
                            _recurrenceData.Interval = this.PatternInterval;
                            break;
                        case PropertyIds.RangeEndDate:
                            _recurrenceData.RangeEndDate = this.RangeEndDate;
                            break;
                        case PropertyIds.RangeLimit:
                            _recurrenceData.RangeLimit = this.RangeLimit;
                            break;
                        case PropertyIds.RangeStartDate:
                            _recurrenceData.RangeStartDate = this.RangeStartDate;
                            break;
                    }
                    if (recurrencePropId != PropertyIds.RangeEndDate)
                        this.UpdateRangeEndDate();
                }
            }
            catch (Exception exception)
            {
                // Any exception thrown while reading a control or writing the schedule is shown
                // here rather than passed on.
                string message = exception.Message;
                MessageBox.Show(message, RecurrenceDialog_MessageBox_Caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);

                // reselect this part of the entry
                sender.Select();

                // After reselecting the control, text editors and editable combos get their text
                // selected and checkbox editors are ticked.
                UltraTextEditor textbox = sender as UltraTextEditor;
                UltraComboEditor combobox = sender as Infragistics.Win.UltraWinEditors.UltraComboEditor;
                UltraCheckEditor checkBox = sender as UltraCheckEditor;

                if (textbox != null)
                    textbox.SelectAll();
                else if (combobox != null && combobox.DropDownStyle == DropDownStyle.DropDown)
                    combobox.SelectAll();
                else if (checkBox != null)
                    checkBox.Checked = true;
            }
        }
        /// <summary>
        /// Checks and commits a value when focus leaves the control; senders not listed below are
        /// ignored.
        /// </summary>
        private void OnLeaveControl(object sender, EventArgs e)
        {
            if (sender == this.numericTextPatternIntervalDaily)
            {
                OnValueChangeCommitted(sender as Control, PropertyIds.PatternInterval);
                return;
            }
            else if (sender == dtpRangeEndDate)
            {
                DateTime dt;
                // An end date whose value does not parse as a date is replaced by the start date
                // and focus returns to the combo.
                if (!DateTime.TryParse(dtpRangeEndDate.Value.ToString(), out dt))
                {
                    dtpRangeEndDate.Text = dtpRangeStartDate.Text;
                    dtpRangeEndDate.Value = dtpRangeStartDate.Value;
                    dtpRangeEndDate.Focus();
                }
                else
                {
                    // make sure the date is not before the start date
                    if (Convert.ToDateTime(dtpRangeStartDate.Value) > Convert.ToDateTime(dtpRangeEndDate.Value))
                    {
                        // An end date before the start date is pulled up to the start date. The
                        // check against today runs after this one, so a result earlier than today
                        // becomes today.
                        dtpRangeEndDate.Text = dtpRangeStartDate.Text;
                        dtpRangeEndDate.Value = dtpRangeStartDate.Value;
                        dtpRangeEndDate.Focus();
                    }
                    if (Convert.ToDateTime(dtpRangeEndDate.Value) < DateTime.Today)
                    {
                        dtpRangeEndDate.Text = UpdateEndDateText(DateTime.Today);
                        dtpRangeEndDate.Value = DateTime.Today;
                        dtpRangeEndDate.Focus();
                    }
                }
                OnValueChangeCommitted(sender as Control, Infragistics.Win.UltraWinSchedule.PropertyIds.RangeEndDate);
                return;
            }
            else if (sender == dtpRangeStartDate)
            {
                DateTime dt;
                // An unparsable start date becomes today; a valid one may restore the end date
                // combo from the stored end date.
                if (!DateTime.TryParse(dtpRangeStartDate.Value.ToString(), out dt))
                {
                    dtpRangeStartDate.Text = UpdateEndDateText(DateTime.Today);
                    dtpRangeStartDate.Value = DateTime.Today;
                    dtpRangeStartDate.Focus();
                }
                else
                {
                    this.UpdateRangeEndDate();
                    UpdateEndDateText(Convert.ToDateTime(dtpRangeStartDate.Value));
                }
                OnValueChangeCommitted(sender as Control, Infragistics.Win.UltraWinSchedule.PropertyIds.RangeStartDate);
                return;
            }
            else if (sender == nudEveryAmountOfTime)
            {
                // Keeps the amount within range for its unit: minutes are capped at 59 with 0
                // becoming 5, hours are capped at 23 with 0 becoming 1. Example: 75 minutes
                // becomes 59.
                if (this.DailyEveryTimeInterval == DailyTimeSelectionTypes.Minutes)
                {
                    if (nudEveryAmountOfTime.Value > 59)
                    {
                        nudEveryAmountOfTime.Value = 59;
                    }
                    if (nudEveryAmountOfTime.Value == 0)
                    {
                        nudEveryAmountOfTime.Value = 5;
                    }
                }
                else
                {
                    if (nudEveryAmountOfTime.Value > 23)
                    {
                        nudEveryAmountOfTime.Value = 23;
                    }
                    if (nudEveryAmountOfTime.Value == 0)
                    {
                        nudEveryAmountOfTime.Value = 1;
                    }
                }

                // The marker id means only the sender check writes DailyEveryTimeValue.
                OnValueChangeCommitted(sender as Control, Infragistics.Win.UltraWinSchedule.PropertyIds.ClearedSendAsResource);
            }
            else if (sender == cboEveryMinuteOrHour)
            {
                OnValueChangeCommitted(sender as Control, Infragistics.Win.UltraWinSchedule.PropertyIds.ClearedSendAsResource);
            }
        }
        /// <summary>
        /// Any checkbox change commits the whole set of weekday checkboxes as the days of week.
        /// </summary>
        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            OnValueChangeCommitted(sender as Control, PropertyIds.PatternDaysOfWeek);
        }
        /// <summary>
        /// Commits time picker edits as soon as their text changes, and reacts to typing in a
        /// numeric editor.
        /// </summary>
        private void TextBasedControl_TextChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.DateTimePicker dtPicker = sender as System.Windows.Forms.DateTimePicker;
            UltraNumericEditor numericTextBox = sender as UltraNumericEditor;
            // The four time pickers have no extra checks, so each change is committed at once
            // through the sender checks.
            if (dtPicker != null)
            {
                // no validation concerns - automatically committed
                if (dtPicker == dtmEveryStartTime || dtPicker == dtmEveryEndTime ||
                    dtPicker == dtpRangeStartTime || dtPicker == dtmOnceStartTime)
                {
                    OnValueChangeCommitted(dtPicker, Infragistics.Win.UltraWinSchedule.PropertyIds.ClearedSendAsResource);
                    return;
                }
            }
            else if (numericTextBox != null)
            {
                // Only typing counts; text changes made by code while the box has no focus are
                // ignored.
                if (!numericTextBox.Focused)
                    return;

                // Typing a daily interval selects the "every day" choice, because the weekday
                // choice allows only an interval of 1; this change goes through
                // OptionSet_ValueChanged and is committed.
                if (numericTextBox == this.numericTextPatternIntervalDaily)
                    optPatternDaysOfWeek_Daily.Value = DaysOfWeekTypes.All;
            }
        }

        #endregion
        
        #endregion

        #region Controls Overrides

        /// <summary>
        /// Removes the handlers added by Setup before releasing the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.HookControlEvents(true);

                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Runs after base.OnLoad, so this size replaces the designer size at load time.
            this.Size = new System.Drawing.Size(CONTROL_WIDTH, CONTROL_HEIGHT);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Creates and lays out the child controls; groupBoxWeekly starts hidden on the control
        /// surface and groupBoxDaily starts hidden inside panelActivePattern until the frequency
        /// handler moves one of them into the panel and shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            this.groupBoxExclusions = new GroupBox(this.components);
            this.btnManageExcludedDates = new Button(this.components);
            this.groupBoxEndWhen = new GroupBox(this.components);
            this.lblStartTime = new Label(this.components);
            this.dtpRangeStartTime = new System.Windows.Forms.DateTimePicker();
            this.dtpRangeEndDate = new ComboCalendar(this.components);
            this.dtpRangeStartDate = new ComboCalendar(this.components);
            this.lblStartDate = new Label(this.components);
            this.optRangeLimit = new OptionList(this.components);
            this.groupBoxDailyFrequency = new GroupBox(this.components);
            this.label1 = new Label(this.components);
            this.cboEveryMinuteOrHour = new ComboBoxEditor(this.components);
            this.dtmEveryEndTime = new System.Windows.Forms.DateTimePicker();
            this.dtmEveryStartTime = new System.Windows.Forms.DateTimePicker();
            this.label4 = new Label(this.components);
            this.nudEveryAmountOfTime = new NumericUpDown(this.components);
            this.dtmOnceStartTime = new System.Windows.Forms.DateTimePicker();
            this.optPatternDailyFrequency = new OptionList(this.components);
            this.groupBoxWeekly = new GroupBox(this.components);
            this.chkSaturday = new Checkbox(this.components);
            this.chkFriday = new Checkbox(this.components);
            this.chkThursday = new Checkbox(this.components);
            this.chkWednesday = new Checkbox(this.components);
            this.chkTuesday = new Checkbox(this.components);
            this.chkMonday = new Checkbox(this.components);
            this.chkSunday = new Checkbox(this.components);
            this.lblPatternInterval1_Weekly = new Label(this.components);
            this.groupBoxDaily = new GroupBox(this.components);
            this.lblPatternIntervalDaily = new Label(this.components);
            this.numericTextPatternIntervalDaily = new NumericTextBox(this.components);
            this.optPatternDaysOfWeek_Daily = new OptionList(this.components);
            this.panelActivePattern = new Panel(this.components);
            this.groupBoxOccurs = new GroupBox(this.components);
            this.optPatternFrequency = new OptionList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxExclusions)).BeginInit();
            this.groupBoxExclusions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxEndWhen)).BeginInit();
            this.groupBoxEndWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpRangeEndDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpRangeStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optRangeLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxDailyFrequency)).BeginInit();
            this.groupBoxDailyFrequency.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboEveryMinuteOrHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEveryAmountOfTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optPatternDailyFrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxWeekly)).BeginInit();
            this.groupBoxWeekly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxDaily)).BeginInit();
            this.groupBoxDaily.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericTextPatternIntervalDaily)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optPatternDaysOfWeek_Daily)).BeginInit();
            this.panelActivePattern.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxOccurs)).BeginInit();
            this.groupBoxOccurs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optPatternFrequency)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxExclusions
            // 
            this.groupBoxExclusions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxExclusions.Controls.Add(this.btnManageExcludedDates);
            this.groupBoxExclusions.Location = new System.Drawing.Point(0, 267);
            this.groupBoxExclusions.Name = "groupBoxExclusions";
            this.groupBoxExclusions.Size = new System.Drawing.Size(867, 58);
            this.groupBoxExclusions.TabIndex = 17;
            this.groupBoxExclusions.Text = "Exclusions";
            // 
            // btnManageExcludedDates
            // 
            this.btnManageExcludedDates.Location = new System.Drawing.Point(13, 21);
            this.btnManageExcludedDates.Name = "btnManageExcludedDates";
            this.btnManageExcludedDates.Size = new System.Drawing.Size(131, 23);
            this.btnManageExcludedDates.TabIndex = 16;
            this.btnManageExcludedDates.Text = "Manage Exclusions...";
            // 
            // groupBoxEndWhen
            // 
            this.groupBoxEndWhen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxEndWhen.Controls.Add(this.lblStartTime);
            this.groupBoxEndWhen.Controls.Add(this.dtpRangeStartTime);
            this.groupBoxEndWhen.Controls.Add(this.dtpRangeEndDate);
            this.groupBoxEndWhen.Controls.Add(this.dtpRangeStartDate);
            this.groupBoxEndWhen.Controls.Add(this.lblStartDate);
            this.groupBoxEndWhen.Controls.Add(this.optRangeLimit);
            this.groupBoxEndWhen.Location = new System.Drawing.Point(0, 186);
            this.groupBoxEndWhen.Name = "groupBoxEndWhen";
            this.groupBoxEndWhen.Size = new System.Drawing.Size(867, 79);
            this.groupBoxEndWhen.TabIndex = 9;
            this.groupBoxEndWhen.Text = "Duration";
            // 
            // lblStartTime
            // 
            this.lblStartTime.AutoSize = true;
            this.lblStartTime.Location = new System.Drawing.Point(6, 49);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Size = new System.Drawing.Size(56, 14);
            this.lblStartTime.TabIndex = 10;
            this.lblStartTime.Text = "Start Time";
            // 
            // dtpRangeStartTime
            // 
            this.dtpRangeStartTime.CustomFormat = "hh:mm tt";
            this.dtpRangeStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpRangeStartTime.Location = new System.Drawing.Point(108, 46);
            this.dtpRangeStartTime.Name = "dtpRangeStartTime";
            this.dtpRangeStartTime.ShowUpDown = true;
            this.dtpRangeStartTime.Size = new System.Drawing.Size(90, 20);
            this.dtpRangeStartTime.TabIndex = 9;
            // 
            // dtpRangeEndDate
            // 
            this.dtpRangeEndDate.BackColor = System.Drawing.SystemColors.Window;
            this.dtpRangeEndDate.DateButtons.Add(dateButton1);
            this.dtpRangeEndDate.Format = "ddd M/d/yyyy";
            this.dtpRangeEndDate.Location = new System.Drawing.Point(285, 46);
            this.dtpRangeEndDate.Name = "dtpRangeEndDate";
            this.dtpRangeEndDate.NonAutoSizeHeight = 21;
            this.dtpRangeEndDate.Size = new System.Drawing.Size(128, 21);
            this.dtpRangeEndDate.TabIndex = 3;
            // 
            // dtpRangeStartDate
            // 
            this.dtpRangeStartDate.BackColor = System.Drawing.SystemColors.Window;
            this.dtpRangeStartDate.DateButtons.Add(dateButton2);
            this.dtpRangeStartDate.Format = "ddd M/d/yyyy";
            this.dtpRangeStartDate.Location = new System.Drawing.Point(67, 19);
            this.dtpRangeStartDate.Name = "dtpRangeStartDate";
            this.dtpRangeStartDate.NonAutoSizeHeight = 21;
            this.dtpRangeStartDate.Size = new System.Drawing.Size(131, 21);
            this.dtpRangeStartDate.TabIndex = 0;
            // 
            // lblStartDate
            // 
            this.lblStartDate.AutoSize = true;
            this.lblStartDate.Location = new System.Drawing.Point(6, 22);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(55, 14);
            this.lblStartDate.TabIndex = 0;
            this.lblStartDate.Text = "Start Date";
            // 
            // optRangeLimit
            // 
            this.optRangeLimit.BackColor = System.Drawing.Color.Transparent;
            this.optRangeLimit.BackColorInternal = System.Drawing.Color.Transparent;
            this.optRangeLimit.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optRangeLimit.ItemSpacingVertical = 14;
            this.optRangeLimit.Location = new System.Drawing.Point(208, 13);
            this.optRangeLimit.Name = "optRangeLimit";
            this.optRangeLimit.Size = new System.Drawing.Size(88, 62);
            this.optRangeLimit.TabIndex = 1;
            // 
            // groupBoxDailyFrequency
            // 
            this.groupBoxDailyFrequency.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxDailyFrequency.Controls.Add(this.label1);
            this.groupBoxDailyFrequency.Controls.Add(this.cboEveryMinuteOrHour);
            this.groupBoxDailyFrequency.Controls.Add(this.dtmEveryEndTime);
            this.groupBoxDailyFrequency.Controls.Add(this.dtmEveryStartTime);
            this.groupBoxDailyFrequency.Controls.Add(this.label4);
            this.groupBoxDailyFrequency.Controls.Add(this.nudEveryAmountOfTime);
            this.groupBoxDailyFrequency.Controls.Add(this.dtmOnceStartTime);
            this.groupBoxDailyFrequency.Controls.Add(this.optPatternDailyFrequency);
            this.groupBoxDailyFrequency.Location = new System.Drawing.Point(0, 86);
            this.groupBoxDailyFrequency.Name = "groupBoxDailyFrequency";
            this.groupBoxDailyFrequency.Size = new System.Drawing.Size(867, 100);
            this.groupBoxDailyFrequency.TabIndex = 8;
            this.groupBoxDailyFrequency.Text = "Daily Frequency";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(362, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 14);
            this.label1.TabIndex = 11;
            this.label1.Text = "to";
            // 
            // cboEveryMinuteOrHour
            // 
            this.cboEveryMinuteOrHour.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboEveryMinuteOrHour.Location = new System.Drawing.Point(176, 45);
            this.cboEveryMinuteOrHour.MaxDropDownItems = 10;
            this.cboEveryMinuteOrHour.Name = "cboEveryMinuteOrHour";
            this.cboEveryMinuteOrHour.Size = new System.Drawing.Size(79, 21);
            this.cboEveryMinuteOrHour.TabIndex = 9;
            // 
            // dtmEveryEndTime
            // 
            this.dtmEveryEndTime.CustomFormat = "hh:mm tt";
            this.dtmEveryEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtmEveryEndTime.Location = new System.Drawing.Point(380, 70);
            this.dtmEveryEndTime.Name = "dtmEveryEndTime";
            this.dtmEveryEndTime.ShowUpDown = true;
            this.dtmEveryEndTime.Size = new System.Drawing.Size(90, 20);
            this.dtmEveryEndTime.TabIndex = 8;
            // 
            // dtmEveryStartTime
            // 
            this.dtmEveryStartTime.CustomFormat = "hh:mm tt";
            this.dtmEveryStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtmEveryStartTime.Location = new System.Drawing.Point(268, 70);
            this.dtmEveryStartTime.Name = "dtmEveryStartTime";
            this.dtmEveryStartTime.ShowUpDown = true;
            this.dtmEveryStartTime.Size = new System.Drawing.Size(90, 20);
            this.dtmEveryStartTime.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(114, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(156, 14);
            this.label4.TabIndex = 10;
            this.label4.Text = "Run only between the times of";
            // 
            // nudEveryAmountOfTime
            // 
            this.nudEveryAmountOfTime.Location = new System.Drawing.Point(114, 45);
            this.nudEveryAmountOfTime.Name = "nudEveryAmountOfTime";
            this.nudEveryAmountOfTime.Size = new System.Drawing.Size(56, 20);
            this.nudEveryAmountOfTime.TabIndex = 3;
            this.nudEveryAmountOfTime.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // dtmOnceStartTime
            // 
            this.dtmOnceStartTime.CustomFormat = "hh:mm tt";
            this.dtmOnceStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtmOnceStartTime.Location = new System.Drawing.Point(114, 19);
            this.dtmOnceStartTime.Name = "dtmOnceStartTime";
            this.dtmOnceStartTime.ShowUpDown = true;
            this.dtmOnceStartTime.Size = new System.Drawing.Size(90, 20);
            this.dtmOnceStartTime.TabIndex = 2;
            // 
            // optPatternDailyFrequency
            // 
            this.optPatternDailyFrequency.BackColor = System.Drawing.Color.Transparent;
            this.optPatternDailyFrequency.BackColorInternal = System.Drawing.Color.Transparent;
            this.optPatternDailyFrequency.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optPatternDailyFrequency.ItemSpacingVertical = 8;
            this.optPatternDailyFrequency.Location = new System.Drawing.Point(15, 19);
            this.optPatternDailyFrequency.Name = "optPatternDailyFrequency";
            this.optPatternDailyFrequency.Size = new System.Drawing.Size(102, 67);
            this.optPatternDailyFrequency.TabIndex = 1;
            // 
            // groupBoxWeekly
            // 
            this.groupBoxWeekly.Controls.Add(this.chkSaturday);
            this.groupBoxWeekly.Controls.Add(this.chkFriday);
            this.groupBoxWeekly.Controls.Add(this.chkThursday);
            this.groupBoxWeekly.Controls.Add(this.chkWednesday);
            this.groupBoxWeekly.Controls.Add(this.chkTuesday);
            this.groupBoxWeekly.Controls.Add(this.chkMonday);
            this.groupBoxWeekly.Controls.Add(this.chkSunday);
            this.groupBoxWeekly.Controls.Add(this.lblPatternInterval1_Weekly);
            this.groupBoxWeekly.Location = new System.Drawing.Point(491, 121);
            this.groupBoxWeekly.Name = "groupBoxWeekly";
            this.groupBoxWeekly.Size = new System.Drawing.Size(368, 81);
            this.groupBoxWeekly.TabIndex = 3;
            this.groupBoxWeekly.Text = "Weekly";
            this.groupBoxWeekly.Visible = false;
            // 
            // chkSaturday
            // 
            this.chkSaturday.BackColor = System.Drawing.Color.Transparent;
            this.chkSaturday.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkSaturday.Location = new System.Drawing.Point(169, 59);
            this.chkSaturday.Name = "chkSaturday";
            this.chkSaturday.Size = new System.Drawing.Size(72, 16);
            this.chkSaturday.TabIndex = 17;
            this.chkSaturday.Text = "Saturday";
            // 
            // chkFriday
            // 
            this.chkFriday.BackColor = System.Drawing.Color.Transparent;
            this.chkFriday.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkFriday.Location = new System.Drawing.Point(89, 59);
            this.chkFriday.Name = "chkFriday";
            this.chkFriday.Size = new System.Drawing.Size(72, 16);
            this.chkFriday.TabIndex = 16;
            this.chkFriday.Text = "Friday";
            // 
            // chkThursday
            // 
            this.chkThursday.BackColor = System.Drawing.Color.Transparent;
            this.chkThursday.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkThursday.Location = new System.Drawing.Point(9, 59);
            this.chkThursday.Name = "chkThursday";
            this.chkThursday.Size = new System.Drawing.Size(72, 16);
            this.chkThursday.TabIndex = 15;
            this.chkThursday.Text = "Thursday";
            // 
            // chkWednesday
            // 
            this.chkWednesday.BackColor = System.Drawing.Color.Transparent;
            this.chkWednesday.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkWednesday.Location = new System.Drawing.Point(246, 35);
            this.chkWednesday.Name = "chkWednesday";
            this.chkWednesday.Size = new System.Drawing.Size(88, 16);
            this.chkWednesday.TabIndex = 14;
            this.chkWednesday.Text = "Wednesday";
            // 
            // chkTuesday
            // 
            this.chkTuesday.BackColor = System.Drawing.Color.Transparent;
            this.chkTuesday.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkTuesday.Location = new System.Drawing.Point(169, 35);
            this.chkTuesday.Name = "chkTuesday";
            this.chkTuesday.Size = new System.Drawing.Size(72, 16);
            this.chkTuesday.TabIndex = 13;
            this.chkTuesday.Text = "Tuesday";
            // 
            // chkMonday
            // 
            this.chkMonday.BackColor = System.Drawing.Color.Transparent;
            this.chkMonday.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkMonday.Location = new System.Drawing.Point(89, 35);
            this.chkMonday.Name = "chkMonday";
            this.chkMonday.Size = new System.Drawing.Size(64, 16);
            this.chkMonday.TabIndex = 12;
            this.chkMonday.Text = "Monday";
            // 
            // chkSunday
            // 
            this.chkSunday.BackColor = System.Drawing.Color.Transparent;
            this.chkSunday.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkSunday.Location = new System.Drawing.Point(9, 35);
            this.chkSunday.Name = "chkSunday";
            this.chkSunday.Size = new System.Drawing.Size(64, 16);
            this.chkSunday.TabIndex = 11;
            this.chkSunday.Text = "Sunday";
            // 
            // lblPatternInterval1_Weekly
            // 
            this.lblPatternInterval1_Weekly.AutoSize = true;
            this.lblPatternInterval1_Weekly.Location = new System.Drawing.Point(9, 17);
            this.lblPatternInterval1_Weekly.Name = "lblPatternInterval1_Weekly";
            this.lblPatternInterval1_Weekly.Size = new System.Drawing.Size(110, 14);
            this.lblPatternInterval1_Weekly.TabIndex = 10;
            this.lblPatternInterval1_Weekly.Text = "Recur every week on";
            // 
            // groupBoxDaily
            // 
            this.groupBoxDaily.Controls.Add(this.lblPatternIntervalDaily);
            this.groupBoxDaily.Controls.Add(this.numericTextPatternIntervalDaily);
            this.groupBoxDaily.Controls.Add(this.optPatternDaysOfWeek_Daily);
            this.groupBoxDaily.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxDaily.Location = new System.Drawing.Point(0, 0);
            this.groupBoxDaily.Name = "groupBoxDaily";
            this.groupBoxDaily.Size = new System.Drawing.Size(763, 81);
            this.groupBoxDaily.TabIndex = 1;
            this.groupBoxDaily.Text = "Daily";
            this.groupBoxDaily.Visible = false;
            // 
            // lblPatternIntervalDaily
            // 
            this.lblPatternIntervalDaily.AutoSize = true;
            this.lblPatternIntervalDaily.Location = new System.Drawing.Point(108, 22);
            this.lblPatternIntervalDaily.Name = "lblPatternIntervalDaily";
            this.lblPatternIntervalDaily.Size = new System.Drawing.Size(36, 14);
            this.lblPatternIntervalDaily.TabIndex = 3;
            this.lblPatternIntervalDaily.Text = "day(s)";
            // 
            // numericTextPatternIntervalDaily
            // 
            this.numericTextPatternIntervalDaily.Location = new System.Drawing.Point(64, 19);
            this.numericTextPatternIntervalDaily.MaskInput = "nnn";
            this.numericTextPatternIntervalDaily.MaxValue = 999;
            this.numericTextPatternIntervalDaily.MinValue = 1;
            this.numericTextPatternIntervalDaily.Name = "numericTextPatternIntervalDaily";
            this.numericTextPatternIntervalDaily.PromptChar = ' ';
            this.numericTextPatternIntervalDaily.Size = new System.Drawing.Size(38, 21);
            this.numericTextPatternIntervalDaily.TabIndex = 2;
            this.numericTextPatternIntervalDaily.Value = 1;
            // 
            // optPatternDaysOfWeek_Daily
            // 
            this.optPatternDaysOfWeek_Daily.BackColor = System.Drawing.Color.Transparent;
            this.optPatternDaysOfWeek_Daily.BackColorInternal = System.Drawing.Color.Transparent;
            this.optPatternDaysOfWeek_Daily.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optPatternDaysOfWeek_Daily.ItemSpacingVertical = 19;
            this.optPatternDaysOfWeek_Daily.Location = new System.Drawing.Point(9, 14);
            this.optPatternDaysOfWeek_Daily.Name = "optPatternDaysOfWeek_Daily";
            this.optPatternDaysOfWeek_Daily.Size = new System.Drawing.Size(143, 60);
            this.optPatternDaysOfWeek_Daily.TabIndex = 1;
            // 
            // panelActivePattern
            // 
            this.panelActivePattern.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelActivePattern.Controls.Add(this.groupBoxDaily);
            this.panelActivePattern.Location = new System.Drawing.Point(104, 3);
            this.panelActivePattern.Name = "panelActivePattern";
            this.panelActivePattern.Size = new System.Drawing.Size(763, 81);
            this.panelActivePattern.TabIndex = 6;
            // 
            // groupBoxOccurs
            // 
            this.groupBoxOccurs.Controls.Add(this.optPatternFrequency);
            this.groupBoxOccurs.Location = new System.Drawing.Point(0, 3);
            this.groupBoxOccurs.Name = "groupBoxOccurs";
            this.groupBoxOccurs.Size = new System.Drawing.Size(98, 81);
            this.groupBoxOccurs.TabIndex = 0;
            this.groupBoxOccurs.Text = "Occurs";
            // 
            // optPatternFrequency
            // 
            this.optPatternFrequency.BackColor = System.Drawing.Color.Transparent;
            this.optPatternFrequency.BackColorInternal = System.Drawing.Color.Transparent;
            this.optPatternFrequency.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optPatternFrequency.ItemSpacingVertical = 18;
            this.optPatternFrequency.Location = new System.Drawing.Point(15, 14);
            this.optPatternFrequency.Name = "optPatternFrequency";
            this.optPatternFrequency.Size = new System.Drawing.Size(64, 60);
            this.optPatternFrequency.TabIndex = 1;
            // 
            // QuartzScheduler
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxExclusions);
            this.Controls.Add(this.groupBoxEndWhen);
            this.Controls.Add(this.groupBoxDailyFrequency);
            this.Controls.Add(this.groupBoxWeekly);
            this.Controls.Add(this.panelActivePattern);
            this.Controls.Add(this.groupBoxOccurs);
            this.Name = "QuartzScheduler";
            this.Size = new System.Drawing.Size(867, 329);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxExclusions)).EndInit();
            this.groupBoxExclusions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxEndWhen)).EndInit();
            this.groupBoxEndWhen.ResumeLayout(false);
            this.groupBoxEndWhen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpRangeEndDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpRangeStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optRangeLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxDailyFrequency)).EndInit();
            this.groupBoxDailyFrequency.ResumeLayout(false);
            this.groupBoxDailyFrequency.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboEveryMinuteOrHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEveryAmountOfTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optPatternDailyFrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxWeekly)).EndInit();
            this.groupBoxWeekly.ResumeLayout(false);
            this.groupBoxWeekly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxDaily)).EndInit();
            this.groupBoxDaily.ResumeLayout(false);
            this.groupBoxDaily.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericTextPatternIntervalDaily)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optPatternDaysOfWeek_Daily)).EndInit();
            this.panelActivePattern.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxOccurs)).EndInit();
            this.groupBoxOccurs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optPatternFrequency)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
