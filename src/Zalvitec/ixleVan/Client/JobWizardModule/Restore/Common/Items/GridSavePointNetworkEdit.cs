/*
 * A grid row for mapping the network adapters of one restore savepoint. It reads the name, size
 * and start date from the savepoint and writes RestoreAs through to the DTO. It holds one
 * GridVMNetwork per adapter, which NetworkSelectView_Presenter fills in.
 */
using System.ComponentModel;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items
{
    public class GridSavePointNetworkEdit
    {
        public GridSavePointNetworkEdit(RestoreSavePointDTO spDTO)
        {
            DTO = spDTO;
            // Copied once at construction. Destination reads DTO.RestoreTargetHost directly, so
            // the two can differ after DestinationHost is reassigned.
            DestinationHost = DTO.RestoreTargetHost;
        }

        public string Name
        {
            get { return DTO.SavePoint.MachineName; }
        }

        public string Original
        {
            get { return DTO.SavePoint.SizeInMbOriginal.ToString(); }
        }

        public string Started
        {
            get { return DTO.SavePoint.StartTime.ToShortDateString(); }
        }

        public string RestoreAs
        {
            get { return DTO.MachineName; }
            set { DTO.MachineName = value; }
        }

        public string Destination
        {
            // Needs DTO.RestoreTargetHost to be non-null.
            get { return DTO.RestoreTargetHost.Name; }
        }

        public IHostSystem DestinationHost { get; set; }


        /// <summary>
        /// The presenter's ConfigureNetworkGridData replaces this list with a new one.
        /// </summary>
        private BindingList<GridVMNetwork> _networks = new BindingList<GridVMNetwork>();
        public BindingList<GridVMNetwork> Networks
        {
            get
            {
                return _networks;
            }
            set
            {
                _networks = value;
            }
        }

        public RestoreSavePointDTO DTO { get; set; }
    }
}
