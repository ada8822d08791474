/*
 * Signals that an argument has the wrong type. The allowed type, and optionally the supplied type,
 * are formatted into a message from ixleVanExternalsCommonStrings.
 */
using System;
using Zalvitec.ixleVanExternals.Localization.Properties;

namespace Zalvitec.Common.Exceptions
{
    public class ArgumentInvalidTypeException : ArgumentException
    {
        /// <summary>
        /// Only the allowed type fills the {0} placeholder of Mustbeoftype0.
        /// </summary>
        public ArgumentInvalidTypeException(string paramName, Type allowedType)
            : base(string.Format(ixleVanExternalsCommonStrings.Mustbeoftype0,
            allowedType), paramName)
        { }

        /// <summary>
        /// Mustbeoftype0InsteadOf receives the allowed type as {0} and the supplied type as {1}.
        /// </summary>
        public ArgumentInvalidTypeException(string paramName, Type allowedType, Type suppliedType)
            : base(string.Format(ixleVanExternalsCommonStrings.Mustbeoftype0InsteadOf,
            allowedType, suppliedType), paramName)
        { }

        public ArgumentInvalidTypeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
