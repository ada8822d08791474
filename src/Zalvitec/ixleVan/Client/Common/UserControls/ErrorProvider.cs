// The client's error provider that the dialogs' designers create (Zalvitec.ixleVan.Client.Common.UserControls, missing
// in the first commit): the WinForms error provider; the dialogs use only its own members.
using System.ComponentModel;

namespace Zalvitec.ixleVan.Client.Common.UserControls
{
    public class ErrorProvider : System.Windows.Forms.ErrorProvider
    {
        public ErrorProvider()
        {
        }

        public ErrorProvider(IContainer container) : base(container)
        {
        }
    }
}
