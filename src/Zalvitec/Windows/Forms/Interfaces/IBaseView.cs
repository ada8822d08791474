using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Interfaces
{
    /// <summary>
    /// What a presenter asks of any view: fill it, show it, close it with a result.
    /// </summary>
    public interface IBaseView
    {
        void Initialize();

        void ShowView();

        void Close(DialogResult result);
    }
}
