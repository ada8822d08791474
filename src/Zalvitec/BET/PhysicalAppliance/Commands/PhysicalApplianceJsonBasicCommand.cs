/*
 * Adds no properties, so its JSON holds only the base class's messageType and transactionGuid.
 */
using Zalvitec.BET.Interfaces;

namespace Zalvitec.BET.PhysicalAppliance.Commands
{
    internal class PhysicalApplianceJsonBasicCommand : PhysicalApplianceRequestMessage, IPhysicalApplianceCommand
    {
        public PhysicalApplianceJsonBasicCommand()
        {
        }
    }
}
