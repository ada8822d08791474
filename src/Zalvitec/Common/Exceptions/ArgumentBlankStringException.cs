/*
 * Signals a blank string argument. Its message comes from ixleVanExternalsCommonStrings, it can
 * name the parameter, and it can be restored from serialized data.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.ixleVanExternals.Localization.Properties;

namespace Zalvitec.Common.Exceptions
{
    [Serializable]
    public class ArgumentBlankStringException : ArgumentException
    {
        public ArgumentBlankStringException()
            : base(ixleVanExternalsCommonStrings.Cannotbeablankstring)
        { }

        public ArgumentBlankStringException(string paramName)
            : base(ixleVanExternalsCommonStrings.Cannotbeablankstring, paramName)
        {}

        public ArgumentBlankStringException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
