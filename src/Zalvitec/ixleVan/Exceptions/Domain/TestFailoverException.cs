/*
 * Carries a caller-supplied message for a failure during a test failover.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
   [Serializable]
   public class TestFailoverException : System.Exception
    {
        public TestFailoverException(string message) : base(message){}
    }
}
