/*
 * Polls a TCP endpoint on a background thread to report whether a service is reachable. Each pass
 * opens a TcpClient to server and port, closes it, and raises ConnectionAlive; a failed connect
 * raises ConnectionLost instead. Stop and Dispose only set the stopping flag, which the loop
 * checks between passes, so the thread ends after its current sleep. Events are raised on the
 * polling thread, not on the caller's thread.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace Zalvitec.CatalogManager.Consumable
{
	internal class ServiceWatchdog : IDisposable, IServiceWatchdog
	{
		public delegate void ConnectionStateChangedDelegate(object sender, EventArgs e);

		private string server;
		private int port;
		/// <summary>
		/// Seconds between attempts; the loop sleeps queryInterval * 1000 ms, so the default of 30
		/// gives 30000 ms.
		/// </summary>
		private int queryInterval;

		private object stoppingLock;
		private bool stopping;

		private Thread pingThread;

		public event ConnectionStateChangedDelegate ConnectionLost;

		public event ConnectionStateChangedDelegate ConnectionAlive;

		public ServiceWatchdog(string server, int port) : base()
		{
			this.server = server;
			this.port = port;

			// Default to 30 seconds.
			this.queryInterval = 30;
			this.stoppingLock = new object();
		}

		public ServiceWatchdog(string server, int port, int queryInterval) : base()
		{
			this.server = server;
			this.port = port;
			this.queryInterval = queryInterval;
			this.stoppingLock = new object();
		}

		public void Start()
		{
			// Each call creates and starts a new polling thread.
			pingThread = new Thread(new ThreadStart(AttemptConnectionLoop));
			pingThread.Start();
		}

		public void Stop()
		{
			lock (stoppingLock)
				stopping = true;
		}

		protected void AttemptConnectionLoop()
		{
			TcpClient serviceClient = null;

			while (!stopping)
			{
				try
				{
					serviceClient = new TcpClient(server, port);
					// close if open
					if (serviceClient != null && serviceClient.Client != null && serviceClient.Client.Connected)
					{
						serviceClient.Close();
					}
					
					ConnectionAlive(this, new EventArgs());
				}
				catch (Exception)
				{
					// only sleep (in finally), fire exceptions if we're not trying to stop
					if (!stopping)
					{
						ConnectionLost(this, new EventArgs());
					}
				}
				finally
				{
					serviceClient = null;
					// sleep for the specified interval
					Thread.Sleep(queryInterval * 1000);
				}
			} // end while
		}

		#region IDisposable Members

		public void Dispose()
		{
			this.Stop();
		}

		#endregion
	} // end class
}
