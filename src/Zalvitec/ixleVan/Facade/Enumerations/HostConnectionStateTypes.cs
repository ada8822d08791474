/*
 * Serializable host connection states valued 0 to 4. Connected is 0, so a default-initialised
 * field reads as Connected.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
    [Serializable]
    public enum HostConnectionStateTypes
    {
        Connected,

        Disconnected,

        Unknown,

        NotResponding,

        Off,
    }
}
