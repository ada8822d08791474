// Stand-in for Routrek Granados (Routrek.SSHC): the parameter, enum, exception and event-receiver types the shell uses.
using System;

namespace Routrek.SSHC
{
    public enum SSHProtocol
    {
        SSH1,
        SSH2
    }

    public enum AuthenticationType
    {
        Password,
        KeyboardInteractive,
        /// <summary>Password authentication; where the server only offers keyboard-interactive, the password answers its prompts.</summary>
        PasswordAndKeyboardAuthentication_FirstIsPassword
    }

    public class SSHConnectionParameter
    {
        public SSHConnectionParameter()
        {
            Protocol = SSHProtocol.SSH2;
            AuthenticationType = AuthenticationType.Password;
            WindowSize = 0x1000;
            TerminalName = "vt100";
            TerminalWidth = 80;
            TerminalHeight = 25;
        }

        public string UserName { get; set; }

        public string Password { get; set; }

        public SSHProtocol Protocol { get; set; }

        public AuthenticationType AuthenticationType { get; set; }

        public int WindowSize { get; set; }

        public bool CheckMACError { get; set; }

        public string TerminalName { get; set; }

        public int TerminalWidth { get; set; }

        public int TerminalHeight { get; set; }
    }

    [Serializable]
    public class SSHException : Exception
    {
        public SSHException(string message) : base(message) { }

        public SSHException(string message, Exception innerException) : base(message, innerException) { }

        protected SSHException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public interface ISSHChannelEventReceiver
    {
        void OnData(byte[] data, int offset, int length);
        void OnExtendedData(int type, byte[] data);
        void OnChannelClosed();
        void OnChannelEOF();
        void OnChannelError(Exception error, string msg);
        void OnChannelReady();
        void OnMiscPacket(byte packet_type, byte[] data, int offset, int length);
    }

    public class PortForwardingCheckResult
    {
        public bool allowed;
        public ISSHChannelEventReceiver channel;
        public int reason_code;
        public string reason_message;
    }

    public interface ISSHConnectionEventReceiver
    {
        void OnDebugMessage(bool always_display, byte[] msg);
        void OnIgnoreMessage(byte[] msg);
        void OnUnknownMessage(byte type, byte[] data);
        void OnError(Exception error, string msg);
        void OnConnectionClosed();
        void OnAuthenticationPrompt(string[] prompts);
        PortForwardingCheckResult CheckPortForwardingRequest(string remote_host, int remote_port, string originator_ip, int originator_port);
        void EstablishPortforwarding(ISSHChannelEventReceiver receiver, SSHChannel channel);
    }
}
