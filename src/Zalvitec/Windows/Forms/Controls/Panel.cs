using System.ComponentModel;

namespace Zalvitec.Windows.Forms.Controls
{
    /// <summary>The product's panel (a plain WinForms panel created with the form's components).</summary>
    public class Panel : System.Windows.Forms.Panel
    {
        public Panel()
        {
        }

        public Panel(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }
    }
}
