using System;
using Zalvitec.Shell;

namespace Zalvitec.BET.TargetDevice
{
    public class PhysicalMachineTargetDevice : TargetDeviceBase, IPhysicalMachineTargetDevice
    {
        private const string PHYSICAL_DISK_SPEC_PREFIX = "disk:{0}";
        private const string PHYSICAL_LOC_SPEC_PREFIX = "loc:{0}:{1}";
        private readonly string _physicalDisk;
        private string _port = "51000";

        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public PhysicalMachineTargetDevice(string physicalDisk)
        {
            if (string.IsNullOrEmpty(physicalDisk))
            {
                throw new ArgumentNullException("physicalDisk");
            }
            _physicalDisk = physicalDisk;
        }

        public string VolumeFilePath { get; set; }

        public string PhysicalDisk
        {
            get { return _physicalDisk; }
        }

        public override string BuildPrefixedCommandParameters()
        {
            return TargetDevicePath();
        }

        public override string BuildCommandParameter()
        {
            return TargetDevicePath();
        }

        public override string TargetDevicePath()
        {
            if (string.IsNullOrEmpty(VolumeFilePath))
            {
                return String.Format(PHYSICAL_DISK_SPEC_PREFIX, _physicalDisk);
            }
            return String.Format(PHYSICAL_LOC_SPEC_PREFIX, _physicalDisk, VolumeFilePath);
        }

        public override ShellEnvironmentVariables GetEnvironmentVariables()
        {
            return new ShellEnvironmentVariables
                       {
                           {"loc_not_all_vols", Zalvitec.Common.Utilities.StringFactory.CreateReadOnlySecureString("1")}
                       };
        }
    }
}
