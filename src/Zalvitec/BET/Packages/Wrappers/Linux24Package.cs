/*
 * Package whose content and metadata come from the embedded linux24 archive resources of the
 * executing assembly.
 */
using System;
using System.Reflection;

namespace Zalvitec.BET.Packages.Wrappers
{
    [Serializable()]
    public class Linux24Package : HostBETPackage
    {
        public Linux24Package() 
            : base(Assembly.GetExecutingAssembly(), 
                "Packages.Contents.linux24.tar.gz", 
                "Packages.Contents.linux24.tar.gz.metadata")
        { }
    }
}
