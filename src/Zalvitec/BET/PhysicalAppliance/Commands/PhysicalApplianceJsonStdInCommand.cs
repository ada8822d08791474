/*
 * Extends the basic command with one stdinCommand string, so its JSON adds that field beside
 * messageType and transactionGuid.
 */
using Zalvitec.BET.Interfaces;

namespace Zalvitec.BET.PhysicalAppliance.Commands
{
    internal class PhysicalApplianceJsonStdInCommand : PhysicalApplianceJsonBasicCommand
    {
        public string stdinCommand { get; set; }

        public PhysicalApplianceJsonStdInCommand()
        {
        }
    }
}
