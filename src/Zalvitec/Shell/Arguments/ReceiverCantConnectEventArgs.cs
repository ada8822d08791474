/*
 * Passes to handlers the exception raised when a receiver could not connect, exposed read-only as
 * Error.
 */
using System;


namespace Zalvitec.Shell.Arguments
{
    public class ReceiverCantConnectEventArgs : EventArgs
    {
        private readonly Exception _ex;

        public ReceiverCantConnectEventArgs(Exception ex)
        {
            _ex = ex;
        }

        public Exception Error
        {
            get { return _ex; }
        }
    }
}
