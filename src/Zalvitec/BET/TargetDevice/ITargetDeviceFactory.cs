/*
 * Builds target devices: three VDDK overloads that differ in which extra values they take, and one
 * physical device builder that takes only a VMDK path.
 */
using System.Security;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.TargetDevice
{
    public interface ITargetDeviceFactory
    {
        /// <summary>
        /// Shortest VDDK form, with no base flat file, port or VIX temp directory.
        /// </summary>
        IVddkTargetDevice BuildVddkDevice (string stubFileName, string address, WebServiceCredentialsDTO credentials, int transportMethod, string moRef, string snapshotName, string connectionVersion, ExecutionContext context, bool enableCaching);

        /// <summary>
        /// Adds a base flat file name, placed second, before the address.
        /// </summary>
        IVddkTargetDevice BuildVddkDevice (string stubFileName, string baseFlatFileName, string address, WebServiceCredentialsDTO credentials, int transportMethod, string moRef, string snapshotName, string connectionVersion, ExecutionContext context, bool enableCaching);

        IPhysicalTargetDevice BuildPhysicalDevice (string vmdkPhysicalPath);

        /// <summary>
        /// Fullest form; here the connection version comes before baseFlatFileName, and port and
        /// vixTmpDir are strings.
        /// </summary>
        IVddkTargetDevice BuildVddkDevice(string stubFileName, string address, WebServiceCredentialsDTO credentials, int transportMethod, string moRef, string snapshotName, string connectionVersionNumber, string baseFlatFileName, string port, string vixTmpDir, ExecutionContext context, bool enableCaching);
    }
}
