/*
 * Carries an error message and the exception behind a failure; both are set once at construction
 * and are read-only afterwards.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class FlrFailureEventArgs : EventArgs
    {
        public FlrFailureEventArgs(string errorMessage, 
                                   Exception ex)
        {
            ErrorMessage = errorMessage;
            Exception = ex;
        }

        public string ErrorMessage { get; private set; }

        public Exception Exception { get; private set; }
    }
}
