/*
 * Connect turns an IP address into a RestoreOS connection, which the other members take to check
 * its state, build a command adapter, read the disk map or inject packages.
 */
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.RestoreOS.Interfaces
{
	public interface IRestoreOSManager
	{
		RestoreOSConnection Connect(string ipAddress);

		PhysicalDiskMap GetDiskMap(RestoreOSConnection connection);
		PhysicalDiskMap GetDiskMap(ICommandAdapter adapter);

		Zalvitec.RestoreOS.Enums.RestoreOSConnectionStates VerifyConnection(RestoreOSConnection connection);

		ICommandAdapter BuildAdapter(RestoreOSConnection connection);

		void InjectPackages(RestoreOSConnection connection);
	}
}
