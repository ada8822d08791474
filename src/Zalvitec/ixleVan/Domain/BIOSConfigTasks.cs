using System;

using Zalvitec.TaskFramework;

namespace Zalvitec.ixleVan.Domain
{
    /// <summary>
    /// Progress of reading a virtual machine's BIOS settings (its .nvram file) into its configuration.
    /// </summary>
    [Serializable]
    public class RetreiveBIOSConfig : Zalvitec.TaskFramework.Task
    {
        public RetreiveBIOSConfig(IProgressable parent)
            : base(parent, "Retrieving the virtual machine's BIOS settings")
        {
        }
    }

    /// <summary>
    /// Progress of writing a virtual machine's saved BIOS settings back to its .nvram file.
    /// </summary>
    [Serializable]
    public class RestoreBIOSConfig : Zalvitec.TaskFramework.Task
    {
        public RestoreBIOSConfig(IProgressable parent)
            : base(parent, "Restoring the virtual machine's BIOS settings")
        {
        }
    }
}
