using System;
using System.IO;
using Routrek.SSHC;

namespace Zalvitec.Shell.SSH
{
	/// <summary>
	/// A write stream to a remote port forwarded over the SSH connection: what is written goes down the channel.
	/// What the remote end sends back reaches the channel's receiver.
	/// </summary>
	internal class GranadosSshRemotePortStream : Stream
	{
		private SSHChannel channel;
		private readonly int remotePort;

		public event EventHandler Disposed;

		public GranadosSshRemotePortStream(SSHChannel channel, int remotePort)
		{
			if (channel == null) throw new ArgumentNullException("channel");
			this.channel = channel;
			this.remotePort = remotePort;
		}

		public int RemotePort
		{
			get { return remotePort; }
		}

		public override bool CanRead { get { return false; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return channel != null; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (channel == null) throw new ObjectDisposedException(GetType().Name);
			channel.Transmit(buffer, offset, count);
		}

		public override void Flush()
		{
		}

		public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && channel != null)
				{
					channel.Close();
					channel = null;
					EventHandler handler = Disposed;
					if (handler != null) handler(this, EventArgs.Empty);
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}
}
