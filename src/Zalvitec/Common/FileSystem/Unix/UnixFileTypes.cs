/*
 * Unix file kinds stored as Int32, from regular files and directories to special files, links,
 * pipes and sockets; Unknown is 0.
 */
using System;

namespace Zalvitec.Common.FileSystem.Unix
{
    [Serializable()]
    public enum UnixFileTypes
        : Int32
    {
        Unknown = 0,
        RegularFile = 1,
        Directory = 2,
        BlockSpecialFile = 3,
        CharacterSpecialFile = 4,
        SymbolicLink = 5,
        NamedPipe = 6,
        DomainSocket = 7
    }
}
