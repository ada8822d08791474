/*
 * Carries one integer logLevel, which the inherited GetJsonMessage writes beside the message type
 * and transaction Guid.
 */
using Zalvitec.BET.Interfaces;

namespace Zalvitec.BET.PhysicalAppliance.Commands
{
    internal class PhysicalApplianceSetLogLevelCommand : PhysicalApplianceRequestMessage, IPhysicalApplianceCommand
    {
        public int logLevel { get; set; }

        public PhysicalApplianceSetLogLevelCommand()
        {

        }
    }
}
