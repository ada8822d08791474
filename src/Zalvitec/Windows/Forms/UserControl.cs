using System.Drawing;

namespace Zalvitec.Windows.Forms
{
    /// <summary>
    /// The product's base user control: the views derive from it so that they share one look.
    /// </summary>
    public class UserControl : System.Windows.Forms.UserControl
    {
        public UserControl()
        {
            Font = new Font("Tahoma", 8.25F);
        }
    }
}
