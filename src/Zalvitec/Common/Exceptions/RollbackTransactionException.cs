/*
 * An ApplicationException whose default constructor uses a fixed message from
 * ixleVanExternalsCommonStrings.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.ixleVanExternals.Localization.Properties;

namespace Zalvitec.Common.Exceptions
{
    [Serializable]
    public class RollbackTransactionException : ApplicationException
    {
        public RollbackTransactionException()
            : base(ixleVanExternalsCommonStrings.ExceptionRollbackTransaction)
        {
        }

        /// <summary>
        /// Protected, so it is reachable only through serialization or from subclasses.
        /// </summary>
        protected RollbackTransactionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
