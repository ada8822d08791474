/*
 * Target device for a physical disk given as a VMDK path. Its command parameter and device path
 * are both that path with a "phys:" prefix, and it needs no temp folder and no extra environment
 * variables.
 */
using System;
using Zalvitec.Shell;

namespace Zalvitec.BET.TargetDevice
{
    public class PhysicalTargetDevice : TargetDeviceBase, IPhysicalTargetDevice
    {
        private const string PhysicalSpecificationPrefix = "phys:";

        private readonly string _physicalVmdkPath;

        public PhysicalTargetDevice(string physicalVmdkPath)
        {
            // Null and empty are both rejected, with ArgumentNullException in either case.
            if (string.IsNullOrEmpty(physicalVmdkPath))
            {
                throw new ArgumentNullException("physicalVmdkPath");
            }
            _physicalVmdkPath = physicalVmdkPath;
        }

        public string PhysicalVMDKPath
        {
            get { return _physicalVmdkPath; }
        }

        public override string BuildCommandParameter()
        {
            return TargetDevicePath();
        }

        public override string TargetDevicePath()
        {
            // Example: disk.vmdk becomes phys:disk.vmdk. Colons in the path are not escaped here.
            return string.Concat(PhysicalSpecificationPrefix, PhysicalVMDKPath);
        }

        public override string CreateTempFolder()
        {
            return string.Empty;
        }

        public override ShellEnvironmentVariables GetEnvironmentVariables()
        {
            return new ShellEnvironmentVariables();
        }
    }
}
