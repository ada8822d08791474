using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's drop-down calendar.</summary>
    public class ComboCalendar : UltraCalendarCombo
    {
        public ComboCalendar()
        {
        }

        public ComboCalendar(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>The date format shown (a .NET custom format string).</summary>
        [DefaultValue("")]
        public new string Format
        {
            get { return CustomFormat ?? string.Empty; }
            set
            {
                CustomFormat = value;
                base.Format = string.IsNullOrEmpty(value) ? DateTimePickerFormat.Short : DateTimePickerFormat.Custom;
            }
        }

        /// <summary>The height of the box when it does not size itself.</summary>
        public int NonAutoSizeHeight
        {
            get { return Height; }
            set { Height = value; }
        }

        /// <summary>The date format information the box formats with (the current culture's).</summary>
        [Browsable(false)]
        public DateTimeFormatInfo DateTimeFormatInfoResolved
        {
            get { return CultureInfo.CurrentCulture.DateTimeFormat; }
        }
    }
}
