/*
 * Event data that wraps an exception, with ErrorMessage as a shortcut to the exception's message.
 */
using System;

namespace Zalvitec.ixleVan.Client.Common.EventArguments
{
    public class ErrorRaisedEventArgs : EventArgs
    {
        private readonly Exception _error;

        public Exception Error
        {
            get { return _error; }
        }

        public string ErrorMessage
        {
            // Throws NullReferenceException if the arguments were created with a null exception.
            get { return _error.Message; }
        }

        public ErrorRaisedEventArgs(Exception e)
        {
            _error = e;
        }
    }
}
