/*
 * Package that passes the executing assembly and the embedded linux26-64 archive and metadata
 * resource names to its base.
 */
using System;
using System.Reflection;

namespace Zalvitec.BET.Packages.Wrappers
{
    [Serializable()]
    public class Linux26_64BETPackage : HostBETPackage
    {
        public Linux26_64BETPackage()
            :base (Assembly.GetExecutingAssembly(), 
            "Packages.Contents.linux26-64.tar.gz", 
            "Packages.Contents.linux26-64.tar.gz.metadata")
        { }
    }
}
