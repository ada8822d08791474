// The deployment progress window's input (missing in the first commit): the deployment task it follows, added or
// reconfigured, and the appliance and host names it shows (VADConfigurationPresenter creates it, DeploymentProgress reads it).
using System;
using Zalvitec.ixleVan.Client.Common;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants
{
    public class ProgressConfigEventArgs : GenericWorkitemInputArgs
    {
        public ProgressConfigEventArgs(Guid id, AddEditMode mode, string vaName, string hostName)
        {
            ID = id;
            Mode = mode;
            VAName = vaName;
            HostName = hostName;
        }

        public Guid ID { get; private set; }
        public AddEditMode Mode { get; private set; }
        public string VAName { get; private set; }
        public string HostName { get; private set; }
    }
}
