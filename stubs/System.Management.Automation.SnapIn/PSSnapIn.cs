// Stand-in for System.Management.Automation.PSSnapIn (Windows PowerShell 5.1): the installer a snap-in assembly carries so
// that installutil registers it; it names the snap-in, its vendor and description. PowerShellStandard.Library lacks it.
using System.Configuration.Install;

namespace System.Management.Automation
{
    public abstract class PSSnapIn : Installer
    {
        public abstract string Name { get; }

        public abstract string Vendor { get; }

        public abstract string Description { get; }

        public virtual string VendorResource { get { return null; } }

        public virtual string DescriptionResource { get { return null; } }
    }
}
