/*
 * Message classes whose integer values index ErrorHandlerBase.ExceptionTypeValues, so order
 * matters.
 */
using System;

namespace Zalvitec.Common.ErrorHandler
{
    [Serializable]
    public enum ExceptionTypes { Fatal = 0, Warning, Message, Unknown, Retry, Fail };
}
