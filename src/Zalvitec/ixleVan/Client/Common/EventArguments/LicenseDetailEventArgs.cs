/*
 * Event data carrying a message. The parameterless constructor leaves Message null, the other
 * constructor sets it, and it can be changed later.
 */
using System;

namespace Zalvitec.ixleVan.Client.Common.EventArguments
{
    public class LicenseDetailEventArgs : EventArgs
    {
        #region Properties (1) 

        public string Message { get; set; }

        #endregion Properties 

        #region Constructors (2) 

        public LicenseDetailEventArgs()
        {
        }

        public LicenseDetailEventArgs(string msg)
        {
            Message = msg;
        }

        #endregion Constructors 
    }
}
