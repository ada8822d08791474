using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Jscape.Sftp;
using Routrek.SSHC;
using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.Shell.SSH
{
	/// <summary>
	/// An interactive shell on a host over SSH. It logs in as the context's user, becomes root with su when
	/// that user is not root and a root password is given, and sets its own prompt so the end of each
	/// command's output is known: Wait returns what the command printed before the prompt came back.
	/// </summary>
	public class Shell : IShell
	{
		/// <summary>
		/// The prompt the shell answers with; typed as two quoted halves so that no echo of the command matches it.
		/// </summary>
		public const string Prompt = "ixleVan> ";
		private const string PromptSetup = "stty -echo 2>/dev/null; set +o emacs +o vi 2>/dev/null; PS1='ixleVan''> '; PS2=''; unset PROMPT_COMMAND";
		public static readonly Regex PromptPattern = new Regex(Regex.Escape(Prompt) + "$", RegexOptions.Compiled);
		private static readonly Regex AnyPromptPattern = new Regex(@"[#$>] *$", RegexOptions.Compiled);
		private static readonly Regex PasswordPattern = new Regex("[Pp]assword: *$", RegexOptions.Compiled);
		private static readonly Regex PasswordOrPromptPattern = new Regex("([Pp]assword:|[#$>]) *$", RegexOptions.Compiled);
		private static int syncCount;

		private readonly SshShellCommandContext context;
		private GranadosSshConnection connection;
		private GranadosSshShell commandShell;
		private readonly object syncRoot = new object();
		private SshShellErrorEvent shellError;

		public Shell(SshShellCommandContext context, TimeSpan timeout)
		{
			if (context == null) throw new ArgumentNullException("context");
			this.context = context;
			Timeout = timeout;
			Open();
		}

		#region Properties
		public TimeSpan Timeout { get; set; }

		public string Host
		{
			get { return context.Host; }
		}

		public string User
		{
			get { return context.User; }
		}

		public int Port
		{
			get { return context.Port; }
		}

		/// <summary>
		/// The user the commands run as (root after su).
		/// </summary>
		public string WhoAmI { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the connection and its shell channel are still open.
		/// </summary>
		public bool IsConnected
		{
			get { return connection != null && connection.IsConnected && commandShell != null && !commandShell.IsClosed; }
		}
		#endregion

		public event SshShellErrorEvent SshShellError
		{
			add { shellError += value; }
			remove { shellError -= value; }
		}

		#region Login
		private void Open()
		{
			int ms = ToMilliseconds(Timeout);
			connection = new GranadosSshConnection(context.Host, context.User, context.Password, context.Port);
			connection.ChannelConnectionError += OnChannelError;
			try
			{
				connection.Open(ms);
			}
			catch (SSHException x)
			{
				connection.Dispose();
				if (x.Message.IndexOf("denied", StringComparison.OrdinalIgnoreCase) >= 0 ||
					x.Message.IndexOf("authentication", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					throw new UserSshAuthenticationException(context.Host, context.User, x);
				}
				throw;
			}

			try
			{
				commandShell = connection.GetCommandShell(ms);
				commandShell.ChannelError += OnChannelError;

				commandShell.Transmit(PromptSetup + "\n");
				commandShell.Read(PromptPattern, ms);

				if (context.User != "root" && !string.IsNullOrEmpty(context.RootPassword))
				{
					commandShell.Transmit("su -\n");
					// su asks no password of a login that has root's rights already: then root's shell answers at once
					if (PasswordPattern.IsMatch(commandShell.Read(PasswordOrPromptPattern, ms)))
					{
						commandShell.Transmit(context.RootPassword + "\n");
						// su may flush what is typed ahead: wait for root's shell (or the old prompt when su refused)
						commandShell.Read(AnyPromptPattern, ms);
					}
					commandShell.Transmit(PromptSetup + "\n");
					commandShell.Read(PromptPattern, ms);
					Synchronize(ms);
				}

				commandShell.Transmit("whoami\n");
				WhoAmI = StripPrompt(commandShell.Read(PromptPattern, ms)).Trim();
				Logger.Get().WriteDebug("Shell: logged in to {0}:{1} as {2}, running as {3}", context.Host, context.Port, context.User, WhoAmI);
			}
			catch
			{
				connection.Dispose();
				throw;
			}

			if (context.User != "root" && !string.IsNullOrEmpty(context.RootPassword) && WhoAmI != "root")
			{
				connection.Dispose();
				throw new UserSshAuthenticationException(context.Host, "root", null);
			}
		}

		/// <summary>
		/// Drops whatever output is still pending (a canceled command's, the prompt after su) and waits
		/// until the shell answers a marker of its own, so the next Wait reads only the next command's output.
		/// </summary>
		private void Synchronize(int ms)
		{
			string marker = "ixleVan-sync-" + Interlocked.Increment(ref syncCount);
			commandShell.Transmit("echo " + marker + "\n");
			commandShell.Read(new Regex(Regex.Escape(marker) + @"\r?\n" + Regex.Escape(Prompt) + "$"), ms);
		}
		#endregion

		#region IShell Members
		public ICommandSession GetSession()
		{
			return new Session(this);
		}

		public void SendCancel(byte[] cancelSequence)
		{
			Logger.Get().WriteDebug("Shell: sending cancel to {0}", context.Host);
			commandShell.CancelRead();
			commandShell.Transmit(cancelSequence);
		}

		public void ClearCancel()
		{
			commandShell.ClearCancel();
		}

		public void Send(string command)
		{
			Send(command, false);
		}

		public void Send(string command, bool cloak)
		{
			SendRaw(command + "\n", cloak);
		}

		public void SendRaw(string command)
		{
			SendRaw(command, false);
		}

		public void SendRaw(string command, bool cloak)
		{
			Logger.Get().WriteDebug("Shell: send to {0}: {1}", context.Host, cloak ? "********" : command);
			commandShell.Transmit(command);
		}

		/// <summary>
		/// Waits until the output matches waitFor or the prompt comes back; returns the output without the prompt.
		/// A zero timeout waits without limit.
		/// </summary>
		public string Wait(Regex waitFor, TimeSpan timeout)
		{
			Regex endOfOutput = waitFor == null
				? PromptPattern
				: new Regex("(?:" + waitFor + ")|(?:" + PromptPattern + ")", waitFor.Options);
			return StripPrompt(commandShell.Read(endOfOutput, ToMilliseconds(timeout)));
		}

		public string Wait(Regex waitFor)
		{
			return Wait(waitFor, Timeout);
		}

		public string Wait(TimeSpan timeout)
		{
			return Wait(null, timeout);
		}

		public string Wait()
		{
			return Wait(null, Timeout);
		}

		public Stream GetPortForwardingStream(int remotePort)
		{
			return connection.GetPortForwardingStream(remotePort, ToMilliseconds(Timeout));
		}

		/// <summary>
		/// Opens an SFTP connection to the host with the login credentials.
		/// </summary>
		public Sftp GetSftpConnection()
		{
			var sftp = new Sftp(new SshParameters(context.Host, context.Port, context.User, context.Password));
			sftp.Connect();
			return sftp;
		}
		#endregion

		private void OnChannelError(object sender, ChannelErrorEventArgs e)
		{
			SshShellErrorEvent handler = shellError;
			if (handler != null) handler(this, e);
		}

		private static string StripPrompt(string output)
		{
			if (output == null) return null;
			Match m = PromptPattern.Match(output);
			if (m.Success) output = output.Substring(0, m.Index);
			return output.TrimEnd('\r', '\n');
		}

		private static int ToMilliseconds(TimeSpan timeout)
		{
			if (timeout <= TimeSpan.Zero || timeout.TotalMilliseconds >= int.MaxValue) return System.Threading.Timeout.Infinite;
			return (int)timeout.TotalMilliseconds;
		}

		public override string ToString()
		{
			return string.Format("{0}@{1}:{2}", context.User, context.Host, context.Port);
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
			if (connection != null)
			{
				connection.Dispose();
				connection = null;
			}
			commandShell = null;
		}

		/// <summary>
		/// One caller's run of commands: holds the shell for that caller and starts from a quiet shell.
		/// </summary>
		private sealed class Session : ICommandSession
		{
			private Shell shell;

			public Session(Shell shell)
			{
				this.shell = shell;
				Monitor.Enter(shell.syncRoot);
				try
				{
					shell.commandShell.ClearCancel();
					shell.Synchronize(ToMilliseconds(shell.Timeout));
				}
				catch
				{
					Monitor.Exit(shell.syncRoot);
					throw;
				}
			}

			public void Dispose()
			{
				if (shell == null) return;
				Monitor.Exit(shell.syncRoot);
				shell = null;
			}
		}
	}
}
