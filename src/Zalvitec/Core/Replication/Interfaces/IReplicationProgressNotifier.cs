/*
 * Extends the disk-mount watcher with callbacks for user-log updates, progress changes, target VM
 * creation and failover to LAN.
 */
namespace Zalvitec.Core.Replication.Interfaces
{
    public interface IReplicationProgressNotifier : IDiskMountWatcher
    {
        void ReplicationUserLogUpdate();
        void ReplicationProgressChanged(ReplicationProgressChangedEventArgs args);
		void OnVmTargetCreated(VmTargetCreatedEventArgs args);
		void OnFailoverToLan();
    }
}
