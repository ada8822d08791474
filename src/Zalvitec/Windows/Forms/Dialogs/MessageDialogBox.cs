namespace Zalvitec.Windows.Forms.Dialogs
{
    /// <summary>A <see cref="DialogBox"/> that asks the user something about a list or message shown in its box.</summary>
    public class MessageDialogBox : DialogBox
    {
    }
}
