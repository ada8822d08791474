/*
 * Edits the destination of one restore savepoint in a grid. Name, Original and Started are read
 * from the source savepoint. RestoreAs and PrimaryDatastore write straight through to the
 * RestoreSavePointDTO, so grid edits change the job template in place.
 */
using System.ComponentModel;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items
{
    public class GridSavePointDestinationEdit
    {
        private string _destination;

        public GridSavePointDestinationEdit(RestoreSavePointDTO spDTO)
        {
            DTO = spDTO;
            // The host is copied only here; reassigning DestinationHost later leaves
            // spDTO.RestoreTargetHost unchanged.
            DestinationHost = spDTO.RestoreTargetHost;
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
            // Shows the date in the current culture's short form, without the time.
            get { return DTO.SavePoint.StartTime.ToShortDateString(); }
        }

        public string RestoreAs
        {
            get { return DTO.MachineName; }
            set { DTO.MachineName = value; }
        }

        /// <summary>
        /// This value is held only in this row and is never written to the DTO.
        /// </summary>
        public string Destination
        {
            get { return _destination; }
            set { _destination = value; }
        }

        public IHostSystem DestinationHost { get; set; }


        private BindingList<GridVMDisk> _disks = new BindingList<GridVMDisk>();
        public BindingList<GridVMDisk> Disks
        {
            get
            {
                return _disks;
            }
            set
            {
                _disks = value;
            }
        }

        /// <summary>
        /// This is display text only; setting it does not change PrimaryDatastore.
        /// </summary>
        public string PrimaryDatastoreName { get; set; }

        public DatastoreDTO PrimaryDatastore
        {
            get { return DTO.PrimaryDatastore; }
            set { DTO.PrimaryDatastore = value; }
        }

        public RestoreSavePointDTO DTO { get; set; }

        public bool PrimaryDatastoreIsNull()
        {
            // A datastore also counts as unset when its ToString equals that of a new
            // DatastoreDTO. That makes a default-constructed placeholder behave like null.
            if (PrimaryDatastore != null && PrimaryDatastore.ToString() != new DatastoreDTO().ToString())
                return false;
            return true;
        }
    }
}
