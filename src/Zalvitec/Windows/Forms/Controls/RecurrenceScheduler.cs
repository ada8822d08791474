/*
 * Edits an appointment recurrence: start time, a pattern frequency with one detail panel per
 * frequency, and a range limit. Setup copies the caller's recurrence into a private working
 * instance and attaches handlers across the whole child-control tree. It then loads every control
 * from that copy while _isInitializing blocks any commit. User edits reach OnValueChangeCommitted
 * through Leave, LostFocus, CheckedChanged, option-set and selection events; it writes one
 * property into the working copy and raises ValueChanged. The Recurrence getter first copies every
 * control value into the copy through UpdateRecurrence. Most pattern properties read or write
 * whichever panel matches the selected frequency, so the frequency must be set before them.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinSchedule;
using Zalvitec.Windows.Forms.Utility;
using Zalvitec.ixleVan.Localization.Properties;
using DateTimeFormatInfo=System.Globalization.DateTimeFormatInfo;
using Button = System.Windows.Forms.Button;

#endregion

namespace Zalvitec.Windows.Forms.Controls
{
    public partial class RecurrenceScheduler : UserControl
    {
        #region Constants

        /// <summary>
        /// Caption for every message box this control shows. It is an instance field, not a
        /// constant, because the text comes from the localized resources when the control is
        /// constructed.
        /// </summary>
        readonly string RecurrenceDialog_MessageBox_Caption = ixleVanCommonStrings.AppointmentRecurrence;
        /// <summary>
        /// Warning text that OnValueChangeCommitted shows when the day of month is set to 29, 30 or
        /// 31, days some months lack.
        /// </summary>
        readonly string RecurrenceDialog_Warning_PatternDayOfMonthExceeds28 = ixleVanCommonStrings.RecurrenceDialogWarning;
        const RecurrencePatternType _defaultPatternType = RecurrencePatternType.ExplicitDate;
        const int _defaultPatternInterval = 1;
        /// <summary>
        /// Occurrence count written into the max-occurrences spinner when the user picks the
        /// no-end-date range option.
        /// </summary>
        const int _defaultRangeMaxOccurrences = 10;
        /// <summary>
        /// Returned by the PatternDayOfMonth getter when the frequency is neither monthly nor
        /// yearly, so UpdateRecurrence never reads an unrelated text box.
        /// </summary>
        private static readonly int _defaultPatternDayOfMonth = 1;
        /// <summary>
        /// Returned by the PatternMonthOfYear getter for every frequency except yearly;
        /// UpdateRecurrence writes it for the interval frequency.
        /// </summary>
        private static readonly int _defaultPatternMonthOfYear = 1;

        #endregion

        #region Events

        /// <summary>
        /// Raised through NotifyValueChanged after a committed edit, after a drop-down selection
        /// and while dates or numbers are typed, so listeners can enable saving or refresh a
        /// preview.
        /// </summary>
        public new event EventHandler ValueChanged;

        #endregion

        #region fields

        /// <summary>
        /// Setup resizes the control to 442 by 301 pixels, smaller than the 843 by 504 set by
        /// InitializeComponent.
        /// </summary>
        private const int CONTROL_HEIGHT = 301;
        private const int CONTROL_WIDTH = 442;
        /// <summary>
        /// Size given to whichever frequency panel is moved into panelActivePattern, through the
        /// PanelSize property.
        /// </summary>
        private const int PANEL_HEIGHT = 96;
        private const int PANEL_WIDTH = 365;
        /// <summary>
        /// Default start-time offset: when no usable start time exists, the start time becomes the
        /// current time plus 10 minutes, for example 9:52 becomes 10:02.
        /// </summary>
        private const int MINUTES_AHEAD = 10;
        /// <summary>
        /// Working recurrence that every commit writes into and that Recurrence returns. It stays
        /// null until Setup runs.
        /// </summary>
        private AppointmentRecurrenceEx _appointmentRecurrence;
        /// <summary>
        /// Snapshot of the working copy taken in Setup without the root appointment.
        /// </summary>
        private AppointmentRecurrenceEx _initialAppointmentRecurrence;

        /// <summary>
        /// When false, the no-end-date option is not offered, and a loaded NoEndDate limit is
        /// turned into AfterMaxOccurrences.
        /// </summary>
        private bool _allowNoEndDate = true;
        /// <summary>
        /// Records whether the handlers are attached, so the public HookControlEvents can detach
        /// before attaching again and no handler is subscribed twice.
        /// </summary>
        private bool _eventsHooked;
        /// <summary>
        /// True for the whole of Setup. UpdateRecurrence, UpdateRangeEndDate and
        /// OnValueChangeCommitted return early while it is set, so loading values into controls is
        /// never taken as a user edit.
        /// </summary>
        private bool _isInitializing;
        /// <summary>
        /// When true, every event handler returns at once. RangeOptionSet_ValueChanged sets it
        /// around its own spinner write.
        /// </summary>
        private bool _suspendEventHandling;
        /// <summary>
        /// Set while InitializeControls loads values. OptionSet_ValueChanged then ignores every
        /// option set except the frequency one, which must still swap in the matching panel.
        /// </summary>
        private bool _suspendOptionButtonHandling;
        /// <summary>
        /// Set while ResetRecurrencePatternValues fills defaults and while an error message is
        /// open. OnValueChangeCommitted and UpdateRangeEndDate then do nothing, which stops
        /// half-written values from being committed and stops commits from re-entering during focus
        /// changes.
        /// </summary>
        private bool _suspendUpdate; 
        
        #endregion

        /// <summary>
        /// Builds the child controls, then replaces their captions with localized resource strings.
        /// The control holds no recurrence until Setup is called, and until then Recurrence returns
        /// null.
        /// </summary>
        public RecurrenceScheduler()
        {
            InitializeComponent();

            // Caption texts set in InitializeComponent are overwritten here, so later caption
            // changes belong in the resources, not in the layout code.
            groupBoxStartWhen.Text = ixleVanCommonStrings.StartTime;
            lblStartTime.Text = ixleVanCommonStrings.AmpStart;
            lblDate.Text = ixleVanCommonStrings.StaAmprt;

            groupBoxRecurrencePattern.Text = ixleVanCommonStrings.RecurrencePattern;

            groupBoxEndWhen.Text = ixleVanCommonStrings.RangeOfRecurrence;
            lblRangeMaxOccurrences.Text = ixleVanCommonStrings.OccurrencePars;

            // lblDateYearly has no text in InitializeComponent and gets its caption only here.
            lblCalculatedYearly.Text = ixleVanCommonStrings.Of;
            lblDateYearly.Text = ixleVanCommonStrings.Date;

            lblPatternIntervalDaily.Text = ixleVanCommonStrings.DayPars;

            lblPatternInterval4Monthly.Text = ixleVanCommonStrings.Months;
            lblPatternInterval3Monthly.Text = ixleVanCommonStrings.OfEvery;
            lblPatternInterval2Monthly.Text = ixleVanCommonStrings.Months;
            // The first monthly label uses a different resource from the third one, although both
            // start out as the same text in InitializeComponent.
            lblPatternInterval1Monthly.Text = ixleVanCommonStrings.DayCommaEveryInterval;


            chkSaturday.Text = ixleVanCommonStrings.Saturday;
            chkFriday.Text = ixleVanCommonStrings.Friday;
            chkThursday.Text = ixleVanCommonStrings.Thursday;
            chkWednesday.Text = ixleVanCommonStrings.Wednesday;
            chkTuesday.Text = ixleVanCommonStrings.Tuesday;
            chkMonday.Text = ixleVanCommonStrings.Monday;
            chkSunday.Text = ixleVanCommonStrings.Sunday;
            lblPatternInterval2Weekly.Text = ixleVanCommonStrings.WeeksOn;
            lblPatternInterval1_Weekly.Text = ixleVanCommonStrings.ReAmpcurEvery;
            
            // Captions for the interval panel's day, hour and minute spinners and for the
            // five-minute minimum that OnValueChangeCommitted enforces.
            label1.Text = ixleVanCommonStrings.DayPars;
            label2.Text = ixleVanCommonStrings.HoursPars;
            label3.Text = ixleVanCommonStrings.MinutesPars;
            label4.Text = ixleVanCommonStrings.IntervalMustBeGreater;
        }
        #region AppointmentRecurrenceEx
        /// <summary>
        /// Recurrence type used by this control. It adds a frequency enumeration that includes
        /// Interval, plus day, hour and minute interval fields that the base recurrence does not
        /// hold.
        /// </summary>
        public class AppointmentRecurrenceEx : AppointmentRecurrence
        {
            public AppointmentRecurrenceEx()
            {
                // A new instance starts with a one-hour interval, which matches the hour spinner's
                // starting value of 1.
                IntervalHour = 1;
            }

            /// <summary>
            /// Copies the base state first, then the extended fields, because the base copy knows
            /// nothing about them. The extended fields are read straight from source, so source
            /// must not be null.
            /// </summary>
            public void InitializeFrom(AppointmentRecurrenceEx source, bool includeRootAppointment)
            {
                base.InitializeFrom(source, includeRootAppointment);
                // Assigned after the base copy so the base frequency is derived again from the
                // extended value; an Interval source leaves Daily in the base property.
                PatternFrequency = source.PatternFrequency;
                IntervalDay = source.IntervalDay;
                IntervalHour = source.IntervalHour;
                IntervalMinute = source.IntervalMinute;
            }

            /// <summary>
            /// Backing field for the extended frequency. Its default is Daily, the enumeration's
            /// zero value.
            /// </summary>
            RecurrencePatternFrequencyEx _recurrencePatternFrequencyEx;

            /// <summary>
            /// Day part of the interval-frequency duration. The spinner allows 0 to 49, and
            /// OnValueChangeCommitted requires the whole duration to be at least five minutes.
            /// </summary>
            public int IntervalDay { get; set; }

            public int IntervalHour { get; set; }

            public int IntervalMinute { get; set; }

            /// <summary>
            /// Hides the base frequency. The setter keeps the full value here and gives the base
            /// class the nearest frequency it supports: Weekly, Monthly and Yearly map directly,
            /// and Daily, Interval and None all become Daily. Code that sees the object only as the
            /// base type therefore reads Daily for an interval recurrence.
            /// </summary>
            public new RecurrencePatternFrequencyEx PatternFrequency
            {
                get { return _recurrencePatternFrequencyEx; }
                set
                {
                    _recurrencePatternFrequencyEx = value;
                    switch (value)
                    {
                        case RecurrencePatternFrequencyEx.Weekly:
                            base.PatternFrequency = RecurrencePatternFrequency.Weekly;
                            break;
                        case RecurrencePatternFrequencyEx.Monthly:
                            base.PatternFrequency = RecurrencePatternFrequency.Monthly;
                            break;
                        case RecurrencePatternFrequencyEx.Yearly:
                            base.PatternFrequency = RecurrencePatternFrequency.Yearly;
                            break;
                        default:
                            base.PatternFrequency = RecurrencePatternFrequency.Daily;
                            break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Re-declared only to pass through to the base color.
        /// </summary>
        public new Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        /// <summary>
        /// Calls UpdateRecurrence before returning, so the result includes values still in controls
        /// that were never committed by a focus change. It returns the same working instance on
        /// each call, not a new copy.
        /// </summary>
        public AppointmentRecurrenceEx Recurrence
        {
            get
            {
                UpdateRecurrence();
                
                return _appointmentRecurrence;
            }
        }

        /// <summary>
        /// Must run before the control is used. The order is: copy the recurrence, apply the
        /// end-date rule, attach handlers, then load controls. The handlers already fire during
        /// loading, and _isInitializing keeps them from committing.
        /// </summary>
        public void Setup(Appointment appointmentIn, AppointmentRecurrenceEx recurrence, bool allowNoEndDate)
        {
            _isInitializing = true;
            
            // Edits go into a new instance filled from the caller's recurrence, including its root
            // appointment.
            var appointmentRecurrence = new AppointmentRecurrenceEx();

            appointmentRecurrence.InitializeFrom(recurrence, true);
            _appointmentRecurrence = appointmentRecurrence;
            _initialAppointmentRecurrence = new AppointmentRecurrenceEx();
            // The snapshot is copied from the working copy without the root appointment.
            _initialAppointmentRecurrence.InitializeFrom(_appointmentRecurrence, false);

            _allowNoEndDate = allowNoEndDate;
            // Runs before the controls are loaded, because PopulateOptionSets will not add a
            // NoEndDate item for the option set to select.
            if (!_allowNoEndDate && _appointmentRecurrence.RangeLimit == RecurrenceRangeLimit.NoEndDate)
            {
                _appointmentRecurrence.RangeLimit = RecurrenceRangeLimit.AfterMaxOccurrences;
            }

            // Handlers are attached before the values are loaded, so the frequency option set's
            // handler can show the right panel during loading.
            HookControlEvents();
            
            InitializeControls();

            Size = new Size(CONTROL_WIDTH, CONTROL_HEIGHT);

            // From here on, handler calls commit into the working copy.
            _isInitializing = false;
        }

        /// <summary>
        /// Detaches every handler that HookControlEvents attached; Dispose does the same.
        /// </summary>
        public void Cleanup()
        {
            HookControlEvents(true);
        }

        /// <summary>
        /// Safe to call more than once: if handlers are already attached it removes them first, so
        /// each event has exactly one subscription.
        /// </summary>
        public void HookControlEvents()
        {
            if (_eventsHooked)
            {
                HookControlEvents(true);
            }
            HookControlEvents(false);
        }

        /// <summary>
        /// Lists are filled before any value is set, because several setters select items by index
        /// or data value. The frequency is set before the other pattern properties because their
        /// setters choose controls by the current frequency.
        /// </summary>
        void InitializeControls()
        {
            try
            {
                // Option-set changes made while loading are ignored until the finally block clears
                // this flag, except changes to the frequency option set.
                _suspendOptionButtonHandling = true;

                // Replaces the fixed format from InitializeComponent with the abbreviated weekday
                // followed by the current culture's short date pattern, so both date boxes follow
                // the user's locale.
                dtpRangeEndDate.Format = "ddd " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                dtpRangeStartDate.Format = "ddd " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

                var recurrence = _appointmentRecurrence;
                
                // Both day-of-week combos, both month combos and both occurrence combos are filled
                // before PatternDaysOfWeek, PatternMonthOfYear and PatternOccurrenceOfDayInMonth
                // try to select items in them.
                PopulateDaysOfWeekCombos();
                PopulateMonthsOfYearCombos();
                PopulateOccurrenceOfDayInMonthCombos();

                PopulateOptionSets();
                SetUseMnemonicsForOptionSets(this);
                // Must run after the option sets are filled but before RangeStartDate is set here,
                // because the start time it picks is only text in the combo.
                ResetStartTimeCombo();

                // The start date is set before the frequency. The frequency handler's defaults are
                // taken from this date.
                RangeStartDate = recurrence.RangeStartDate;
                RangeEndDate = recurrence.RangeEndDate;
                // An end date equal to DateTime.MinValue means none was set, so the end date box
                // shows the start date.
                if (recurrence.RangeEndDate == DateTime.Parse("1/1/0001 12:00:00 AM", new System.Globalization.CultureInfo("en-US")))
                {
                    RangeEndDate = recurrence.RangeStartDate;
                }
                else if (recurrence.RangeEndDate >= new AppointmentRecurrenceEx().RangeEndDate)
                {
                    RangeEndDate = recurrence.RangeStartDate.AddYears(1);
                }
                else
                {
                    RangeEndDate = recurrence.RangeEndDate;
                }

                // The end date shown in the box is written back into the recurrence while the
                // limit is temporarily AfterDate, the same order UpdateRecurrence uses. The loaded
                // limit is then restored.
                var rangeLimit = recurrence.RangeLimit;
                recurrence.RangeLimit = RecurrenceRangeLimit.AfterDate;
                recurrence.RangeEndDate = RangeEndDate;
                recurrence.RangeLimit = rangeLimit;

                RangeMaxOccurrences = recurrence.RangeMaxOccurrences;

                // Setting the limit changes the option set, but its handler ignores the change
                // because _suspendOptionButtonHandling is set.
                RangeLimit = recurrence.RangeLimit;

                // Loads the interval-frequency parts. The spinners allow 0 to 49 days, 0 to 23
                // hours and 0 to 59 minutes.
                numericRangeIntervalDay.Value = recurrence.IntervalDay;
                numericRangeIntervalHour.Value = recurrence.IntervalHour;
                numericRangeIntervalMinute.Value = recurrence.IntervalMinute; 


                // Setting the frequency can fire the frequency option set's handler even during
                // loading. That handler shows the panel and fills defaults from the start date,
                // and the lines below then replace those defaults with the stored values. Its
                // UpdateRecurrence call returns early because _isInitializing is set.
                PatternFrequency = recurrence.PatternFrequency;
                PatternInterval = recurrence.PatternInterval;
                PatternDaysOfWeek = recurrence.PatternDaysOfWeek;
                PatternDayOfMonth = recurrence.PatternDayOfMonth;
                PatternMonthOfYear = recurrence.PatternMonthOfYear;
                PatternOccurrenceOfDayInMonth = recurrence.PatternOccurrenceOfDayInMonth;
                // Set last. It only selects the monthly or yearly type option; the values it
                // chooses between are already loaded above.
                PatternType = recurrence.PatternType;

                // Without the no-end-date item the range options move down 20 pixels and lose 20
                // pixels of height. Each call to Setup with no end date allowed moves them again.
                if (!_allowNoEndDate)
                {
                    optRangeLimit.Top += 20;
                    optRangeLimit.Height -= 20;
                }
            }
            finally
            {
               _suspendOptionButtonHandling = false;
            }
        }

        /// <summary>
        /// Removes any start-time entry added on an earlier call, picks the start time, and inserts
        /// it as its own entry among the 48 half-hour entries in time order, then selects that
        /// entry.
        /// </summary>
        private void ResetStartTimeCombo()
        {
            // Only entries added by this method carry a Tag; the half-hour entries from
            // InitializeComponent have none. Their positions are collected and then removed.
            int count = 0;
            List<int> indexesToRemove = new List<int>();
            foreach (ValueListItem item in cboOccurrenceStartTime.Items)
            {
                if (item.Tag != null)
                {
                    indexesToRemove.Add(count);
                }
                count++;
            }
            indexesToRemove.ForEach(item => cboOccurrenceStartTime.Items.Remove(item));

            // MinValue and MaxValue both mean no start time was stored, so the start time becomes
            // the current time plus MINUTES_AHEAD.
            if (_appointmentRecurrence.OccurrenceStartTime != DateTime.MinValue && _appointmentRecurrence.OccurrenceStartTime != DateTime.MaxValue)
            {
                OccurrenceStartTime = _appointmentRecurrence.OccurrenceStartTime;
            }
            else
            {
                OccurrenceStartTime = DateTime.Now.AddMinutes(MINUTES_AHEAD);
            }

            //COMPARE TO ADD THE TIME
            var timeString = OccurrenceStartTime.ToString(Formatters.TimeFormatString, new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name, true));
            // Counts the entries whose time of day is not later than the chosen time. Example:
            // 10:02 AM passes the 21 entries from 12:00 AM to 10:00 AM, stops at 10:30 AM, and
            // gives index 21. A time equal to an existing entry is placed after it.
            int index = 0;
            foreach (ValueListItem item in cboOccurrenceStartTime.Items)
            {
                // Falls back to the current time when an entry cannot be parsed, so Value is never
                // null.
                var itemDateTime = ConvertStringToDateTime(item.ToString(), DateTime.Now);
                if (itemDateTime.Value.TimeOfDay > OccurrenceStartTime.TimeOfDay)
                {
                    break;
                }
                index++;
            }
            // The formatted time is both the data value and the display text. The Tag marks the
            // entry for removal on the next call.
            cboOccurrenceStartTime.Items.Insert(index, timeString, timeString).Tag = timeString;
            cboOccurrenceStartTime.SelectedIndex = index;

        }

        /// <summary>
        /// Walks the whole control tree and turns on UseMnemonics for every UltraOptionSet, so
        /// ampersands in item captions act as access keys instead of showing as text.
        /// </summary>
        void SetUseMnemonicsForOptionSets(Control parent)
        {
            if (parent == null)
                return;

            if (parent.Controls.Count > 0)
            {
                foreach (Control c in parent.Controls)
                {
                    var optionSet = c as UltraOptionSet;
                    if (optionSet != null)
                        optionSet.UseMnemonics = true;

                    if (c.Controls.Count > 0)
                        SetUseMnemonicsForOptionSets(c);
                }
            }
        }
        /// <summary>
        /// Fills both yearly month combos from Formatters.MonthsOfYear in the same order.
        /// PatternMonthOfYear relies on item index i meaning month i + 1.
        /// </summary>
        void PopulateMonthsOfYearCombos()
        {
            cboMonthOfYearExplicitYearly.Items.Clear();
            cboMonthOfYearCalculatedYearly.Items.Clear();

            for(int i = 0; i < Formatters.MonthsOfYear.GetLength(0); i++)
            {
                cboMonthOfYearExplicitYearly.Items.Add(Formatters.MonthsOfYear[i]);
                cboMonthOfYearCalculatedYearly.Items.Add(Formatters.MonthsOfYear[i]);
            }
        }

        /// <summary>
        /// Each day-of-week combo gets All, Weekday and WeekendDay first, then one item per single
        /// weekday, so the data values match what the PatternDaysOfWeek setter assigns.
        /// </summary>
        void PopulateDaysOfWeekCombos()
        {
            cboDayOfWeekMonthly.Items.Clear();
            cboDayOfWeekYearly.Items.Clear();

            cboDayOfWeekMonthly.Items.Add(RecurrencePatternDaysOfWeek.All, ixleVanCommonStrings.DayLower);
            cboDayOfWeekYearly.Items.Add(RecurrencePatternDaysOfWeek.All, ixleVanCommonStrings.DayLower);

            cboDayOfWeekMonthly.Items.Add(RecurrencePatternDaysOfWeek.Weekday, ixleVanCommonStrings.Weekday);
            cboDayOfWeekYearly.Items.Add(RecurrencePatternDaysOfWeek.Weekday, ixleVanCommonStrings.Weekday);

            cboDayOfWeekMonthly.Items.Add(RecurrencePatternDaysOfWeek.WeekendDay, ixleVanCommonStrings.WeekendDay);
            cboDayOfWeekYearly.Items.Add(RecurrencePatternDaysOfWeek.WeekendDay, ixleVanCommonStrings.WeekendDay);

            // Add individual days of week
            for (int Day = 1; Day <= 1 << 6; Day <<= 1)
            {
                var daysOfWeek = (RecurrencePatternDaysOfWeek)Day;
                var text = "Sunday";
                switch (daysOfWeek)
                {
                    case RecurrencePatternDaysOfWeek.Sunday:
                        text = ixleVanCommonStrings.Sunday;
                        break;
                    case RecurrencePatternDaysOfWeek.Monday:
                        text = ixleVanCommonStrings.Monday;
                        break;
                    case RecurrencePatternDaysOfWeek.Tuesday:
                        text = ixleVanCommonStrings.Tuesday;
                        break;
                    case RecurrencePatternDaysOfWeek.Wednesday:
                        text = ixleVanCommonStrings.Wednesday;
                        break;
                    case RecurrencePatternDaysOfWeek.Thursday:
                        text = ixleVanCommonStrings.Thursday;
                        break;
                    case RecurrencePatternDaysOfWeek.Friday:
                        text = ixleVanCommonStrings.Friday;
                        break;
                    case RecurrencePatternDaysOfWeek.Saturday:
                        text = ixleVanCommonStrings.Saturday;
                        break;
                    // Reached only if a flag value matches no named weekday; the item then shows
                    // the enumeration's own name.
                    default:
                        text = daysOfWeek.ToString();
                        break;
                }
                cboDayOfWeekMonthly.Items.Add(daysOfWeek, text);
                cboDayOfWeekYearly.Items.Add(daysOfWeek, text);
            }
        }

        /// <summary>
        /// Adds First, Second, Third, Fourth and Last in that order. The
        /// PatternOccurrenceOfDayInMonth setter turns a value into index (int)value − 1, so this
        /// order must follow the enumeration's numbering, starting at one.
        /// </summary>
        void PopulateOccurrenceOfDayInMonthCombos()
        {
            cboOccurrenceOfDayInMonthMonthly.Items.Clear();
            cboOccurrenceOfDayInMonthYearly.Items.Clear();

            cboOccurrenceOfDayInMonthMonthly.Items.Add(RecurrencePatternOccurrenceOfDayInMonth.First, ixleVanCommonStrings.First + ixleVanCommonStrings.Quantifier);
            cboOccurrenceOfDayInMonthYearly.Items.Add(RecurrencePatternOccurrenceOfDayInMonth.First, ixleVanCommonStrings.First + ixleVanCommonStrings.Quantifier);

            cboOccurrenceOfDayInMonthMonthly.Items.Add(RecurrencePatternOccurrenceOfDayInMonth.Second, ixleVanCommonStrings.Second + ixleVanCommonStrings.Quantifier);
            cboOccurrenceOfDayInMonthYearly.Items.Add(RecurrencePatternOccurrenceOfDayInMonth.Second, ixleVanCommonStrings.Second + ixleVanCommonStrings.Quantifier);

            cboOccurrenceOfDayInMonthMonthly.Items.Add(RecurrencePatternOccurrenceOfDayInMonth.Third, ixleVanCommonStrings.Third + ixleVanCommonStrings.Quantifier);
            cboOccurrenceOfDayInMonthYearly.Items.Add(RecurrencePatternOccurrenceOfDayInMonth.Third, ixleVanCommonStrings.Third + ixleVanCommonStrings.Quantifier);

            cboOccurrenceOfDayInMonthMonthly.Items.Add(RecurrencePatternOccurrenceOfDayInMonth.Fourth, ixleVanCommonStrings.Fourth + ixleVanCommonStrings.Quantifier);
            cboOccurrenceOfDayInMonthYearly.Items.Add(RecurrencePatternOccurrenceOfDayInMonth.Fourth, ixleVanCommonStrings.Fourth + ixleVanCommonStrings.Quantifier);

            cboOccurrenceOfDayInMonthMonthly.Items.Add(RecurrencePatternOccurrenceOfDayInMonth.Last, ixleVanCommonStrings.Last + ixleVanCommonStrings.Quantifier);
            cboOccurrenceOfDayInMonthYearly.Items.Add(RecurrencePatternOccurrenceOfDayInMonth.Last, ixleVanCommonStrings.Last + ixleVanCommonStrings.Quantifier);
        }

        /// <summary>
        /// Frequency options add Interval to the four base frequencies. The range options leave out
        /// NoEndDate when it is not allowed, which shifts the other two up by one position.
        /// </summary>
        void PopulateOptionSets()
        {
            optPatternFrequency.Items.Clear();
            optPatternFrequency.Items.Add(RecurrencePatternFrequencyEx.Daily, ixleVanCommonStrings.AmpDaily);
            optPatternFrequency.Items.Add(RecurrencePatternFrequencyEx.Weekly, ixleVanCommonStrings.AmpWeekly);
            optPatternFrequency.Items.Add(RecurrencePatternFrequencyEx.Monthly, ixleVanCommonStrings.AmpMonthly);
            optPatternFrequency.Items.Add(RecurrencePatternFrequencyEx.Yearly, ixleVanCommonStrings.AmpYearly);
            optPatternFrequency.Items.Add(RecurrencePatternFrequencyEx.Interval, ixleVanCommonStrings.AmpInterval);

            optRangeLimit.Items.Clear();
            if (_allowNoEndDate)
            {
                optRangeLimit.Items.Add(RecurrenceRangeLimit.NoEndDate, ixleVanCommonStrings.NAmpoEndDate);
            }

            optRangeLimit.Items.Add(RecurrenceRangeLimit.AfterMaxOccurrences, ixleVanCommonStrings.EndAAmpfter);
            optRangeLimit.Items.Add(RecurrenceRangeLimit.AfterDate, ixleVanCommonStrings.EndAmpby);
            
            // The Daily option set is also read and written for the Interval frequency by
            // PatternDaysOfWeek.
            optPatternDaysOfWeek_Daily.Items.Clear();
            optPatternDaysOfWeek_Daily.Items.Add(RecurrencePatternDaysOfWeek.All, ixleVanCommonStrings.EAmpvery);
            optPatternDaysOfWeek_Daily.Items.Add(RecurrencePatternDaysOfWeek.Weekday, ixleVanCommonStrings.EveryWeeAmpkday);
            
            optPatternType_Monthly.Items.Clear();
            optPatternType_Monthly.Items.Add(RecurrencePatternType.ExplicitDate, ixleVanCommonStrings.DAmpay);
            optPatternType_Monthly.Items.Add(RecurrencePatternType.CalculatedDate, ixleVanCommonStrings.TheAmpEMonthly);
            
            optPatternType_Yearly.Items.Clear();
            optPatternType_Yearly.Items.Add(RecurrencePatternType.ExplicitDate, ixleVanCommonStrings.TheAmpVYearly);
            optPatternType_Yearly.Items.Add(RecurrencePatternType.CalculatedDate, ixleVanCommonStrings.TheAmpEYearly);
        }

        /// <summary>
        /// Walks the whole control tree five times, once per kind of event, all in the same
        /// direction. It records the result so the public overload knows whether a detach is
        /// needed.
        /// </summary>
        private void HookControlEvents(bool unhook)
        {
            HookCheckedChanged(this, unhook);
            HookOptionSetValueChanged(this, unhook);
            HookTextChanged(this, unhook);
            HookSelectionChangeCommitted(this, unhook);
            HookLeave(this, unhook);

            _eventsHooked = !unhook;
        }

        /// <summary>
        /// Attaches CheckedChanged for every UltraCheckEditor at any depth, which covers the
        /// weekday check boxes; every change commits PatternDaysOfWeek.
        /// </summary>
        private void HookCheckedChanged(Control parent, bool unhook)
        {
            if (parent == null)
                return;

            if (parent.Controls.Count > 0)
            {
                foreach (Control c in parent.Controls)
                {
                    var checkBox = c as UltraCheckEditor;
                    if (checkBox != null)
                    {
                        if (unhook)
                        {
                            checkBox.CheckedChanged -= CheckBox_CheckedChanged;
                        }
                        else
                        {
                            checkBox.CheckedChanged += CheckBox_CheckedChanged;
                        }
                    }

                    if (c.Controls.Count > 0)
                        HookCheckedChanged(c, unhook);
                }
            }
        }

        private void HookOptionSetValueChanged(Control parent, bool unhook)
        {
            if (parent == null)
                return;

            if (parent.Controls.Count > 0)
            {
                foreach (Control c in parent.Controls)
                {
                    var optionSet = c as UltraOptionSet;
                    if (optionSet != null)
                    {
                        if (unhook)
                        {
                            optionSet.ValueChanged -= OptionSet_ValueChanged;
                        }
                        else
                        {
                            optionSet.ValueChanged += OptionSet_ValueChanged;
                        }
                    }

                    if (c.Controls.Count > 0)
                        HookOptionSetValueChanged(c, unhook);
                }
            }
        }

        /// <summary>
        /// Attaches TextChanged to text editors, calendar combos, spinners and editable combos.
        /// Drop-down-list combos are skipped because their choices arrive through
        /// SelectionChangeCommitted instead.
        /// </summary>
        private void HookTextChanged(Control parent, bool unhook)
        {
            if (parent == null)
                return;

            if (parent.Controls.Count > 0)
            {
                foreach(Control c in parent.Controls)
                {
                    if (c is UltraTextEditor || c is UltraComboEditor || c is UltraCalendarCombo || c is NumericUpDown)
                    {
                        var uegu = c as UltraComboEditor;
                        if (uegu != null && uegu.DropDownStyle == DropDownStyle.DropDownList)
                            continue;

                        if (unhook)
                        {
                            c.TextChanged -= TextBasedControl_TextChanged;
                        }
                        else
                        {
                            c.TextChanged += TextBasedControl_TextChanged;
                        }
                    }

                    if (c.Controls.Count > 0)
                        HookTextChanged(c, unhook);
                }
            }
        }

        /// <summary>
        /// Only drop-down-list combos are attached here, the same ones the TextChanged walk skips.
        /// </summary>
        private void HookSelectionChangeCommitted(Control parent, bool unhook)
        {
            if (parent == null)
                return;

            if (parent.Controls.Count > 0)
            {
                foreach (Control c in parent.Controls)
                {
                    var dropDownList = c as UltraComboEditor;
                    if (dropDownList != null && dropDownList.DropDownStyle == DropDownStyle.DropDownList)
                    {
                        if (unhook)
                        {
                            dropDownList.SelectionChangeCommitted -= DropDownList_SelectionChangeCommitted;
                        }
                        else
                        {
                            dropDownList.SelectionChangeCommitted += DropDownList_SelectionChangeCommitted;
                        }
                    }

                    if (c.Controls.Count > 0)
                        HookSelectionChangeCommitted(c, unhook);
                }
            }
        }
        /// <summary>
        /// Attaches Leave, Enter and LostFocus to every editable kind of control. Leave and
        /// LostFocus are where most values are committed.
        /// </summary>
        private void HookLeave(Control parent, bool unhook)
        {
            if (parent == null)
                return;

            if (parent.Controls.Count > 0)
            {
                foreach (Control c in parent.Controls)
                {
                    if (c is UltraNumericEditor || c is UltraTextEditor || c is UltraCheckEditor || c is UltraComboEditor || c is UltraCalendarCombo || c is NumericUpDown)
                    {
                        if (!unhook)
                        {
                            c.Leave += OnLeaveControl;
                            c.Enter += OnEnter;
                            c.LostFocus += OnLoseFocusControl;
                        }
                        else
                        {
                            c.Leave -= OnLeaveControl;
                            c.Enter -= OnEnter;
                            c.LostFocus -= OnLoseFocusControl;
                        }
                    }
                    if (c.Controls.Count > 0)
                        HookLeave(c, unhook);
                }
            }
        }

        /// <summary>
        /// OnEnter - Selects the text when you enter a control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEnter(object sender, EventArgs e)
        {
            // Other sender types are ignored.
            if (sender != null)
            {
                if (sender is UltraNumericEditor)
                {
                    ((sender as UltraNumericEditor)).SelectAll();
                }
                else if (sender is UltraTextEditor)
                {
                    ((sender as UltraTextEditor)).SelectAll();
                }
            }
        }

        /// <summary>
        /// When the start date in its box falls before the stored end date, writes the stored end
        /// date back into the end-date box. Nothing happens while loading or while updates are
        /// suspended.
        /// </summary>
        private void UpdateRangeEndDate()
        {
            if (!_isInitializing && !_suspendUpdate && Convert.ToDateTime(dtpRangeStartDate.Value) < _appointmentRecurrence.RangeEndDate)
            {
                RangeEndDate = _appointmentRecurrence.RangeEndDate;
            }
        }

        /// <summary>
        /// Used before a frequency change so that at most one panel shows; a frequency with no
        /// panel leaves all of them hidden.
        /// </summary>
        void HideAllPanels()
        {
            pnlDaily.Visible = false;
            pnlWeekly.Visible = false;
            pnlMonthly.Visible = false;
            pnlYearly.Visible = false;
            pnlInterval.Visible = false;
        }

        /// <summary>
        /// Fills the new frequency's panel with defaults taken from the start date. Daily uses
        /// interval 1 and every day. Weekly uses interval 1 and the start date's weekday. Monthly
        /// uses interval 1, yearly uses the start month, and both use the start day, its occurrence
        /// in the month, its weekday and an explicit-date type. Interval has no case and keeps its
        /// values. For a start date on day 17 of month 6, yearly gets month 6 and day 17.
        /// </summary>
        void ResetRecurrencePatternValues(RecurrencePatternFrequencyEx patternFrequency)
        {
            try
            {
                // The setters below would otherwise try to commit one at a time, with half the
                // panel still holding old values.
                _suspendUpdate = true;
                switch (patternFrequency)
                {
                    case RecurrencePatternFrequencyEx.Daily:
                    case RecurrencePatternFrequencyEx.Weekly:
                        PatternInterval = 1;
                        // Daily defaults to every day. Weekly ticks only the start date's weekday,
                        // through the Formatters conversion from DayOfWeek.
                        PatternDaysOfWeek = (patternFrequency == RecurrencePatternFrequencyEx.Daily)
                            ? RecurrencePatternDaysOfWeek.All
                            : Formatters.GetRecurrencePatternDaysOfWeekFromDayOfWeek(RangeStartDate.DayOfWeek);
                        break;

                    case RecurrencePatternFrequencyEx.Monthly:
                    case RecurrencePatternFrequencyEx.Yearly:
                        if (patternFrequency == RecurrencePatternFrequencyEx.Monthly)
                        {
                            PatternInterval = 1;
                        }
                        else
                        {
                            PatternMonthOfYear = RangeStartDate.Month;
                        }
                        PatternDayOfMonth = RangeStartDate.Day;
                        PatternOccurrenceOfDayInMonth = Formatters.GetOccurrenceOfDayInMonth(RangeStartDate);
                        PatternDaysOfWeek = Formatters.GetRecurrencePatternDaysOfWeekFromDayOfWeek(RangeStartDate.DayOfWeek);
                        PatternType = RecurrencePatternType.ExplicitDate;
                        break;
                }
            }
            finally
            {
                _suspendUpdate = false;
            }
        }

        /// <summary>
        /// Copies every relevant control value into the working copy. Fields that belong to other
        /// frequencies are left as they were, so switching from monthly to daily keeps the old day
        /// of month in the recurrence.
        /// </summary>
        void UpdateRecurrence()
        {
            if (_isInitializing || _appointmentRecurrence == null)
                return;

            var recurrence = _appointmentRecurrence;
            var patternFrequency = PatternFrequency;

            var bMonthly = (patternFrequency == RecurrencePatternFrequencyEx.Monthly);
            var bYearly = (patternFrequency == RecurrencePatternFrequencyEx.Yearly);
            var bInterval = (patternFrequency == RecurrencePatternFrequencyEx.Interval);

            // The extended frequency setter also sets the base frequency, Daily for Interval.
            recurrence.PatternFrequency = PatternFrequency;

            recurrence.PatternDaysOfWeek = PatternDaysOfWeek;
            // Text that cannot be parsed is replaced before the start time is read, so the getter
            // never falls back to the current time without the combo showing it.
            ValidateTime(cboOccurrenceStartTime.Text);
            recurrence.OccurrenceStartTime = OccurrenceStartTime;

            // Day of month, occurrence in month and pattern type only mean something for monthly
            // and yearly recurrences.
            if (bMonthly || bYearly)
            {
                recurrence.PatternDayOfMonth = PatternDayOfMonth;
                recurrence.PatternOccurrenceOfDayInMonth = PatternOccurrenceOfDayInMonth;
                recurrence.PatternType = PatternType;
            }

            // Daily, weekly and monthly intervals are clamped to 1–999 and written back to the
            // spinner before being stored; an empty spinner reads as 0 and becomes 1. Yearly and
            // interval store the month of year instead, which is 1 for the interval frequency.
            if (!bYearly && !bInterval)
            {
                PatternInterval = ValidateRange(PatternInterval);
                recurrence.PatternInterval = PatternInterval;
            }
            else
            {
                recurrence.PatternMonthOfYear = PatternMonthOfYear;
            }

            recurrence.RangeStartDate = RangeStartDate;
            
            // Explicitly set before assigning RangeEndDate.
            recurrence.RangeLimit = RecurrenceRangeLimit.AfterDate;

            recurrence.RangeEndDate = RangeEndDate;
            // Restores the limit the user chose once the end date has been written while the limit
            // was AfterDate.
            recurrence.RangeLimit = RangeLimit;
            
            // Spinner values are decimals and are cast to int, so any fraction is dropped.
            recurrence.IntervalDay = (int)numericRangeIntervalDay.Value;
            recurrence.IntervalHour = (int)numericRangeIntervalHour.Value;
            recurrence.IntervalMinute = (int)numericRangeIntervalMinute.Value;
            // Empty text reads as 0 and is clamped to 1; the clamped value is also written back to
            // the spinner.
            RangeMaxOccurrences = ValidateRange(RangeMaxOccurrences);
            recurrence.RangeMaxOccurrences = RangeMaxOccurrences;
        }

        /// <summary>
        /// Clamps to 1–999: 0 gives 1, 1200 gives 999, 42 stays 42.
        /// </summary>
        int ValidateRange(int range)
        {
            if (range > 999)
                return 999;
            if (range < 1)
                return 1;
            return range;
        }
        
        /// <summary>
        /// Tries the exact time format in the current culture first, then a general parse, and
        /// returns the given default if both fail. With a time-only format the date part is today's
        /// date, and callers use only the time of day.
        /// </summary>
        DateTime? ConvertStringToDateTime(string time, DateTime? defaultTime)
        {
            try
            {
                return DateTime.ParseExact(time, Formatters.TimeFormatString, System.Globalization.CultureInfo.CurrentCulture);
            }
            catch
            {
                DateTime dateTime;
                if (DateTime.TryParse(time, out dateTime))
                {
                    return dateTime;
                }
            }
            return defaultTime;
        }

        /// <summary>
        /// For unparseable text, selects the first entry and then overwrites the combo text with
        /// the current time plus MINUTES_AHEAD, so the second write decides what shows.
        /// </summary>
        private void ValidateTime(string time)
        {
            var validTime = ConvertStringToDateTime(time, null);
            if (validTime == null)
            {
                cboOccurrenceStartTime.SelectedIndex = 0;
                OccurrenceStartTime = System.DateTime.Now.AddMinutes(MINUTES_AHEAD); 
            }
        }

        /// <summary>
        /// Nothing is committed when the focus moved to the host form's Cancel button, so
        /// cancelling shows no validation messages. This needs a parent form whose CancelButton is
        /// a Button.
        /// </summary>
        private void OnLoseFocusControl(object sender, EventArgs e)
        {
            if (_suspendEventHandling || ((Button)ParentForm.CancelButton).Focused)
                return;

            // Any of the three interval spinners commits the whole interval duration.
            if (sender == numericRangeIntervalMinute || sender == numericRangeIntervalHour || sender == numericRangeIntervalDay)
            {
                if (!numericRangeIntervalMinute.Focused || !numericRangeIntervalHour.Focused || !numericRangeIntervalDay.Focused)
                {
                    OnValueChangeCommitted(sender as Control, PropertyIds.ActivityIntervalDuration);
                }
            }
            else if (sender == numericRangePatternIntervalDaily)
            {
                // Each pattern-interval spinner commits its interval only when it no longer
                // reports focus.
                if (!numericRangePatternIntervalDaily.Focused)
                {
                    OnValueChangeCommitted(sender as Control, PropertyIds.PatternInterval);
                }
            }
            else if (sender == numericRangePatternIntervalWeekly)
            {
                if (!numericRangePatternIntervalWeekly.Focused)
                {
                    OnValueChangeCommitted(sender as Control, PropertyIds.PatternInterval);
                }
            }
            else if (sender == numericRangePatternIntervalExplicitMonthly)
            {
                if (!numericRangePatternIntervalExplicitMonthly.Focused)
                {
                    OnValueChangeCommitted(sender as Control, PropertyIds.PatternInterval);
                }
            }
            else if (sender == numericRangePatternIntervalCalculatedMonthly)
            {
                if (!numericRangePatternIntervalCalculatedMonthly.Focused)
                {
                    OnValueChangeCommitted(sender as Control, PropertyIds.PatternInterval);
                }
            }
        }

        /// <summary>
        /// Turns the control being left into the property it edits and commits it. The date boxes
        /// are first corrected against each other and against today.
        /// </summary>
        private void OnLeaveControl(object sender, EventArgs e)
        {
            if (_suspendEventHandling || ((Button)ParentForm.CancelButton).Focused)
                return;

            if (sender == cboOccurrenceStartTime)
            {
                OnValueChangeCommitted(sender as Control, PropertyIds.OccurrenceStartTime);
            }
            else if (sender == numericRangeIntervalMinute || sender == numericRangeIntervalHour || sender == numericRangeIntervalDay)
            {
                // The interval spinners commit here only if they still report focus when Leave
                // fires; LostFocus covers the other case.
                if ( ((Control)sender).Focused)
                OnValueChangeCommitted(sender as Control, PropertyIds.ActivityIntervalDuration);
            }
            else if (sender == numericTextPatternDayOfMonthMonthly || sender == numericTextPatternDayOfMonthYearly)
            {
                OnValueChangeCommitted(sender as Control, PropertyIds.PatternDayOfMonth);
            }
            else if (sender == cboDayOfWeekMonthly || sender == cboDayOfWeekYearly)
            {
                OnValueChangeCommitted(sender as Control, PropertyIds.PatternDaysOfWeek);
            }
            else if (sender == cboMonthOfYearExplicitYearly || sender == cboMonthOfYearCalculatedYearly)
            {
                OnValueChangeCommitted(sender as Control, PropertyIds.PatternMonthOfYear);
            }
            else if (sender == cboOccurrenceOfDayInMonthMonthly || sender == cboOccurrenceOfDayInMonthYearly)
            {
                OnValueChangeCommitted(sender as Control, PropertyIds.PatternOccurrenceOfDayInMonth);
            }
            else if (sender == dtpRangeEndDate)
            {
                // DateTime.ToString() uses the short date plus long time pattern. Parsing it back
                // with that pattern fails, and the catch runs, when Value is not a DateTime, for
                // example DBNull after the text was cleared.
                try
                {
                    DateTime.ParseExact(
                        dtpRangeEndDate.Value.ToString(),
                        GeneralLongTimeFormat(dtpRangeEndDate.DateTimeFormatInfoResolved),
                        System.Globalization.CultureInfo.CurrentCulture);

                    // An end date before the start date is replaced by the start date. An end date
                    // in the past is then raised to today, and focus returns to the box.
                    if (Convert.ToDateTime(dtpRangeStartDate.Value) > Convert.ToDateTime(dtpRangeEndDate.Value))
                    {
                        dtpRangeEndDate.Text = dtpRangeStartDate.Text;
                        dtpRangeEndDate.Value = dtpRangeStartDate.Value;
                        dtpRangeEndDate.Focus();
                    }

                    if (Convert.ToDateTime(dtpRangeEndDate.Value) < DateTime.Today)
                    {
                        dtpRangeEndDate.Value = DateTime.Today;
                        dtpRangeEndDate.Focus();
                    }
                }
                catch
                {
                    // An unusable end date is replaced by the start date.
                    dtpRangeEndDate.Text = dtpRangeStartDate.Text;
                    dtpRangeEndDate.Value = dtpRangeStartDate.Value;
                    dtpRangeEndDate.Focus();
                }
                // The end date is committed even after it was corrected above.
                OnValueChangeCommitted(sender as Control, PropertyIds.RangeEndDate);
            }
            else if (sender == numericRangeMaxOccurrences)
            {
                OnValueChangeCommitted(sender as Control, PropertyIds.RangeMaxOccurrences);
            }
            else if (sender == dtpRangeStartDate)
            {
                try
                {
                    DateTime.ParseExact(
                        dtpRangeStartDate.Value.ToString(),
                        GeneralLongTimeFormat(dtpRangeStartDate.DateTimeFormatInfoResolved),
                        System.Globalization.CultureInfo.CurrentCulture);

                    // A start date moved past the end date drags the end date along with it.
                    // UpdateRangeEndDate then restores the stored end date when the start is still
                    // before it.
                    if (Convert.ToDateTime(dtpRangeStartDate.Value) > Convert.ToDateTime(dtpRangeEndDate.Value))
                    {
                        dtpRangeEndDate.Text = dtpRangeStartDate.Text;
                        dtpRangeEndDate.Value = dtpRangeStartDate.Value;
                        dtpRangeEndDate.Focus();
                    }

                    UpdateRangeEndDate();
                }
                catch
                {
                    // An unusable start date is reset to today rather than copied from the end
                    // date.
                    dtpRangeStartDate.Value = DateTime.Today;
                    dtpRangeStartDate.Focus();
                }
                OnValueChangeCommitted(sender as Control, PropertyIds.RangeStartDate);
            }
        }

        /// <summary>
        /// Builds the pattern DateTime.ToString() uses by default; for the invariant culture that
        /// is "MM/dd/yyyy HH:mm:ss".
        /// </summary>
        private string GeneralLongTimeFormat(DateTimeFormatInfo formatInfo)
        {
            return string.Format("{0} {1}", formatInfo.ShortDatePattern, formatInfo.LongTimePattern);
        }

        /// <summary>
        /// Central commit. It writes one property into the working copy, corrects the end-date box,
        /// and raises ValueChanged. Any exception shows its message and puts focus back on the
        /// control.
        /// </summary>
        void OnValueChangeCommitted(Control sender, PropertyIds recurrencePropId)
        {
            if (sender == null)
                return;

            if (_suspendUpdate)
                return;

            if (_isInitializing)
                return;

            Control controlWithError = null;

            try
            {
                // The three spinners are combined into a duration that must be at least five
                // minutes. Example: 0 days, 0 hours, 3 minutes gives 3 minutes, so the minute
                // spinner becomes 5, a warning shows, and nothing is stored. 0 days, 1 hour, 0
                // minutes passes, and only the part the sender edits is stored.
                if (sender == numericRangeIntervalDay || sender == numericRangeIntervalHour || sender == numericRangeIntervalMinute)
                {
                    // Empty spinner text becomes "0" so the Convert calls below do not throw.
                    if (string.IsNullOrEmpty(((NumericUpDown)sender).Text.TrimStart()))
                    {
                        ((NumericUpDown)sender).Text = "0";
                    }

                    TimeSpan intervalDuration = new TimeSpan(Convert.ToInt32(numericRangeIntervalDay.Text), Convert.ToInt32(numericRangeIntervalHour.Text), Convert.ToInt32(numericRangeIntervalMinute.Text), 0);
                    if (intervalDuration < new TimeSpan(0, 0, 5, 0))
                    {
                        controlWithError = numericRangeIntervalMinute;
                        numericRangeIntervalMinute.Value = 5;
                        throw new System.Data.InvalidConstraintException("Interval must be greater than or equal to 5 minutes");
                    }
                    if (sender == numericRangeIntervalDay)
                    {
                        _appointmentRecurrence.IntervalDay = Convert.ToInt32(numericRangeIntervalDay.Text);
                    }
                    else if (sender == numericRangeIntervalHour)
                    {
                        _appointmentRecurrence.IntervalHour = Convert.ToInt32(numericRangeIntervalHour.Text);
                    }
                    else if (sender == numericRangeIntervalMinute)
                    {
                        _appointmentRecurrence.IntervalMinute = Convert.ToInt32(numericRangeIntervalMinute.Text);
                    }
                }
                
                if (sender == cboOccurrenceStartTime)
                {
                    ValidateTime(cboOccurrenceStartTime.Text);
                    _appointmentRecurrence.OccurrenceStartTime = OccurrenceStartTime;
                }

                // Only the sender's property is written; the others wait for their own commit or
                // for UpdateRecurrence. IDs without a case, such as the interval duration and
                // start time handled above, change nothing here.
                switch (recurrencePropId)
                {
                    case PropertyIds.PatternDayOfMonth:
                        // Reading the day of month from empty text throws, so an empty day box
                        // ends in the catch block's message.
                        _appointmentRecurrence.PatternDayOfMonth = PatternDayOfMonth;
                        // The upper bound of 32 matches the text boxes' maximum of 31.
                        if (PatternDayOfMonth > 28 && PatternDayOfMonth < 32)
                            MessageBox.Show(RecurrenceDialog_Warning_PatternDayOfMonthExceeds28, RecurrenceDialog_MessageBox_Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;

                    case PropertyIds.PatternDaysOfWeek:
                        _appointmentRecurrence.PatternDaysOfWeek = PatternDaysOfWeek;
                        break;

                    case PropertyIds.PatternFrequency:
                        _appointmentRecurrence.PatternFrequency = PatternFrequency;
                        break;

                    case PropertyIds.PatternInterval:
                        _appointmentRecurrence.PatternInterval = PatternInterval;
                        break;

                    case PropertyIds.PatternMonthOfYear:
                        _appointmentRecurrence.PatternMonthOfYear = PatternMonthOfYear;
                        break;

                    case PropertyIds.PatternOccurrenceOfDayInMonth:
                        _appointmentRecurrence.PatternOccurrenceOfDayInMonth = PatternOccurrenceOfDayInMonth;
                        break;

                    case PropertyIds.PatternType:
                        _appointmentRecurrence.PatternType = PatternType;
                        break;

                    case PropertyIds.RangeEndDate:
                        _appointmentRecurrence.RangeEndDate = RangeEndDate;
                        break;

                    case PropertyIds.RangeLimit:
                        _appointmentRecurrence.RangeLimit = RangeLimit;
                        break;

                    case PropertyIds.RangeMaxOccurrences:
                        _appointmentRecurrence.RangeMaxOccurrences = RangeMaxOccurrences;
                        break;

                    case PropertyIds.RangeStartDate:
                        _appointmentRecurrence.RangeStartDate = RangeStartDate;
                        break;
                }

                // Skipped for end-date commits, which have just stored the end-date box's own
                // value.
                if (recurrencePropId != PropertyIds.RangeEndDate)
                {
                    UpdateRangeEndDate();
                }

                NotifyValueChanged();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                // Updates stay suspended while the message box is open and while focus is moved
                // back, so focus changes caused by the dialog do not start new commits. The flag
                // is then set back to its earlier value.
                var suspendUpdateFlag = _suspendUpdate;
                _suspendUpdate = true;
                MessageBox.Show(message, RecurrenceDialog_MessageBox_Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                var textBox = sender as UltraTextEditor;
                var comboBox = sender as UltraComboEditor;
                var checkBox = sender as UltraCheckEditor;
                var numericControl = sender as NumericUpDown;
                // Focus goes back to the control that caused the error. A check box is ticked
                // again, and with updates suspended that does not commit a second time.
                if (controlWithError != null && controlWithError is UltraNumericEditor)
                {
                    controlWithError.Focus();
                    (controlWithError as UltraNumericEditor).SelectAll();
                }
                else if (textBox != null)
                {
                    textBox.SelectAll();
                }
                else if (comboBox != null && comboBox.DropDownStyle == DropDownStyle.DropDown)
                {
                    comboBox.SelectAll();
                }
                else if (checkBox != null)
                {
                    checkBox.Checked = true;
                }
                else if (numericControl != null)
                {
                    numericControl.Focus();
                }

                _suspendUpdate = suspendUpdateFlag;
            }
        }

        /// <summary>
        /// Choosing from a drop-down selects the monthly or yearly type option that the row belongs
        /// to; the change of that option then commits the pattern type. The drop-down's own value
        /// is committed later, when the control is left.
        /// </summary>
        private void DropDownList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (_suspendEventHandling)
                return;

            var editor = sender as UltraComboEditor;

            if (editor != null)
            {
                // Monthly occurrence and weekday combos belong to the calculated-date row; the
                // explicit yearly month combo belongs to the explicit-date row, and the other
                // yearly combos to the calculated row.
                if (editor == cboOccurrenceOfDayInMonthMonthly || editor == cboDayOfWeekMonthly)
                {
                    optPatternType_Monthly.Value = RecurrencePatternType.CalculatedDate;
                }
                else if (editor == cboMonthOfYearExplicitYearly)
                {
                    optPatternType_Yearly.Value = RecurrencePatternType.ExplicitDate;
                }
                else if (editor == cboOccurrenceOfDayInMonthYearly || editor == cboDayOfWeekYearly || editor == cboMonthOfYearCalculatedYearly)
                {
                    optPatternType_Yearly.Value = RecurrencePatternType.CalculatedDate;
                }

                NotifyValueChanged();
            }
        }

        /// <summary>
        /// Gives live feedback while the user types: selects the option that the edited field
        /// belongs to and raises ValueChanged. Spinners and numeric editors react only while they
        /// have focus, so values set from code are ignored.
        /// </summary>
        private void TextBasedControl_TextChanged(object sender, EventArgs e)
        {
            if (_suspendEventHandling)
                return;

            var calendarCombo = sender as UltraCalendarCombo;
            var numericUpDown = sender as NumericUpDown;
            var numericTextBox = sender as UltraNumericEditor;

            if (numericUpDown != null && numericUpDown.Focused)
            {
                // Typing an occurrence count selects the after-occurrences limit. The daily
                // interval selects every day, and each monthly interval selects its own type row.
                if (numericUpDown == numericRangeMaxOccurrences)
                {
                    optRangeLimit.Value = RecurrenceRangeLimit.AfterMaxOccurrences;
                }
                else if (numericUpDown == numericRangePatternIntervalWeekly)
                {
                    UpdateRangeEndDate();
                }
                else if (numericUpDown == numericRangePatternIntervalDaily)
                {
                    optPatternDaysOfWeek_Daily.Value = RecurrencePatternDaysOfWeek.All;
                }
                else if (numericUpDown == numericRangePatternIntervalExplicitMonthly)
                {
                    optPatternType_Monthly.Value = RecurrencePatternType.ExplicitDate;
                }
                else if (numericUpDown == numericRangePatternIntervalCalculatedMonthly)
                {
                    optPatternType_Monthly.Value = RecurrencePatternType.CalculatedDate;
                }
                int outValue;
                // ValueChanged is raised only once the text parses as a whole number, so a
                // half-typed value does not signal a change.
                if (int.TryParse(numericUpDown.Text, out outValue))
                {
                    NotifyValueChanged();
                }
            }
            else if (calendarCombo != null)
            {
                if (calendarCombo == dtpRangeStartDate && dtpRangeStartDate.Value != DBNull.Value)
                {
                    // A typed start date is taken only if it parses and is today or later; a parse
                    // failure gives MinValue and is ignored. An end date earlier than the new
                    // start is moved up to it.
                    var dt = GetDateFromString(dtpRangeStartDate);
                    if (dt >= DateTime.Today)
                    {
                        dtpRangeStartDate.Value = dt;

                        if (Convert.ToDateTime(dtpRangeStartDate.Value) > Convert.ToDateTime(dtpRangeEndDate.Value))
                        {
                            dtpRangeEndDate.Text = dtpRangeStartDate.Text;
                            dtpRangeEndDate.Value = dtpRangeStartDate.Value;
                        }
                    }
                }
                else if (calendarCombo == dtpRangeEndDate && dtpRangeEndDate.Value != DBNull.Value)
                {
                    var dt = GetDateFromString(dtpRangeEndDate);
                    // Typing in the end-date box always selects the end-by-date limit; the date
                    // itself is taken only when it is today or later.
                    optRangeLimit.Value = RecurrenceRangeLimit.AfterDate;
                    if (dt >= DateTime.Today)
                    {
                        dtpRangeEndDate.Value = dt;
                    }
                }

                NotifyValueChanged();
            }
            else if (numericTextBox != null && numericTextBox.Focused)
            {
                if (numericTextBox == numericTextPatternDayOfMonthMonthly)
                {
                    optPatternType_Monthly.Value = RecurrencePatternType.ExplicitDate;
                }
                else if (numericTextBox == numericTextPatternDayOfMonthYearly)
                {
                    optPatternType_Yearly.Value = RecurrencePatternType.ExplicitDate;
                }

                NotifyValueChanged();
            }
        }

        /// <summary>
        /// Parses the text in three steps: with the control's format or the culture's short date
        /// pattern; then with the same patterns after dropping everything up to the first space,
        /// such as a leading weekday name; then with a general parse. When the text has no space,
        /// the second step parses it whole. It returns DateTime.MinValue if every step fails.
        /// </summary>
        private DateTime GetDateFromString(ComboCalendar dateTime)
        {
            string[] ShortDateFormat = { dateTime.Format, dateTime.DateTimeFormatInfoResolved.ShortDatePattern };
            string val = dateTime.Text.Trim();
            try
            {
                return DateTime.ParseExact(val, ShortDateFormat, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal);
            }
            catch
            {
                try
                {
                    return DateTime.ParseExact(val.Substring(val.IndexOf(' ') + 1).TrimStart(), ShortDateFormat, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal);
                }
                catch
                {
                    DateTime output;
                    if (DateTime.TryParse(val, out output))
                    {
                        return output;
                    }
                }

            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Each weekday tick or untick commits the whole set of days, which the PatternDaysOfWeek
        /// getter rebuilds from all seven boxes.
        /// </summary>
        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_suspendEventHandling)
                return;

            OnValueChangeCommitted(sender as Control, PropertyIds.PatternDaysOfWeek);
        }

        private void OptionSet_ValueChanged(object sender, EventArgs e)
        {
            if (_suspendEventHandling)
                return;

            var option = sender as UltraOptionSet;
            // While loading, only the frequency option set is handled, so its panel still changes
            // while the other option sets stay quiet.
            if (_suspendOptionButtonHandling && option != optPatternFrequency)
                return;

            var controlChanged = PropertyIds.None;

            if (option == optPatternFrequency)
            {
                PatternFrequencyOptionSet_ValueChanged(option);
                controlChanged = PropertyIds.PatternFrequency;
            }
            else if (option == optRangeLimit)
            {
                RangeOptionSet_ValueChanged(option);
                controlChanged = PropertyIds.RangeLimit;
            }
            else if (option == optPatternDaysOfWeek_Daily)
            {
                // Choosing every weekday sets the daily interval back to 1.
                if ((RecurrencePatternDaysOfWeek)optPatternDaysOfWeek_Daily.Value == RecurrencePatternDaysOfWeek.Weekday)
                {
                    PatternInterval = 1;
                }
                controlChanged = PropertyIds.PatternDaysOfWeek;
            }
            else if (option == optPatternType_Monthly || option == optPatternType_Yearly)
            {
                // Only a type change the user clicks, seen by the option set having focus, resets
                // the row's fields from the start date. A change from
                // DropDownList_SelectionChangeCommitted or from typing keeps what the user
                // entered.
                if (option.Focused)
                {
                    if (option == optPatternType_Monthly)
                    {
                        PatternInterval = 1;
                    }
                    else
                    {
                        PatternMonthOfYear = RangeStartDate.Month;
                    }

                    PatternDayOfMonth = RangeStartDate.Day;
                    PatternOccurrenceOfDayInMonth = Formatters.GetOccurrenceOfDayInMonth(RangeStartDate);
                    PatternDaysOfWeek = Formatters.GetRecurrencePatternDaysOfWeekFromDayOfWeek(RangeStartDate.DayOfWeek);
                }

                controlChanged = PropertyIds.PatternType;
            }

            // Nothing is committed while the option set has no value, for example right after its
            // items were cleared.
            if ((option != null) && (option.Value != null))
            {
                OnValueChangeCommitted(option, controlChanged);
            }
        }

        /// <summary>
        /// Choosing no end date sets the occurrence count back to _defaultRangeMaxOccurrences.
        /// Handlers are suspended during that write so it is not taken as typing, which would
        /// select the after-occurrences limit again.
        /// </summary>
        private void RangeOptionSet_ValueChanged(UltraOptionSet option)
        {
            if (_suspendEventHandling)
                return;

            if ((option != null) && (option.Value is RecurrenceRangeLimit))
            {
                if ((RecurrenceRangeLimit) option.Value == RecurrenceRangeLimit.NoEndDate)
                {
                    try
                    {
                        _suspendEventHandling = true;
                        RangeMaxOccurrences = _defaultRangeMaxOccurrences;
                    }
                    finally
                    {
                        _suspendEventHandling = false;
                    }
                }
            }
        }

        /// <summary>
        /// Hides every panel, moves the panel for the new frequency into panelActivePattern at the
        /// shared location and size, and places it right after the option set in tab order. It then
        /// fills defaults, copies values into the recurrence and corrects the end date before
        /// showing the panel. A value with no panel, such as None, leaves all panels hidden.
        /// </summary>
        private void PatternFrequencyOptionSet_ValueChanged(UltraOptionSet option)
        {
            if (_suspendEventHandling)
                return;

            if ((option != null) && (option.Value is RecurrencePatternFrequencyEx))
            {
                HideAllPanels();

                Panel newPanel = null;

                switch ((RecurrencePatternFrequencyEx) option.Value)
                {
                    case RecurrencePatternFrequencyEx.Daily:
                        newPanel = pnlDaily;
                        break;
                    case RecurrencePatternFrequencyEx.Weekly:
                        newPanel = pnlWeekly;
                        break;
                    case RecurrencePatternFrequencyEx.Monthly:
                        newPanel = pnlMonthly;
                        break;
                    case RecurrencePatternFrequencyEx.Yearly:
                        newPanel = pnlYearly;
                        break;
                    case RecurrencePatternFrequencyEx.Interval:
                        newPanel = pnlInterval;
                        break;
                }

                if (newPanel != null)
                {
                    newPanel.Location = PanelLocation;
                    newPanel.Size = PanelSize;
                    // Panels start at positions set in InitializeComponent and hidden; changing
                    // their parent here moves them into the visible pattern area.
                    newPanel.Parent = panelActivePattern;
                    newPanel.TabIndex = option.TabIndex + 1;

                    ResetRecurrencePatternValues(PatternFrequency);
                    UpdateRecurrence();
                    UpdateRangeEndDate();

                    newPanel.Visible = true;
                }
            }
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
        /// Combines the time parsed from the combo text, or the current time if parsing fails, with
        /// the range start date, and sets seconds to zero. Example: text "2:30 PM" with a start
        /// date on day 5 gives day 5 at 14:30:00. The setter writes only the formatted time and
        /// ignores the date.
        /// </summary>
        internal DateTime OccurrenceStartTime
        {
            get
            {
                var time = ConvertStringToDateTime(cboOccurrenceStartTime.Text, System.DateTime.Now).Value;
                var date = RangeStartDate;
                return new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, 0);
            }
            set
            {
                cboOccurrenceStartTime.Text = value.ToString(Formatters.TimeFormatString);
            }
        }

        /// <summary>
        /// Empty text is first replaced by "0", so the getter returns 0 and UpdateRecurrence clamps
        /// it to 1. Other text that is not a number throws from Convert. The setter writes text
        /// without clamping.
        /// </summary>
        internal int RangeMaxOccurrences
        {
            get
            {
                if (string.IsNullOrEmpty(numericRangeMaxOccurrences.Text.TrimStart()))
                {
                    numericRangeMaxOccurrences.Text = "0";
                }
                return Convert.ToInt32(numericRangeMaxOccurrences.Text);
            }
            set
            {
                numericRangeMaxOccurrences.Text = value.ToString();
            }
        }

        /// <summary>
        /// The getter unboxes the option set's value, so an item must be selected.
        /// </summary>
        private RecurrenceRangeLimit RangeLimit
        {
            get { return (RecurrenceRangeLimit)optRangeLimit.Value; }
            set { optRangeLimit.Value = value; }
        }

        /// <summary>
        /// Returns today when the box's value is not a DateTime, for example after the text was
        /// cleared, because the failed cast is caught.
        /// </summary>
        private DateTime RangeStartDate
        {
            get { try{ return (DateTime) dtpRangeStartDate.Value;}catch{ return DateTime.Today;} }
            set { dtpRangeStartDate.Value = value; }
        }

        private DateTime RangeEndDate
        {
            get { try { return (DateTime)dtpRangeEndDate.Value; } catch { return DateTime.Today; } }
            set { dtpRangeEndDate.Value = value; }
        }

        /// <summary>
        /// Almost every other pattern property branches on this value, so it must be set first. The
        /// getter unboxes the selection, so an item must be selected.
        /// </summary>
        private RecurrencePatternFrequencyEx PatternFrequency
        {
            get { return (RecurrencePatternFrequencyEx)optPatternFrequency.Value; }
            set { optPatternFrequency.Value = value; }
        }

        /// <summary>
        /// Only monthly and yearly recurrences have type options. Every other frequency reads as
        /// ExplicitDate, and the setter ignores them.
        /// </summary>
        private RecurrencePatternType PatternType
        {
            get
            {
                switch (PatternFrequency)
                {
                    case RecurrencePatternFrequencyEx.Monthly:
                        return (RecurrencePatternType) optPatternType_Monthly.Value;
                        
                    case RecurrencePatternFrequencyEx.Yearly:
                        return (RecurrencePatternType) optPatternType_Yearly.Value;
                        
                    default:
                        return RecurrencePatternType.ExplicitDate;
                }
            }
            set
            {
                switch (PatternFrequency)
                {
                    case RecurrencePatternFrequencyEx.Monthly:
                        optPatternType_Monthly.Value = value;
                        break;

                    case RecurrencePatternFrequencyEx.Yearly:
                        optPatternType_Yearly.Value = value;
                        break;
                }
            }
        }

        private RecurrencePatternDaysOfWeek PatternDaysOfWeek
        {
            get
            {
                if (PatternFrequency == RecurrencePatternFrequencyEx.Daily)
                {
                    return (RecurrencePatternDaysOfWeek)optPatternDaysOfWeek_Daily.Value;
                }

                if (PatternFrequency == RecurrencePatternFrequencyEx.Interval)
                {
                    // For the interval frequency, the daily option set is read with All as the
                    // fallback when it has no value.
                    return (RecurrencePatternDaysOfWeek)(optPatternDaysOfWeek_Daily.Value ?? RecurrencePatternDaysOfWeek.All);
                }
                
                if (PatternFrequency == RecurrencePatternFrequencyEx.Weekly)
                {
                    // Weekly days are the bitwise OR of the ticked boxes, so Monday, Wednesday and
                    // Friday give those three flags together. No ticks gives 0.
                    RecurrencePatternDaysOfWeek dayOfWeek = 0;

                    if (chkSunday.Checked)
                        dayOfWeek |= RecurrencePatternDaysOfWeek.Sunday;
                    if (chkMonday.Checked)
                        dayOfWeek |= RecurrencePatternDaysOfWeek.Monday;
                    if (chkTuesday.Checked)
                        dayOfWeek |= RecurrencePatternDaysOfWeek.Tuesday;
                    if (chkWednesday.Checked)
                        dayOfWeek |= RecurrencePatternDaysOfWeek.Wednesday;
                    if (chkThursday.Checked)
                        dayOfWeek |= RecurrencePatternDaysOfWeek.Thursday;
                    if (chkFriday.Checked)
                        dayOfWeek |= RecurrencePatternDaysOfWeek.Friday;
                    if (chkSaturday.Checked)
                        dayOfWeek |= RecurrencePatternDaysOfWeek.Saturday;

                    return dayOfWeek;
                }
                
                if (PatternFrequency == RecurrencePatternFrequencyEx.Monthly)
                {
                    var item = cboDayOfWeekMonthly.SelectedItem;
                    // Monthly and yearly read the selected combo item's data value, and 0 when
                    // nothing is selected.
                    return (item == null) ? 0 : (RecurrencePatternDaysOfWeek)item.DataValue;
                }
                
                if (PatternFrequency == RecurrencePatternFrequencyEx.Yearly)
                {
                    var item = cboDayOfWeekYearly.SelectedItem;
                    return (item == null) ? 0 : (RecurrencePatternDaysOfWeek)item.DataValue;
                }
                return 0;
            }
            set
            {
                if (PatternFrequency == RecurrencePatternFrequencyEx.Daily)
                {
                    // Daily and interval can only show All or Weekday, so any other value, for
                    // example WeekendDay, is shown as All.
                    optPatternDaysOfWeek_Daily.Value = (value == RecurrencePatternDaysOfWeek.Weekday) ? RecurrencePatternDaysOfWeek.Weekday : RecurrencePatternDaysOfWeek.All;
                }
                else if (PatternFrequency == RecurrencePatternFrequencyEx.Interval)
                {
                    optPatternDaysOfWeek_Daily.Value = (value == RecurrencePatternDaysOfWeek.Weekday) ? RecurrencePatternDaysOfWeek.Weekday : RecurrencePatternDaysOfWeek.All;
                }
                else if (PatternFrequency == RecurrencePatternFrequencyEx.Weekly)
                {
                    // All seven boxes are cleared first, so days missing from the new value do not
                    // stay ticked.
                    chkSunday.Checked = false;
                    chkMonday.Checked = false;
                    chkTuesday.Checked = false;
                    chkWednesday.Checked = false;
                    chkThursday.Checked = false;
                    chkFriday.Checked = false;
                    chkSaturday.Checked = false;

                    var daysOfWeek = value;

                    if ((daysOfWeek & RecurrencePatternDaysOfWeek.Sunday) == RecurrencePatternDaysOfWeek.Sunday)
                        chkSunday.Checked = true;
                    if ((daysOfWeek & RecurrencePatternDaysOfWeek.Monday) == RecurrencePatternDaysOfWeek.Monday)
                        chkMonday.Checked = true;
                    if ((daysOfWeek & RecurrencePatternDaysOfWeek.Tuesday) == RecurrencePatternDaysOfWeek.Tuesday)
                        chkTuesday.Checked = true;
                    if ((daysOfWeek & RecurrencePatternDaysOfWeek.Wednesday) == RecurrencePatternDaysOfWeek.Wednesday)
                        chkWednesday.Checked = true;
                    if ((daysOfWeek & RecurrencePatternDaysOfWeek.Thursday) == RecurrencePatternDaysOfWeek.Thursday)
                        chkThursday.Checked = true;
                    if ((daysOfWeek & RecurrencePatternDaysOfWeek.Friday) == RecurrencePatternDaysOfWeek.Friday)
                        chkFriday.Checked = true;
                    if ((daysOfWeek & RecurrencePatternDaysOfWeek.Saturday) == RecurrencePatternDaysOfWeek.Saturday)
                        chkSaturday.Checked = true;

                }
                else if (PatternFrequency == RecurrencePatternFrequencyEx.Monthly ||
                    PatternFrequency == RecurrencePatternFrequencyEx.Yearly)
                {
                    // The combo's value is set to the flag value; the items come from
                    // PopulateDaysOfWeekCombos.
                    if (PatternFrequency == RecurrencePatternFrequencyEx.Monthly)
                    {
                        cboDayOfWeekMonthly.Value = value;
                    }
                    else
                    {
                        cboDayOfWeekYearly.Value = value;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the monthly or yearly day text box. Empty text throws from Convert, and every
        /// other frequency reads _defaultPatternDayOfMonth.
        /// </summary>
        private int PatternDayOfMonth
        {
            get
            {
                if (PatternFrequency == RecurrencePatternFrequencyEx.Monthly)
                {
                    return Convert.ToInt32(numericTextPatternDayOfMonthMonthly.Text);
                }
                if (PatternFrequency == RecurrencePatternFrequencyEx.Yearly)
                {
                    return Convert.ToInt32(numericTextPatternDayOfMonthYearly.Text);
                }
                return _defaultPatternDayOfMonth;
            }
            set
            {
                if (PatternFrequency == RecurrencePatternFrequencyEx.Monthly)
                {
                    numericTextPatternDayOfMonthMonthly.Text = value.ToString();
                }
                else if (PatternFrequency == RecurrencePatternFrequencyEx.Yearly)
                {
                    numericTextPatternDayOfMonthYearly.Text = value.ToString();
                }
            }
        }
        /// <summary>
        /// Reads the spinner for the current frequency; monthly uses the explicit or calculated
        /// spinner depending on PatternType. Yearly, interval and None have no spinner, so the text
        /// stays empty and 0 is returned. Empty text also writes 0 back through the setter, which
        /// changes nothing for frequencies without a spinner.
        /// </summary>
        private int PatternInterval
        {
            get
            {
                string numericVal = string.Empty;
                switch (PatternFrequency)
                {
                    case RecurrencePatternFrequencyEx.Daily:
                        numericVal = numericRangePatternIntervalDaily.Text;
                        break;
                    case RecurrencePatternFrequencyEx.Weekly:
                        numericVal = numericRangePatternIntervalWeekly.Text;
                        break;
                    case RecurrencePatternFrequencyEx.Monthly:
                        numericVal = (PatternType == RecurrencePatternType.ExplicitDate) ? numericRangePatternIntervalExplicitMonthly.Text : numericRangePatternIntervalCalculatedMonthly.Text;
                        break;
                }

                if (string.IsNullOrEmpty(numericVal.TrimStart()))
                {
                    PatternInterval = 0;
                    return 0;
                }
                return Convert.ToInt32(numericVal);
            }
            set
            {
                var stringValue = value.ToString();
                switch (PatternFrequency)
                {
                    case RecurrencePatternFrequencyEx.Daily:
                        numericRangePatternIntervalDaily.Text = stringValue;
                        break;

                    case RecurrencePatternFrequencyEx.Weekly:
                        numericRangePatternIntervalWeekly.Text = stringValue;
                        break;

                    // Both monthly spinners are given the same value, so switching the type row
                    // keeps the interval.
                    case RecurrencePatternFrequencyEx.Monthly:
                        numericRangePatternIntervalExplicitMonthly.Text = stringValue;
                        numericRangePatternIntervalCalculatedMonthly.Text = stringValue;
                        break;
                }
            }
        }

        /// <summary>
        /// The month is the selected index plus one, using the order set in
        /// PopulateMonthsOfYearCombos. The explicit or calculated combo is read depending on
        /// PatternType, and no selection gives 0. The setter puts both combos on index value − 1,
        /// for example month 6 on index 5.
        /// </summary>
        private int PatternMonthOfYear
        {
            get 
            {
                if (PatternFrequency == RecurrencePatternFrequencyEx.Yearly)
                {
                    return (PatternType == RecurrencePatternType.ExplicitDate) ? cboMonthOfYearExplicitYearly.SelectedIndex + 1 : cboMonthOfYearCalculatedYearly.SelectedIndex + 1;
                }
                return _defaultPatternMonthOfYear;
            }
            set
            {
                if (PatternFrequency == RecurrencePatternFrequencyEx.Yearly)
                {
                    cboMonthOfYearExplicitYearly.SelectedIndex = value - 1;
                    cboMonthOfYearCalculatedYearly.SelectedIndex = value - 1;
                }
            }
        }

        /// <summary>
        /// The getter returns the selected item's data value, or 0 when nothing is selected. The
        /// setter selects index (int)value − 1, which relies on the order set in
        /// PopulateOccurrenceOfDayInMonthCombos; a value of 0 gives index −1.
        /// </summary>
        private RecurrencePatternOccurrenceOfDayInMonth PatternOccurrenceOfDayInMonth
        {
            get
            {
                if (PatternFrequency == RecurrencePatternFrequencyEx.Monthly)
                {
                    var item = cboOccurrenceOfDayInMonthMonthly.SelectedItem;
                    return (item == null) ? 0 : (RecurrencePatternOccurrenceOfDayInMonth) item.DataValue;
                }
                if (PatternFrequency == RecurrencePatternFrequencyEx.Yearly)
                {
                    var item = cboOccurrenceOfDayInMonthYearly.SelectedItem;
                    return (item == null) ? 0 : (RecurrencePatternOccurrenceOfDayInMonth)item.DataValue;
                }
                return 0;
            }
            set
            {
                int newPatternOccurrenceOfDayInMonth = (int)value - 1;

                if (PatternFrequency == RecurrencePatternFrequencyEx.Monthly)
                {
                    cboOccurrenceOfDayInMonthMonthly.SelectedIndex = newPatternOccurrenceOfDayInMonth;
                }
                else if (PatternFrequency == RecurrencePatternFrequencyEx.Yearly)
                {
                    cboOccurrenceOfDayInMonthYearly.SelectedIndex = newPatternOccurrenceOfDayInMonth;
                }
            }
        }

        /// <summary>
        /// Raises ValueChanged with empty arguments; with no subscribers nothing happens.
        /// </summary>
        private void NotifyValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Frequencies offered by the control. Interval is added to the four the base recurrence
        /// knows. by_minute is another name for Interval with the same value, and None follows it.
        /// Daily is the zero value, so an unset field reads as Daily.
        /// </summary>
        public enum RecurrencePatternFrequencyEx
        {
            Daily,
            Weekly,
            Monthly,
            Yearly,
            Interval,
            by_minute = Interval,
            None
        }
    }
}
