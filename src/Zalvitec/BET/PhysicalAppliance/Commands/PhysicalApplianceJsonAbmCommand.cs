/*
 * Carries an output flag, a command line, a command path and environment variables, all serialized
 * to JSON through the inherited GetJsonMessage.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Zalvitec.BET.Interfaces;

namespace Zalvitec.BET.PhysicalAppliance.Commands
{
    internal class PhysicalApplianceJsonAbmCommand : PhysicalApplianceRequestMessage, IPhysicalApplianceCommand
    {
        public PhysicalApplianceJsonAbmCommand()
        {
            // Starting with an empty dictionary lets callers add entries at once, and the JSON
            // then shows an empty object rather than null.
            envVars = new Dictionary<string, string>();
        }

        public bool outputRequested { get; set; }
        public string commandLine { get; set; }
        public Dictionary<string, string> envVars { get; set; }
        public string commandPath { get; set; }
    }
}
