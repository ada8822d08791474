using System.ComponentModel;
using Infragistics.Win.UltraWinEditors;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's date / time box.</summary>
    public class DateTimePicker : UltraDateTimeEditor
    {
        public DateTimePicker()
        {
        }

        public DateTimePicker(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
