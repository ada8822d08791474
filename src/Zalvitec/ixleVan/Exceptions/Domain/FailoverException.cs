/*
 * Carries a caller-supplied message for a failure during failover.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
   [Serializable]
   public class FailoverException : System.Exception
    {
        public FailoverException(string message) : base(message){}
    }
}
