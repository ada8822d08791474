/*
 * Carries a single volume name, which the inherited GetJsonMessage writes out as the JSON field
 * volumeName.
 */
using Zalvitec.BET.Interfaces;

namespace Zalvitec.BET.PhysicalAppliance.Commands
{
    internal class PhysicalApplianceGetVolumeExtentsCommand : PhysicalApplianceRequestMessage, IPhysicalApplianceCommand
    {
        public string volumeName { get; set; }

        public PhysicalApplianceGetVolumeExtentsCommand()
        {
        }
    }
}
