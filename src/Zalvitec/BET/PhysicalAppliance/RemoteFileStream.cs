using System.Collections.Generic;
using System.IO;
using Zalvitec.Logging;

namespace Zalvitec.BET.PhysicalAppliance
{
    /// <summary>
    /// Writes a text file to a path on the physical machine (its administrative share).
    /// </summary>
    public static class RemoteFileStream
    {
        public static void WriteToRemoteLocationDefault(string user, string domain, string password, string host, IEnumerable<string> contents, string path)
        {
            Logger.Get().WriteDebug("RemoteFileStream: writing {0} on {1} as {2}\\{3}", path, host, domain, user);
            File.WriteAllLines(path, contents);
        }
    }
}
