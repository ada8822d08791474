/*
 * Holds one process-wide proxy that starts the remoting ServiceManager when the singleton is
 * built, and keeps a table of client callbacks keyed by client identifier. RegisterClient adds a
 * callback to that table, hands the table to the VAPIClientCallback singleton and registers that
 * callback with the ServiceManager. UnRegisterClient only removes the table entry. Dispose stops
 * the manager if remoting was initialized.
 */
using System;
using System.Collections.Generic;
using Gurock.SmartInspect;
using Zalvitec.ixleVan.Client.Service;
using ixleVan.API.Services.Events;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace ixleVan.API.Services.Common
{
	public class RemotedProxyBase : IDisposable
	{
		/// <summary>
		/// Getter for Public Singleton of the RemotedProxyBase
		/// </summary>
		public static RemotedProxyBase Get()
		{
			// The static initializer has already run the private constructor, so remoting is
			// started by the time this returns. An exception from Start surfaces as a
			// TypeInitializationException.
			return instance;
		}
        
		/// <summary>
		/// Private default constructor.
		/// </summary>
		private RemotedProxyBase()
		{
			if (!started)
				StartRemoting();
		}

		protected bool isDisposed;
		protected ServiceManager serviceManager;
		private static bool started;
		/// <summary>
		/// Initializes Remoting.
		/// </summary>
		private void StartRemoting()
		{
			try
			{
				SiAuto.Main.EnterMethod("RemotedProxyBase");
				SiAuto.Main.LogDebug("Starting Remoting Service Proxy.");
				serviceManager = ServiceManager.Get();
				serviceManager.Start();
				// Set only after Start returns, so a Start that throws leaves it false.
				started = true;
				SiAuto.Main.LogDebug("OK.");
			}
			finally
			{
				SiAuto.Main.LeaveMethod("RemotedProxyBase");
			}
		}

		/// <summary>
		/// Release resorces for garbage collection
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Stops the service manager when disposing.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if (disposing && !isDisposed)
			{
				// Dispose(false) does nothing, and isDisposed makes repeated Dispose calls stop
				// the manager at most once.
				if (serviceManager.IsRemotingInitialized)
					serviceManager.Stop();
				isDisposed = true;
			}
		}

		Dictionary<Guid,IVAPIHostCallBack> clients = new Dictionary<Guid, IVAPIHostCallBack>();

		/// <summary>
		/// Registers clients on the ServiceManager
		/// </summary>
		public void RegisterClient(IVAPIHostCallBack callback)
		{
			try
			{
				SiAuto.Main.EnterMethod("RemotedProxyBase::RegisterClient");
				lock (clients)
				{
					// A second registration with the same identifier is ignored, and the first
					// callback stays.
					if (!clients.ContainsKey(callback.ClientIdentifier()))
						clients.Add(callback.ClientIdentifier(), callback);
				}

				VAPIClientCallback.Get().VAPIClients = clients;

				// Runs on every call, duplicates included, and passes the same singleton callback
				// each time.
				serviceManager.RegisterClient(VAPIClientCallback.Get());
			}
			finally
			{
				SiAuto.Main.LeaveMethod("RemotedProxyBase::RegisterClient");
			}
		}

		public void UnRegisterClient(Guid clientIdnetifier)
		{
			try
			{
				SiAuto.Main.EnterMethod("RemotedProxyBase::UnRegisterClient");
				lock (clients)
				{
					// Removing an unknown identifier does nothing. No ServiceManager call is made
					// on unregistration.
					clients.Remove(clientIdnetifier);
				}
				SiAuto.Main.LogDebug("Client unregistered = " + clientIdnetifier);

			}
			finally
			{
				SiAuto.Main.LeaveMethod("RemotedProxyBase::UnRegisterClient");
			}
		}

		private static readonly RemotedProxyBase instance = new RemotedProxyBase();
	}
}
