/*
 * Shows a status box for a step of adding a repository. ShowStatusBox first clears earlier
 * messages, then titles the box with localized text chosen by the action type, then calls
 * ShowDialog with the given owner window.
 */
using System;
using System.Windows.Forms;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Helpers
{
    internal static class AddRepositoryViewHelper
    {
        private static string GetWaitActionText(AddRepositoryViewActionType action)
        {
            switch (action)
            {
                case AddRepositoryViewActionType.AddingRepository:
                    return ixleVanCommonStrings.AddingRepository;

                case AddRepositoryViewActionType.AuthenticatingUser:
                    return ixleVanCommonStrings.UserAuthenticaton;

                // Any action type not listed above gets an empty title instead of an exception.
                default:
                    return String.Empty;
            }
        }

        public static void ShowStatusBox(StatusBox theStatusBox, IWin32Window owner,
            AddRepositoryViewActionType action)
        {
            // Clearing first keeps messages from an earlier use of the same box from reappearing.
            theStatusBox.ClearStatusMessages();
            theStatusBox.Text = GetWaitActionText(action);
            theStatusBox.ShowDialog(owner);
        }
    }
}
