using System;
using System.IO;
using System.Text.RegularExpressions;
using Jscape.Sftp;
using Zalvitec.Logging;
using Zalvitec.Pooling;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Shell.Pooling;

namespace Zalvitec.Shell.SSH
{
	/// <summary>
	/// A logged-in shell borrowed from the pool (one pool per host, port and user): disposing it hands the
	/// shell back, still logged in, for the next caller; shells idle longer than MaxIdle are closed.
	/// </summary>
	public sealed class PooledShell : IShell
	{
		private static readonly TimeSpan MaxIdle = TimeSpan.FromMinutes(5);
		private static readonly PoolManager<string, Shell> pool = new PoolManager<string, Shell>(new FiloPoolFactory<Shell>(MaxIdle));

		private Shell shell;
		private readonly string key;
		private SshShellErrorEvent shellErrorHandlers;

		public PooledShell(string host, string user, string password, string rootPassword, int port, TimeSpan timeout)
		{
			key = string.Format("{0}@{1}:{2}", user, host, port).ToLowerInvariant() + "/" + (password + "\n" + rootPassword).GetHashCode();
			Shell pooled;
			while (pool.TryGet(key, out pooled))
			{
				if (pooled.IsConnected)
				{
					shell = pooled;
					break;
				}
				pooled.Dispose();
			}
			if (shell == null)
			{
				shell = new Shell(new SshShellCommandContext(host, user, password, rootPassword, port), timeout);
			}
			shell.Timeout = timeout;
		}

		/// <summary>
		/// Closes every shell waiting in the pools.
		/// </summary>
		public static void DisposeAllShells()
		{
			foreach (string poolKey in pool.GetAllKeys())
			{
				Shell pooled;
				while (pool.TryGet(poolKey, out pooled))
				{
					Logger.Get().WriteDebug("PooledShell: closing {0}", pooled);
					pooled.Dispose();
				}
			}
		}

		private Shell Inner
		{
			get
			{
				if (shell == null) throw new ObjectDisposedException(GetType().Name);
				return shell;
			}
		}

		public ICommandSession GetSession() { return Inner.GetSession(); }
		public void SendCancel(byte[] cancelSequence) { Inner.SendCancel(cancelSequence); }
		public void ClearCancel() { Inner.ClearCancel(); }
		public void Send(string command) { Inner.Send(command); }
		public void Send(string command, bool cloak) { Inner.Send(command, cloak); }
		public void SendRaw(string command) { Inner.SendRaw(command); }
		public void SendRaw(string command, bool cloak) { Inner.SendRaw(command, cloak); }
		public string Wait(Regex waitFor, TimeSpan timeout) { return Inner.Wait(waitFor, timeout); }
		public string Wait(Regex waitFor) { return Inner.Wait(waitFor); }
		public string Wait(TimeSpan timeout) { return Inner.Wait(timeout); }
		public string Wait() { return Inner.Wait(); }
		public Stream GetPortForwardingStream(int remotePort) { return Inner.GetPortForwardingStream(remotePort); }
		public Sftp GetSftpConnection() { return Inner.GetSftpConnection(); }

		public event SshShellErrorEvent SshShellError
		{
			add { Inner.SshShellError += value; shellErrorHandlers += value; }
			remove
			{
				shellErrorHandlers -= value;
				if (shell != null) shell.SshShellError -= value;
			}
		}

		public TimeSpan Timeout
		{
			get { return Inner.Timeout; }
			set { Inner.Timeout = value; }
		}

		public string Host { get { return Inner.Host; } }
		public string User { get { return Inner.User; } }
		public int Port { get { return Inner.Port; } }
		public string WhoAmI { get { return Inner.WhoAmI; } }

		/// <summary>
		/// Hands the shell back to its pool (or closes it when its connection is gone).
		/// </summary>
		public void Dispose()
		{
			Shell returned = shell;
			shell = null;
			if (returned == null) return;
			if (shellErrorHandlers != null)
			{
				foreach (Delegate handler in shellErrorHandlers.GetInvocationList())
					returned.SshShellError -= (SshShellErrorEvent)handler;
				shellErrorHandlers = null;
			}
			if (returned.IsConnected)
				pool[key] = returned;
			else
				returned.Dispose();
		}
	}
}
