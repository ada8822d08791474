/*
 * A grid row for one network adapter of a restore. It forwards the adapter name and target network
 * to the wrapped RestoreAdapter, so edits land in that adapter.
 */
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items
{
    public class GridVMNetwork
    {
        public GridVMNetwork(RestoreAdapter adapter)
        {
            Adapter = adapter;
        }

        public RestoreAdapter Adapter { get; set; }

        public string Description { get; set; }

        public string AdapterName
        {
            get { return Adapter.VMAdapter.Name; }
            // Renames the VM adapter itself; the presenter sets it to the mapped network's name.
            set
            {
                Adapter.VMAdapter.Name = value;
            }
        }

        /// <summary>
        /// This is display text only and is separate from HostNetwork.
        /// </summary>
        public string RestoreToNetworkName { get; set; }
        public NetworkDTO HostNetwork
        {
            get
            {
                return Adapter.AdapterNetwork;
            }
            set
            {
                Adapter.AdapterNetwork = value;
            }
        }
    }
}
