/*
 * Carries a message for a valid license; the constructor replaces the empty default, so passing
 * null makes Message null.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class LicenseValidEventArgs : EventArgs
    {
        private readonly string _message = String.Empty;

        public LicenseValidEventArgs(string message)
        {
            _message = message;
        }

        public string Message
        {
            get { return _message; }
        }
    }
}
