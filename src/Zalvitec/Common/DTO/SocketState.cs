/*
 * Socket activity state, stored as Int32; Unknown is 0, so it is the default value.
 */
namespace Zalvitec.Common.DTO
{
    using System;
    [Serializable()]
    public enum SocketState
    : Int32
    {
        Unknown = 0,
        Connecting = 1,
        Disconnecting = 2,
        Sending = 3,
        Receiving = 4,
        ResolvingDns = 5
    }
}
