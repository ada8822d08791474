/*
 * Signals that a device has no space left. Its fixed message comes from
 * ixleVanExternalsCommonStrings, and static helpers let callers test command output against that
 * same text before throwing.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.ixleVanExternals.Localization.Properties;

namespace Zalvitec.Common.Exceptions.Shell
{
    public class NoSpaceLeftOnDeviceException : Exception
    {
        public static string Text {
            get { return ixleVanExternalsCommonStrings.ErrorNoSpaceLeftOnDevice; }
        }

        /// <summary>
        /// IndexOf(string) runs a case-sensitive, culture-sensitive search for Text anywhere in the
        /// message. A null message throws.
        /// </summary>
        public static bool IsMatch(string message)
        {
            return (message.IndexOf(Text) > -1);
        }

        public NoSpaceLeftOnDeviceException() : base(ixleVanExternalsCommonStrings.ErrorNoSpaceLeftOnDevice) { }
        public NoSpaceLeftOnDeviceException(Exception inner) : base(ixleVanExternalsCommonStrings.ErrorNoSpaceLeftOnDevice, inner) { }
        protected NoSpaceLeftOnDeviceException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
