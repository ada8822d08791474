using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Controls.Scheduling
{
    /// <summary>
    /// Edits the days a schedule skips: days of the year (every year), single days (of the current period) and
    /// dates. A calendar picks the day; Add puts it into the selected list; Remove takes the selected entry out.
    /// </summary>
    public class QuartzSchedulerExclusionDialog : Form
    {
        private readonly MonthCalendar _calendar = new MonthCalendar();
        private readonly System.Windows.Forms.ListBox _annual = new System.Windows.Forms.ListBox();
        private readonly System.Windows.Forms.ListBox _days = new System.Windows.Forms.ListBox();
        private readonly System.Windows.Forms.ListBox _dates = new System.Windows.Forms.ListBox();
        private readonly System.Windows.Forms.TabControl _tabs = new System.Windows.Forms.TabControl();

        public QuartzSchedulerExclusionDialog(List<DateTime> annualExclusions, List<DateTime> dayExclusions, List<DateTime> dateExclusions)
        {
            Text = "Excluded Days";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 260);

            _calendar.Location = new Point(12, 12);
            _calendar.MaxSelectionCount = 1;

            _tabs.Location = new Point(_calendar.Right + 12, 12);
            _tabs.Size = new Size(ClientSize.Width - _tabs.Left - 12, 190);
            AddTab("Annual", _annual, annualExclusions, "MMMM d");
            AddTab("Days", _days, dayExclusions, "d");
            AddTab("Dates", _dates, dateExclusions, "d");

            var add = new System.Windows.Forms.Button { Text = "&Add", Location = new Point(_tabs.Left, 210), Size = new Size(75, 23) };
            var remove = new System.Windows.Forms.Button { Text = "&Remove", Location = new Point(add.Right + 6, 210), Size = new Size(75, 23) };
            var ok = new System.Windows.Forms.Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(ClientSize.Width - 168, 228), Size = new Size(75, 23) };
            var cancel = new System.Windows.Forms.Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(ClientSize.Width - 87, 228), Size = new Size(75, 23) };
            add.Click += (s, e) => AddDate(_calendar.SelectionStart.Date);
            remove.Click += (s, e) =>
            {
                System.Windows.Forms.ListBox list = CurrentList;
                if (list.SelectedIndex >= 0)
                    list.Items.RemoveAt(list.SelectedIndex);
            };

            Controls.AddRange(new Control[] { _calendar, _tabs, add, remove, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public List<DateTime> AnnualExclusions
        {
            get { return Dates(_annual); }
        }

        public List<DateTime> DayExclusions
        {
            get { return Dates(_days); }
        }

        public List<DateTime> DateExclusions
        {
            get { return Dates(_dates); }
        }

        private System.Windows.Forms.ListBox CurrentList
        {
            get { return (System.Windows.Forms.ListBox)_tabs.SelectedTab.Controls[0]; }
        }

        private void AddTab(string title, System.Windows.Forms.ListBox list, IEnumerable<DateTime> dates, string format)
        {
            list.Dock = DockStyle.Fill;
            list.Tag = format;
            list.FormattingEnabled = true;
            list.Format += (s, e) => e.Value = ((DateTime)e.ListItem).ToString(format, CultureInfo.CurrentCulture);
            if (dates != null)
            {
                foreach (DateTime date in dates)
                    list.Items.Add(date.Date);
            }
            var page = new TabPage(title);
            page.Controls.Add(list);
            _tabs.TabPages.Add(page);
        }

        private void AddDate(DateTime date)
        {
            System.Windows.Forms.ListBox list = CurrentList;
            foreach (DateTime existing in list.Items)
            {
                if (list == _annual ? existing.Month == date.Month && existing.Day == date.Day : existing == date)
                    return;
            }
            list.Items.Add(date);
        }

        private static List<DateTime> Dates(System.Windows.Forms.ListBox list)
        {
            var dates = new List<DateTime>();
            foreach (DateTime date in list.Items)
                dates.Add(date);
            dates.Sort();
            return dates;
        }
    }
}
