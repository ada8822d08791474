/*
 * Immutable event data for a failed inventory load. The constructor captures the connection name,
 * an error message and the exception, and read-only properties return them unchanged.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class InventoryLoadFailureEventArgs : EventArgs
    {
        private string _connectionName;
        private string _errorMessage;
        /// <summary>
        /// Any of the three values may be null, because the constructor stores each argument
        /// without checking it.
        /// </summary>
        private Exception _exception;

        public InventoryLoadFailureEventArgs(string connectionName, string errorMessage, Exception ex)
        {
            _connectionName = connectionName;
            _errorMessage = errorMessage;
            _exception = ex;
        }

        public string ConnectionName
        {
            get { return _connectionName; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
        }

        public Exception Exception
        {
            get { return _exception; }
        }

    }

}
