using System;
using Zalvitec.Common;

namespace Zalvitec.ixleVan.Client.Common
{
    /// <summary>
    /// Where the ixleVan service publishes its providers over .NET Remoting, read from the program's settings
    /// (the same keys the service reads: Protocol, TCP_Port; ServiceHost for the machine it runs on).
    /// </summary>
    public static class LocalSettings
    {
        /// <summary>
        /// The Remoting address the proxies put the provider's URI after, e.g. tcp://127.0.0.1:8090/.
        /// </summary>
        public static string ServiceLocation
        {
            get
            {
                if (AppConfigHelper.GetValue("Protocol", "ipc").ToLower().StartsWith("ipc"))
                {
                    return "ipc://IxleVanService/";
                }

                return String.Format("tcp://{0}:{1}/", AppConfigHelper.GetValue("ServiceHost", "127.0.0.1"), AppConfigHelper.GetValue("TCP_Port", "8090"));
            }
        }

        /// <summary>
        /// The port of the client's own channel, on which the service calls back (0: any free port).
        /// </summary>
        public static string LocalPort
        {
            get { return AppConfigHelper.GetValue("ClientPort", "0"); }
        }
    }
}
