/*
 * Holds one virtual disk's row in a datastore mapping grid and turns it into a DiskMapping. The
 * source disk's identity (controller key, unit number, source path) is fixed at construction,
 * while the target datastore and target path stay editable. Setting TargetDatastore rewrites the
 * bracketed datastore part of the target path. GetDiskMapping packages the controller key, unit
 * number and both paths.
 */
using System.Text.RegularExpressions;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Vmware.Vim;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters
{
    public class DatastoreMappingRow
    {
        private bool _enable = true;
        private readonly bool _isIndependentDisk;
        private readonly string _hardDiskLabel = string.Empty;
        private readonly int _controllerKey = -1;
        private readonly int _unitNumber = -1;
        private readonly string _sourceVmdkLocation = string.Empty;
        private string _targetDatastore = string.Empty;
        private string _targetVmdkLocation = string.Empty;

        public DatastoreMappingRow(bool enable, bool isIndependentDisk, string hardDiskLabel, int controllerKey, int unitNumber, string sourceVmdkLocation, string targetVmdkLocation, int diskController)
        {
            Enable = enable;
            _isIndependentDisk = isIndependentDisk;
            _hardDiskLabel = hardDiskLabel;
            _controllerKey = controllerKey;
            _unitNumber = unitNumber;
            _sourceVmdkLocation = sourceVmdkLocation;
            TargetDatastore = _targetDatastore;
            // The supplied target path is stored as given; its bracketed datastore name changes
            // only when TargetDatastore is set afterwards.
            _targetVmdkLocation = targetVmdkLocation;
            DiskController = diskController;
        }

        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        public bool IsIndependentDisk
        {
            get { return _isIndependentDisk; }
        }

        public string HardDiskLabel
        {
            get { return _hardDiskLabel; }
        }

        public string Address
        {
            get
            {
                // Built from DiskController, not ControllerKey: controller 0 with unit 1 gives
                // "0:1".
                return string.Format("{0}:{1}", DiskController, _unitNumber);
            }
        }

        public int DiskController { get; private set; }

        #region Hiding elements

        public int ControllerKey
        {
            get { return _controllerKey; }
        }

        public int UnitNumber
        {
            get { return _unitNumber; }
        }

        public string SourceVmdkLocation
        {
            get { return _sourceVmdkLocation; }
        }

        public string TargetDatastore
        {
            get { return _targetDatastore; }

            set
            {
                _targetDatastore = value;
                // Only the first bracketed segment is replaced: with a path of "[ds1] vm/vm.vmdk"
                // and the value "ds2", the path becomes "[ds2] vm/vm.vmdk". A path without
                // brackets is left unchanged, and setting TargetVmdkLocation afterwards overwrites
                // the result.
                _targetVmdkLocation = new Regex(@"\[[^\]]*\]").Replace(_targetVmdkLocation, string.Format("[{0}]", _targetDatastore), 1);
            }
        }

        public string TargetVmdkLocation
        {
            get { return _targetVmdkLocation; }
            set { _targetVmdkLocation = value; }
        }
        #endregion

        /// <summary>
        /// ControllerKey becomes the DiskMapping key, so the resulting mappings compare and sort by
        /// controller key; Enable, IsIndependentDisk and the label are not carried over.
        /// </summary>
        public Mapping GetDiskMapping()
        {
            return new DiskMapping(_controllerKey, _unitNumber, new DatastorePath(_sourceVmdkLocation), new DatastorePath(_targetVmdkLocation));
        }
    }
}
