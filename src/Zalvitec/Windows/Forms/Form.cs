using System.Drawing;

namespace Zalvitec.Windows.Forms
{
    /// <summary>
    /// The product's base form: the shell and the dialogs derive from it so that they share one look.
    /// </summary>
    public class Form : System.Windows.Forms.Form
    {
        public Form()
        {
            Font = new Font("Tahoma", 8.25F);
        }
    }
}
