using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>
    /// A combo box for a time of day: lists the times of the day every half hour (in the current culture's short time
    /// format) and accepts any time typed in.
    /// </summary>
    public class ComboTime : System.Windows.Forms.ComboBox
    {
        public ComboTime()
        {
            DropDownStyle = ComboBoxStyle.DropDown;
            MaxDropDownItems = 12;
            for (DateTime time = DateTime.Today; time < DateTime.Today.AddDays(1); time = time.AddMinutes(30))
                Items.Add(time.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern, CultureInfo.CurrentCulture));
        }

        public ComboTime(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
