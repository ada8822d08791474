/*
 * Carries a timeout, two flags and a list of volume names as public properties, which the
 * inherited GetJsonMessage writes out under these exact names.
 */
using Zalvitec.BET.Interfaces;

namespace Zalvitec.BET.PhysicalAppliance.Commands
{
    internal class PhysicalApplianceCreateVssSnapshotCommand : PhysicalApplianceRequestMessage, IPhysicalApplianceCommand
    {
        public int vssTransactionTimeout { get; set; }
        public bool vssTruncateLogs { get; set; }
        public bool vssSnapWithWriters { get; set; }
        public string[] volumeList { get; set; }

        public PhysicalApplianceCreateVssSnapshotCommand()
        {

        }
    }
}
