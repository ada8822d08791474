/*
 * Contract for a disposable session with a physical appliance, identified by host, port and
 * credentials, that queues incoming messages and sends outgoing ones.
 */
using System;
using System.Text.RegularExpressions;
using PAConstants;
using Zalvitec.Common.ErrorHandler;
using Newtonsoft.Json;
using System.Security;
using Zalvitec.Common;
using Zalvitec.Common.DTO;

namespace Zalvitec.BET.PhysicalAppliance
{
    /// <summary>
    /// Interface mainly for integration tests & unit test mocks
    /// </summary>
    public interface IPhysicalApplianceSession : IDisposable
    {
        string Id { get; }
        PhysicalApplianceShell Shell { get; }
        string Host { get; }
        int Port { get; }
        string Username { get; }
        string Password { get; }

        int MessageCount { get; }

        string GetMessage();
        bool  PostMessage(string message);

        /// <summary>
        /// Wait overloads return a message string, optionally taking a millisecond timeout, a
        /// Regex, or both.
        /// </summary>
        string Wait();
        
        string Wait(int msTimeout);
        string Wait(Regex waitFor);
        string Wait(Regex waitFor, int msTimeout);

        /// <summary>
        /// Send variants report their outcome as a ConnectionStatusDTO, unlike PostMessage, which
        /// returns only a bool.
        /// </summary>
        ConnectionStatusDTO SendCancel();
        ConnectionStatusDTO Send(string message);
        ConnectionStatusDTO SendResponse(string message);
    }
}
