/*
 * Serializable client connection states with distinct values 0 to 8. Only Unknown through
 * ConnectedWithWarning (0 to 3) and the aliases Success, WarningConnected, OnlineClientConnection
 * and OfflineClientConnection carry display-text keys. Each alias repeats the keys of the member
 * whose value it shares.
 */
using Zalvitec.ixleVan.Localization;
using System;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
    [Serializable]
    public enum ClientConnectionState
    {
        [ReadableDescriptionAttribute("ClientConnectionStateUnknownKey", "ClientConnectionStateUnknownDescription")]
        Unknown,
        [ReadableDescriptionAttribute("ClientConnectionStateConnectedKey", "ClientConnectionStateConnectedDescription")]
        Connected,
        [ReadableDescriptionAttribute("ClientConnectionStateDisconnectedKey", "ClientConnectionStateDisconnectedDescription")]
        Disconnected,
        [ReadableDescriptionAttribute("ClientConnectionStateConnectedWithWarningKey", "ClientConnectionStateConnectedWithWarningDescription")]
        ConnectedWithWarning,
        [ReadableDescriptionAttribute("ClientConnectionStateConnectedKey", "ClientConnectionStateConnectedDescription")]
        Success = Connected,
        /// <summary>
        /// The explicit 4 is needed because implicit numbering after Success (1) would give 2 and
        /// collide with Disconnected.
        /// </summary>
        ConnectionFailure = 4,
        DisconnectedNoCredentials = 5,
        Connecting = 6,
        OutOfDate = 7,
        [ReadableDescriptionAttribute("ClientConnectionStateConnectedWithWarningKey", "ClientConnectionStateConnectedWithWarningDescription")]
        WarningConnected = ConnectedWithWarning,
        /// <summary>
        /// Pinned to 8 because, left implicit after WarningConnected (3), it would become 4 and
        /// equal ConnectionFailure.
        /// </summary>
        ServerUnavailable = 8,
        [ReadableDescriptionAttribute("ClientConnectionStateConnectedKey", "ClientConnectionStateConnectedDescription")]
        OnlineClientConnection = Connected,
        [ReadableDescriptionAttribute("ClientConnectionStateDisconnectedKey", "ClientConnectionStateDisconnectedDescription")]
        OfflineClientConnection = Disconnected
    }
}
