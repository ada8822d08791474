using System;

namespace Zalvitec.BET.Interfaces
{
    /// <summary>
    /// All objects must implement this interaface to be quesued 
    /// into the agent queue.  This allows a generic and testable 
    /// construct to the agent queuing.
    /// </summary>
    public interface IPhysicalApplianceCommand {
        /// <summary>
        /// Serialized Enumeration Message Type to be sent 
        /// on the wire and responded to at the PA.
        /// </summary>
        string GetJsonMessage();

        /// <summary>
        /// Name of command being invoked.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Transaction GUID returned from registration 
        /// method invocation on the Physical Appliance.
        /// </summary>
        Guid transactionGuid { get; set; }
    }
}
