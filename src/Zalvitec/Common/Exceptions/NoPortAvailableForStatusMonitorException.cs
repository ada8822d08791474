/*
 * An Exception with one fixed message taken from ixleVanExternalsCommonStrings and no other
 * constructors.
 */
using Zalvitec.ixleVanExternals.Localization.Properties;

namespace Zalvitec.Common.Exceptions
{
    public class NoPortAvailableForStatusMonitorException : System.Exception
    {
        public NoPortAvailableForStatusMonitorException() : base(ixleVanExternalsCommonStrings.Therearecurrentlynoports) { }
    }
}
