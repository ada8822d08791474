#region using
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Views
{
    /// <summary>
    /// Transport page; beyond IWizardPageView, it only takes the names of hosts listed as lacking
    /// Virtual Appliances.
    /// </summary>
    interface ITransportConfigurationView:IWizardPageView
    {
        /// <summary>
        /// Adds boolean checkmarks to the Proxy list corresponding to which hosts failed
        /// The Virtual Appliance requirements check, which means that they are
        /// incompatible with NBD backups.
        /// </summary>
        /// <param name="hostsWithoutVas">A list of Proxy Servers (hosts ESX/vCenter) that
        /// do not have Virtual Appliances installed.</param>
        void UpdateHostsWithoutVaList(List<string> hostsWithoutVas);
    }
}
