using System;
using Zalvitec.RestoreOS.Interfaces;
using Zalvitec.BET;
using Zalvitec.BET.RestoreDisk;
using System.Net.Sockets;
using Zalvitec.BET.Packages.Wrappers;
using Zalvitec.BET.Interfaces;
using Zalvitec.Shell.Interfaces;
using Zalvitec.RestoreOS.Enums;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Commands.Unix;

namespace Zalvitec.RestoreOS
{
	/// <summary>
	/// Manage the execution of the RestoreOS on a remote physical/virtual machine
	/// </summary>
	public class RestoreOSManager : IRestoreOSManager
	{
		#region Constants
		protected const string BasePath = "/root/vzutils";
		#endregion

		#region Constructor
		public RestoreOSManager(IDependencyManagers dependencyManagers)
		{
			_BETPackage = new RestoreOsPackage();
			_dependencyManagers = dependencyManagers;
		}
		#endregion
		
		#region Members
		private readonly Package _BETPackage;
		private readonly IDependencyManagers _dependencyManagers;
		#endregion

		#region Protected Properties
		protected Package BETPackage { get { return _BETPackage; } }
		protected IDependencyManagers DependencyManagers { get { return _dependencyManagers; } }
		#endregion

		#region IRestoreOSManager Implementation
		/// <summary>
		/// Connect to a restore os instance at the specified ip address. (Assumes the restore os service is running at on the physical/virtual machine)
		/// </summary>
		/// <param name="ipAddress">Host/Ip of the restore os</param>
		/// <returns>The connection to the specified instance.</returns>
		public RestoreOSConnection Connect(string ipAddress)
		{
			RestoreOSConnection connection = new RestoreOSConnection();
			connection.IpAddress = ipAddress;
			connection.AdapterContext = GetContext(ipAddress);
			return connection;
		}

		/// <summary>
		/// Constructs the command adapter to be used in BET commands
		/// </summary>
		/// <param name="connection"></param>
		/// <returns></returns>
		public ICommandAdapter BuildAdapter(RestoreOSConnection connection)
		{
			return new BETSSHAdapter(connection.AdapterContext, _dependencyManagers);
		}

		/// <summary>
		/// Gets the instances disk map
		/// </summary>
		/// <param name="connection"></param>
		/// <returns></returns>
		public PhysicalDiskMap GetDiskMap(RestoreOSConnection connection)
		{
			PhysicalDiskMap result;

			// Create adapater
			using (ICommandAdapter commandAdapter = BuildAdapter(connection))
			{
				result = this.GetDiskMap(commandAdapter);
			}
			return result;
		}
		
		public PhysicalDiskMap GetDiskMap(ICommandAdapter adapter)
		{
			// Cmd over ssh command
			ShellCommandGetDiskMap command = new ShellCommandGetDiskMap();

			// Execute command
			string record = (string)adapter.Execute(command);

			// Convert
			PhysicalDiskMap diskMap = PhysicalDiskMap.Build(record);

			// Return the map
			return diskMap;			
		}

		public RestoreOSConnectionStates VerifyConnection(RestoreOSConnection connection)
		{
			RestoreOSConnectionStates result;
			try
			{
				// Send a command require the host to be connected
				ShellCommandTouch command = new ShellCommandTouch();
				command.TargetPath = BasePath;
				this.RunCommand(connection, command);

				// Connection successful, RestoreOS is connected and running
				result = RestoreOSConnectionStates.Connected;
			}
			catch (Exception exception)
			{
				// Check exception type
				if (exception is SocketException)
				{
					// Because we couldn't connect to the instance, it is considered disconnected
					result = RestoreOSConnectionStates.Disconnected;
				}
				else if(exception is TouchCommandException)
				{
					// Because we couldn't find our BasePath, the RestoreOS is not running (not instantiated)
					// So, it is disconnected.
					result = RestoreOSConnectionStates.Disconnected;
				}
				else
				{
					// unexpected exception. unknown state
					result = RestoreOSConnectionStates.Unknown;
				}
			}
			return result;
		}

		public void InjectPackages(RestoreOSConnection connection)
		{
			// Get the dependency manager
			IDependencyManager manager = DependencyManagers.GetDependencyManager(connection.AdapterContext);
		
			// Inject the wrraper for the devmode and production versions of bet
			manager.VerifyReadyToRunCommand(BETPackage);
		}
		#endregion

		#region helper methods
		protected SshShellCommandContext GetContext(string ipAddress)
		{
			return new SshShellCommandContext(ipAddress, "root", "<root-password>");
		}

		protected object RunCommand(RestoreOSConnection connection, Command command)
		{
			object result;
			using (ICommandAdapter adapter = BuildAdapter(connection))
			{
				result = adapter.Execute(command);
			}
			return result;
		}

		#endregion
	}
}
