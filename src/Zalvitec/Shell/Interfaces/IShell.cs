/*
 * Declares the contract for a disposable shell connection to a host. Text goes out through Send or
 * SendRaw, each with an optional cloak flag. Text comes back through Wait overloads that take a
 * Regex, a timeout, both or neither. The same connection supplies a command session, cancel
 * sequences, port-forwarding streams and a Jscape Sftp object, and it reports channel errors
 * through SshShellError.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Jscape.Sftp;
using Zalvitec.Shell.Arguments;


namespace Zalvitec.Shell.Interfaces
{
	/// <summary>
	/// Handler signature for SshShellError, carrying Jscape channel error details.
	/// </summary>
	public delegate void SshShellErrorEvent(object sender, ChannelErrorEventArgs e);

	public interface IShell : IDisposable
	{
		#region Methods
		ICommandSession GetSession();
				   
		// cancel send 
		void SendCancel(byte[] cancelSequence);
				   
		// clear cancel
		void ClearCancel();

		#region NonCommandClasses level
		void Send(string command);
		
		void Send(string command, bool cloak);

		void SendRaw(string command);

		void SendRaw(string command, bool cloak);

		string Wait(Regex waitFor, TimeSpan timeout);

		string Wait(Regex waitFor);

		string Wait(TimeSpan timeout);

		string Wait();
		#endregion


		Stream GetPortForwardingStream(Int32 remotePort);

		Sftp GetSftpConnection();
		#endregion		

		#region Events
		event SshShellErrorEvent SshShellError;
		#endregion
		
		#region Properties
		TimeSpan Timeout { get; set; }

		string Host { get; }
		string User { get; }
		int Port { get; }

		string WhoAmI { get; }
		#endregion
	}
}
