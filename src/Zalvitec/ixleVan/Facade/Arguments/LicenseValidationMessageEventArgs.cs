/*
 * Carries a license validation message; the field initializer runs before the constructor body
 * despite its position, so the passed message always wins, null included.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class LicenseValidationMessageEventArgs : EventArgs
    {
        public LicenseValidationMessageEventArgs(string message)
        {
            _message = message;
        }

        private string _message = String.Empty;

        public string Message
        {
            get { return _message; }
        }
    }
}
