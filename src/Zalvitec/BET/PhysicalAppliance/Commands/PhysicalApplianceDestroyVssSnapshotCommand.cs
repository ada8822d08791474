/*
 * Carries a status flag and a set identifier string, both written to JSON under their property
 * names by the inherited GetJsonMessage.
 */
using Zalvitec.BET.Interfaces;

namespace Zalvitec.BET.PhysicalAppliance.Commands
{
    internal class PhysicalApplianceDestroyVssSnapshotCommand : PhysicalApplianceRequestMessage, IPhysicalApplianceCommand
    {
        public bool vssBackupStatus { get; set; }
        public string vssSnapSetId { get; set; }

        public PhysicalApplianceDestroyVssSnapshotCommand()
        {
        }
    }
}
