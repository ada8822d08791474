/*
 * Result of an operation, Error as -1 and Ok as 1; zero is unnamed.
 */
namespace Zalvitec.Common.DTO
{
    using System;
    [Serializable()]
    public enum OperationStatus
        : Int32
    {
        Error = -1,
        Ok = 1
    }
}
