using System;
using System.Text.RegularExpressions;
using Routrek.SSHC;
using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;

namespace Zalvitec.Shell.SSH
{
	/// <summary>
	/// A shell channel (pseudo terminal) on a Granados SSH connection: sends text, reads output until a pattern.
	/// </summary>
	internal class GranadosSshShell : IDisposable
	{
		private SSHChannel channel;
		private readonly GranadosSshChannelDataReader reader;
		private bool closed;

		public event EventHandler Disposed;

		public GranadosSshShell()
		{
			reader = new GranadosSshChannelDataReader();
			reader.Closed += delegate { closed = true; };
			reader.EndOfFile += delegate { closed = true; };
		}

		public event EventHandler<ChannelErrorEventArgs> ChannelError
		{
			add { reader.ChannelError += value; }
			remove { reader.ChannelError -= value; }
		}

		/// <summary>
		/// Gets a value indicating whether the channel was closed (by us or the server).
		/// </summary>
		public bool IsClosed
		{
			get { return closed || channel == null; }
		}

		public void Open(SSHConnection connection, int millisecondsTimeout)
		{
			channel = connection.OpenShell(reader);
			reader.WaitUntilReady(millisecondsTimeout);
		}

		public void Transmit(string text)
		{
			Transmit(ShellEncoding.EncodingFormat.GetBytes(text));
		}

		public void Transmit(byte[] data)
		{
			if (IsClosed) throw new ObjectDisposedException(GetType().Name, "The SSH shell channel is closed.");
			channel.Transmit(data);
		}

		/// <summary>
		/// Reads the output until it matches endOfOutput; throws TimeoutException when nothing matches in time.
		/// </summary>
		public string Read(Regex endOfOutput, int millisecondsTimeout)
		{
			return reader.Read(endOfOutput, millisecondsTimeout);
		}

		public void CancelRead()
		{
			reader.CancelRead();
		}

		public void ClearCancel()
		{
			reader.ClearCancel();
		}

		public void Dispose()
		{
			if (channel == null) return;
			try
			{
				channel.Close();
			}
			catch (SSHException x)
			{
				Logger.Get().WriteWarning(x);
			}
			finally
			{
				channel = null;
				closed = true;
				reader.Dispose();
				EventHandler handler = Disposed;
				if (handler != null) handler(this, EventArgs.Empty);
			}
		}
	}
}
