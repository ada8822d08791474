/*
 * Serializable event data carrying a status text that can be changed after construction.
 */
using System;

namespace Zalvitec.ixleVan.Client.Common.EventArguments
{
    [Serializable]
    public class UpdateStatusEventArgs : EventArgs
    {
        #region Constructors (2) 

        public UpdateStatusEventArgs()
        {
            // Starts as an empty string rather than null, so handlers can use Status without a
            // null check. The other constructor stores whatever it is given, null included.
            Status = string.Empty;
        }

        public UpdateStatusEventArgs(string status)
        {
            this.Status = status;
        }

        #endregion Constructors 
        #region Properties (1) 

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public string Status
        {
            get; set;
        }

        #endregion Properties



    }
}
