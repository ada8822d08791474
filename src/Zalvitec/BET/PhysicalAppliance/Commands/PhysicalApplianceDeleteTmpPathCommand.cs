/*
 * Carries one path string, which the inherited GetJsonMessage writes out as the JSON field
 * tmpPath.
 */
using Zalvitec.BET.Interfaces;

namespace Zalvitec.BET.PhysicalAppliance.Commands
{
    internal class PhysicalApplianceDeleteTmpPathCommand : PhysicalApplianceRequestMessage, IPhysicalApplianceCommand
    {
        public string tmpPath { get; set; }

        public PhysicalApplianceDeleteTmpPathCommand()
        {

        }
    }
}
