using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>
    /// A combo box for a time of day: its items are the times its designer lists; accepts any time typed in.
    /// </summary>
    public class ComboTime : Infragistics.Win.UltraWinEditors.UltraComboEditor
    {
        public ComboTime()
        {
            DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            MaxDropDownItems = 12;
        }

        public ComboTime(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
