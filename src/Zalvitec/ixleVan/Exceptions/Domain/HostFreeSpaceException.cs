/*
 * Reports too little free space on a host in one of two forms: host, datastore name, capacity and
 * free amount filled into a localized template, or host plus a free-text message.
 */
using System;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class HostFreeSpaceException : HostException
    {
        public HostFreeSpaceException(string host, string datastoreName, long capacity, long free)
            : base(string.Format(ixleVanCommonStrings.HostFreeSpaceExceptionAmounts, 
                                host, datastoreName, capacity, free)){}

        public HostFreeSpaceException(string host, string message)
            : base(string.Format(ixleVanCommonStrings.HostFreeSpaceExceptionMessage,
                                host, message)){}

    }
}
