/*
 * Creates target devices for three kinds of source: VDDK devices reached through a host address,
 * physical disks given by VMDK path, and physical machine disks. Each VDDK overload unpacks the
 * credentials into user and password and maps its arguments onto the matching VddkTargetDevice
 * constructor, whose order for context and caching differs between overloads. It then sets the
 * cleanup timeout from application configuration.
 */
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common;

namespace Zalvitec.BET.TargetDevice
{
    public class TargetDeviceFactory : ITargetDeviceFactory
    {
        /// <summary>
        /// Basic VDDK device. Port is not set here, so it keeps whatever the device base class
        /// gives it.
        /// </summary>
        public IVddkTargetDevice BuildVddkDevice(string stubFileName, string address, WebServiceCredentialsDTO credentials,
            int transportMethod, string moRef, string snapshotName, string connectionVersion, ExecutionContext context,
            bool enableCaching)
        {
            // The initializer runs after the constructor and replaces the -1 the constructor sets
            // with the configured VddkCleanupTimeoutInSeconds value, with 3600 passed as the
            // default. credentials must not be null, because User and Password are read from it
            // first.
            VddkTargetDevice returnValue = new VddkTargetDevice(stubFileName, address, credentials.User,
                credentials.Password, transportMethod, moRef, snapshotName, connectionVersion, enableCaching, context)
                {
                    VixTimeoutInSeconds = AppConfigHelper.GetValue("VddkCleanupTimeoutInSeconds", 3600)
                };
            return returnValue;
        }

        /// <summary>
        /// Adds the base flat file name, which BuildBaseVddkTarget uses.
        /// </summary>
        public IVddkTargetDevice BuildVddkDevice(string stubFileName, string baseFlatFileName, string address, WebServiceCredentialsDTO credentials,
            int transportMethod, string moRef, string snapshotName, string connectionVersion, ExecutionContext context,
            bool enableCaching)
        {
            VddkTargetDevice returnValue = new VddkTargetDevice(stubFileName, address, credentials.User,
                credentials.Password, transportMethod, moRef, snapshotName, connectionVersion, baseFlatFileName, enableCaching, context)
                {
                    VixTimeoutInSeconds = AppConfigHelper.GetValue("VddkCleanupTimeoutInSeconds", 3600)
                };
            return returnValue;
        }

        /// <summary>
        /// Also sets the port and the VIX temp directory. In this constructor call, context comes
        /// before enableCaching.
        /// </summary>
        public IVddkTargetDevice BuildVddkDevice(string stubFileName, string address, WebServiceCredentialsDTO credentials, int transportMethod, string moRef, string snapshotName,
                                                    string connectionVersionNumber, string baseFlatFileName, string port, string vixTmpDir, ExecutionContext context, bool enableCaching)
        {
            VddkTargetDevice returnValue = new VddkTargetDevice(stubFileName, address, credentials.User,
                credentials.Password, transportMethod, moRef, snapshotName, connectionVersionNumber, baseFlatFileName,
                port, vixTmpDir, context, enableCaching)
                {
                    VixTimeoutInSeconds = AppConfigHelper.GetValue("VddkCleanupTimeoutInSeconds", 3600)
                };
            return returnValue;
        }

        public IPhysicalTargetDevice BuildPhysicalDevice(string vmdkPhysicalPath)
        {
            return new PhysicalTargetDevice(vmdkPhysicalPath);
        }

        /// <summary>
        /// Wraps the given disk in a PhysicalMachineTargetDevice.
        /// </summary>
        public IPhysicalMachineTargetDevice BuildPhysicalMachineDevice(string physicalDisk)
        {
            return new PhysicalMachineTargetDevice(physicalDisk);
        }
    }
}
