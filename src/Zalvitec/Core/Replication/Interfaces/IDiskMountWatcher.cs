/*
 * Declares calls to start watching, stop watching and clean up a mounted disk. Each call takes the
 * connection, transport, VM, snapshot and temporary-directory details.
 */
using Zalvitec.Common.DTO.Authorization;

namespace Zalvitec.Core.Replication.Interfaces
{
	public interface IDiskMountWatcher
	{
		void StartWatchingMountedDisk(
			string stubPath,
			string host, 
			string user, 
			string password, 
			int currentTransportType, 
			string vmMoRefId, 
			string snapshotMoRefId, 
			string vmParentHostVersion, 
			string vixTmpDir, 
			IHostSshCredentials credentials, 
			string virtualApplianceUuid
			);
		
		/// <summary>
		/// Takes a flag for whether the disk was already unmounted. It omits the SSH credentials
		/// and appliance uuid that the start and cleanup calls take.
		/// </summary>
		void StopWatchingMountedDisk(
			bool diskWasUnmounted,
			string stubPath,
			string host, 
			string user, 
			string password, 
			int currentTransportType,
			string vmMoRefId,
			string snapshotMoRefId,
			string vmParentHostVersion,
			string vixTmpDir
			);

		/// <summary>
		/// Returns a bool, unlike the start and stop calls, which return nothing.
		/// </summary>
		bool DiskMountCleanup(
			string stubPath,
			string host, 
			string user, 
			string password, 
			int currentTransportType,
			string vmMoRefId,
			string snapshotMoRefId,
			string vmParentHostVersion,
			string vixTmpDir,
			IHostSshCredentials credentials, 
			string virtualApplianceUuid
			);				
	}
}
