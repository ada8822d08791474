using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PAConstants;
using Zalvitec.BET.Exceptions;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.ESXHost;
using Zalvitec.Common;
using Zalvitec.Common.DTO;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.ErrorHandler.BET;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Windows;
using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Commands.Windows;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;
using System.Runtime.InteropServices;
using Zalvitec.BET.ESXHost.Commands;

namespace Zalvitec.BET.PhysicalAppliance
{
  public class PhysicalApplianceCommandAdapter : ICommandAdapter, IDisposable
	{
		private const int LOGON32_PROVIDER_DEFAULT = 0;
		private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;

		[DllImport("advapi32.dll", SetLastError = true)]
		static extern Int32 LogonUser(
			 String lpszUsername,
			 String lpszDomain,
			 String lpszPassword,
			 Int32 dwLogonType,
			 Int32 dwLogonProvider,
			 out IntPtr phToken);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		extern static bool CloseHandle(IntPtr handle);
		public IDependencyManagers _dependencyManagers;

		public static readonly int DefaultTimeout = 60000;
		private static int _defaultTimeout = DefaultTimeout;
		private bool _cancel;
		private IPhysicalApplianceSession _currentSession;
		private readonly Regex _parsePhysicalApplianceResponse = new Regex("(?<type>[A-Z]{4})\\s{1}(?<id>[0-9A-Fa-f]{8}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{12})\\s{1}(?<content>.*)");
		private readonly object _cancelLock = new object();

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PhysicalApplianceCommandAdapter"/> class.
		/// </summary>
		/// <param name="physicalMachineConnectionDTO">The physical machine connection DTO.</param>
    public PhysicalApplianceCommandAdapter(PhysicalMachineConnectionDTO physicalMachineConnectionDTO, IDependencyManagers dependencyManagers)
		{
			if (physicalMachineConnectionDTO == null)
				throw new ArgumentNullException("physicalMachineConnectionDTO");

			_dependencyManagers = dependencyManagers;

			this.Initialize(physicalMachineConnectionDTO.ID,
											physicalMachineConnectionDTO.Host,
											physicalMachineConnectionDTO.WebServiceCredentials.User,
											physicalMachineConnectionDTO.WebServiceCredentials.Password,
											physicalMachineConnectionDTO.WebServiceCredentials.Port,
											physicalMachineConnectionDTO.AgentInstallDir);

      this.SetLogLevel();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PhysicalApplianceCommandAdapter"/> class.
		/// </summary>
    public PhysicalApplianceCommandAdapter(Guid id, string host, string user, string password, int port, IDependencyManagers dependencyManagers)
		{
			_dependencyManagers = dependencyManagers;
			this.Initialize(id, host, user, password, port);
			
			this.SetLogLevel();
		}

		#endregion
		#region Disposal
		public void Dispose()
		{
		}
		#endregion
		#region Private Methods

		//this region is for other classes outside of vzbinhelper.exe to use
		//vzbinhelper.exe should use a different class and use the client socket
		#region Initialization, adhering to concept of DI

		/// <summary>
		/// Initializes this instance with the specified credentials.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="host">The host.</param>
		/// <param name="user">The user.</param>
		/// <param name="password">The password.</param>
		/// <param name="port">The port.</param>
		/// <param name="agentInstallDir">The agentInstallDir.</param>
		private void Initialize(Guid id,
														string host,
														string user,
														string password,
														int port,
														string agentInstallDir)
		{
			#region ArgumentNullExceptions
			if (host == null)
				throw new ArgumentNullException("host");

			if (user == null)
				throw new ArgumentNullException("user");

			if (password == null)
				throw new ArgumentNullException("password");
			#endregion
			#region Blank String Arguments
			if (host.TrimStart().Length == 0)
				throw new ArgumentException("Argument is a blank string", "host");

			if (user.TrimStart().Length == 0)
				throw new ArgumentException("Argument is a blank string", "user");

			#endregion
			//========================================
			//VZCloud:11490… Assign persisted MachineID to this command adapter.
			ID = id;
			//========================================
			Host = host;
			string[] userCredentials = user.Split(Convert.ToChar(@"\"));
			if (userCredentials.Count() > 1)
			{
				Domainname = userCredentials[0];
				Username = userCredentials[1];
			}
			else
			{
				Domainname = String.Empty;
				Username = user;
			}
			Password = password;
			Port = port;
			AgentInstallDir = PAMessageUtil.GetUNCPath(agentInstallDir, host);
		}

		/// <summary>
		/// Initializes this instance with the specified credentials.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="host">The host.</param>
		/// <param name="user">The user.</param>
		/// <param name="password">The password.</param>
		/// <param name="port">The port.</param>
		private void Initialize(Guid id,
														string host,
														string user,
														string password,
														int port)
		{

			this.Initialize(id, host, user, password, port, String.Empty);
		}

		/// <summary>
		/// Gets a session from the shell, or null if there is no shell.
		/// </summary>
		/// <param name="shell">The Shell</param>
		/// <param name="command"></param>
		/// <returns></returns>
		private IPhysicalApplianceSession GetPhysicalApplianceSession(PhysicalApplianceShell shell, ShellCommandBinaryBase command)
		{
			IPhysicalApplianceSession session = null;
			if (shell != null)
				session = shell.GetPhysicalApplianceSession(command);

			return session;
		}
		#endregion

		#region Get Shell

		private PhysicalApplianceShell GetShell()
		{
			return PhysicalApplianceShellManager.GetShell(ID, Host, Username, Password, Port);
		}
		#endregion

		#endregion

		#region Public Methods

		/// <summary>
		/// Executes the specified query.
		/// </summary>
		/// <param name="command"></param>
		/// <param name="millisecondsTimeout"> </param>
		/// <returns>The result of the command.</returns>
		public object Execute(Command command, int millisecondsTimeout)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Currents the command.
		/// </summary>
		public Command CurrentCommand { get; set; }

		/// <summary>
		/// Gets or sets the ID
		/// </summary>
		/// <value>The ID.</value>
		public Guid ID { get; set; }

		/// <summary>
		/// Gets or sets the Host.
		/// </summary>
		/// <value>The Host.</value>
		public string Host { get; set; }

		/// <summary>
		/// Gets or sets the Port.
		/// </summary>
		/// <value>The Port.</value>
		public int Port { get; set; }

		/// <summary>
		/// Gets or sets the User.
		/// </summary>
		/// <value>The User.</value>
		public string Username { get; set; }

		/// <summary>
		/// Gets or sets the domain name.
		/// </summary>
		/// <value>The domain name.</value>
		public string Domainname { get; set; }

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		public string Password { get; set; }

		/// <summary>
		/// Gets or sets the Agent Install Directory.
		/// </summary>
		/// <value>The agent install directory.</value>
		public string AgentInstallDir { get; set; }

		/// <summary>
		/// Gets the shell escaper.
		/// </summary>
		/// <returns></returns>
		public IShellEscaper GetShellEscaper()
		{
			return new WindowsShellCommandEscaper();
		}

		/// <summary>
		/// Executes the specified command.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <returns></returns>
		public Object Execute(Command command)
		{
			this.VerifyDependencies(command);

			return this.Execute(command as ShellCommandBinaryBase);
		}

		/// <summary>
		/// Executes the specified command.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <returns></returns>
		public object ExecuteNoThrow(Command command)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Executes a command by way of its blocking API for a specified amount of time.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <param name="millisecondsTimeout">Number of milliseconds to wait for the command to complete.</param>
		/// <returns></returns>
		public object ExecuteBlocking(ShellCommand command, Int32 millisecondsTimeout)
		{
			throw new NotImplementedException();
		}
		#endregion
		#region JSON Methods Revised

		public Object Execute(ShellCommandBinaryBase command)
		{
			try
			{
				Logger.Get().EnterMethod("PhysicalApplianceCommandAdapter:Execute 1 params");
				var cancelableCommand = command as ICancelableCommand;
				if (cancelableCommand != null)
				{
					cancelableCommand.OnCancel += this.CancelCommandOnCancel;
				}
        if(command is ShellCommandVmbatchBackup)
        {
          return this.ExecuteBackupCommand(command, -1);
        }
			  return this.Execute(command, -1);
			}
			finally
			{
				Logger.Get().LeaveMethod("PhysicalApplianceCommandAdapter:Execute 1 params");
			}
		}
    /// <summary>
    /// This will tell you what path was used to create the vzbinhelper.exe version of the vzbin contents. We'll use it
    /// to figure out what version needs to be sent to the target.
    /// </summary>
    /// <returns>Remote path to the version of vzbin to send.</returns>
    public string GetBetRemotePath()
    {
      // BET Tools - JSON - this is a valid use of resources - we dont' actually have to create an instance of on-host command for this. :)
      var cmdTouch = new ShellCommandTouch();
      return cmdTouch.RequiredPackage().Metadata.Release; // this will be a path to the BET remote files
    }

    /// <summary>
    /// Verifies if the target has the dependency already or not.
    /// Mounts remote agent and installs if no agent is found.
    /// </summary>
    /// <param name="command">The command object.</param>
    public void VerifyDependencies(Command command)
    {
      IDependencyManager dependencyManager = _dependencyManagers.GetPhysicalDependencyManager();
      command.ExecutionContext = dependencyManager.ExecutionContext;
      var package = command.RequiredPackage(this.AgentInstallDir);
      if (package != null)
      {
        WindowsImpersonationContext impersonationContext = null;
        IntPtr userToken = IntPtr.Zero;
        try
        {
          if (LogonUser(this.Username, string.IsNullOrEmpty(Domainname)? this.Host : Domainname, this.Password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_DEFAULT, out userToken) != 0)
          {
            if (userToken != IntPtr.Zero)
            {
              WindowsIdentity id = new WindowsIdentity(userToken);
              impersonationContext = id.Impersonate();
            }
          }

          dependencyManager.VerifyReadyToRunCommand(package);
        }
        finally
        {
          if (impersonationContext != null)
          {
            impersonationContext.Undo();
          }

          if (userToken != IntPtr.Zero)
          {
            try
            {
              CloseHandle(userToken);
            }
            catch
            {
              //supress. this probably shouldn't be happening.
            }
          }
        }
      }
    }

    /// <summary>
    /// Sends the manual status update that appears on the non-ESX side.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e the command status changed event args which includes ManualStatusMessage</param>
    public void StatusUpdate(object sender, CommandStatusChangedEventArgs e)
    {
      var command = this.CurrentCommand as ShellCommandBinaryBase;
      if (command != null)
      {
        command.ManualStatusUpdate(e.Message);
      }
    }

      public Object ExecuteBackupCommand(ShellCommandBinaryBase command, Int32 millisecondsTimeout)
      {
          try
          {
              Logger.Get().EnterMethod("PhysicalApplianceCommandAdapter:ExecuteB 2 params");
              if (command == null)
                  throw new ArgumentNullException("command");

              Logger.Get().WriteDebug("Command Type: [{0}]", command.GetType());

              Regex expect = ToRegex(command.ExpectPattern());
              try
              {
                  // 1. Get Physical Appliance Shell
                  var physicalApplianceShell = this.GetShell();

                  // *HACK*
                  // * We need get the path where the physical appliance agent is installed
                  // * The path in the 'shell' is not always good since it's the value of AgentInstallDir in the PhysicalMachineConnection,
                  // * which can be empty or null...
                  // * So, we'll ask the agent to return this value to us.

                  var result = this.GetPhysicalApplianceInstallPath();
                  if (result.HadError)
                      throw new Exception(result.ConnectionStatus.Message);
                  var reslt = this.GetPhysicalMachinePathEnvVar();
                  if (reslt.HadError)
                      throw new Exception(reslt.ConnectionStatus.Message);
                  IPhysicalApplianceCommand jsonMessageCommand = PhysicalApplianceJsonCommandFactory.CreateBackupCommand(command, physicalApplianceShell.EventId,
                            result.Result, reslt.Result);
                  string jsonMessageCommandRunText = jsonMessageCommand.GetJsonMessage();
                  // *** EXECUTION STEPS ***
                  // 1. Send command to read device
                  // 2. Read response from the server in a loop, send respond accordingly
                  // 3. Exit the loop when expected response pattern is matching
                  // 4. Return final result to the client
                  this.CurrentCommand = command;
                  physicalApplianceShell.StatusChangedDelegate = StatusUpdate;
                  using (IPhysicalApplianceSession session = this.GetPhysicalApplianceSession(physicalApplianceShell, command))
                  {
                      try
                      {
                          this._currentSession = session;
                          return this.Execute(session, jsonMessageCommandRunText, command, expect, millisecondsTimeout);
                      }
                      finally
                      {
                          this._currentSession = null;
                      }
                  }
              }
              catch (Exception exp)
              {
                  Logger.Get().WriteError("PACA execute exception {0}", exp.Message);
                  Logger.Get().WriteError(exp);
                  throw;
              }
          }
          finally
          {
              Logger.Get().LeaveMethod("PhysicalApplianceCommandAdapter:ExecuteB 2 params");
          }
      }




      public Object ExecuteAbm(ShellCommandBET command, bool verifyDependencies)
      {
          if (verifyDependencies)
          {
              this.VerifyDependencies(command as ShellCommandActiveBlockTracking);
          }

          try
          {
              Logger.Get().EnterMethod("PhysicalApplianceCommandAdapter:ExecuteABM 1 params");
              var cancelableCommand = command as ICancelableCommand;
              if (cancelableCommand != null)
              {
                  cancelableCommand.OnCancel += this.CancelCommandOnCancel;
              }
              return this.ExecuteAbm(command, -1);
          }
          finally
          {
              Logger.Get().LeaveMethod("PhysicalApplianceCommandAdapter:ExecuteABM 1 params");
          }
      }
      /// <summary>
      ///   Executes the specified query.
      /// </summary>
      /// <returns>The result reported by the agent.</returns>
      public StringResultDTO ExecuteAbm(ShellCommandBET command, Int32 millisecondsTimeout)
      {
          var result = ResultFactory.CreateStringResult();
          try
          {

              Logger.Get().EnterMethod("PhysicalApplianceCommandAdapter:ExecuteABM 2 params");
              if (command == null)
                  throw new ArgumentNullException("command");

              Logger.Get().WriteDebug("Command Type: [{0}]", command.GetType());

              Regex expect = ToRegex(command.ExpectPattern());
              {
                  // 1. Get Physical Appliance Shell
                  var physicalApplianceShell = this.GetShell();

                  // *HACK*
                  // * We need get the path where the physical appliance agent is installed
                  // * The path in the 'shell' is not always good since it's the value of AgentInstallDir in the PhysicalMachineConnection,
                  // * which can be empty or null...
                  // * So, we'll ask the agent to return this value to us.

                  var paPath = this.GetPhysicalApplianceInstallPath();
                  if (paPath.HadError)
                      throw new Exception(paPath.ConnectionStatus.Message);
                  var reslt = this.GetPhysicalMachinePathEnvVar();
                  if (reslt.HadError)
                      throw new Exception(reslt.ConnectionStatus.Message);
                  IPhysicalApplianceCommand jsonMessageCommand = PhysicalApplianceJsonCommandFactory.CreateAbmCommand(command, physicalApplianceShell.EventId,
                                                                                   paPath.Result, reslt.Result);
                  
                  string jsonMessageCommandRunText = jsonMessageCommand.GetJsonMessage();

                  this.CurrentCommand = command;
                  physicalApplianceShell.StatusChangedDelegate = StatusUpdate;
                  var resultFromAgent = ExecuteRaw(jsonMessageCommandRunText, 0);

                  if (resultFromAgent != null)
                  {
                      var connectionResult = resultFromAgent as ConnectionStatusDTO;
                      if (connectionResult != null)
                          result.ConnectionStatus = connectionResult;
                      var jsonResult = resultFromAgent as string;
                      if (jsonResult != null)
                      {
                          JObject cmdRunResult = JObject.Parse(JsonConvert.DeserializeObject(resultFromAgent.ToString()).ToString());
                          result.Result = cmdRunResult.ToString().Contains("cmdStderr")?cmdRunResult["cmdStderr"].ToString():cmdRunResult["errCode"].ToString();
                      }
                  }
              }
          }
          finally
          {
              Logger.Get().LeaveMethod("PhysicalApplianceCommandAdapter:ExecuteABM 2 params");
          }
          return result;
      }
		/// <summary>
		/// Executes the specified query.
		/// </summary>
		/// <returns>The parsed result of the command.</returns>
		public Object Execute(ShellCommandBinaryBase command, Int32 millisecondsTimeout)
		{
			try
			{
				Logger.Get().EnterMethod("PhysicalApplianceCommandAdapter:Execute 2 params");
				if (command == null)
					throw new ArgumentNullException("command");

				Logger.Get().WriteDebug("Command Type: [{0}]", command.GetType());

				Regex expect = ToRegex(command.ExpectPattern());
				try
				{
					// 1. Get Physical Appliance Shell
					var physicalApplianceShell = this.GetShell();

          // *HACK*
          // * We need get the path where the physical appliance agent is installed
          // * The path in the 'shell' is not always good since it's the value of AgentInstallDir in the PhysicalMachineConnection,
          // * which can be empty or null...
          // * So, we'll ask the agent to return this value to us.

          var result = this.GetPhysicalApplianceInstallPath();
          if (result.HadError)
            throw new Exception(result.ConnectionStatus.Message);
          var pathresult = this.GetPhysicalMachinePathEnvVar();
          if (pathresult.HadError)
            throw new Exception(pathresult.ConnectionStatus.Message);
          IPhysicalApplianceCommand jsonMessageCommand = PhysicalApplianceJsonCommandFactory.CreateRunCommand(command, command.ID,
                                                                           result.Result, pathresult.Result);
					string jsonMessageCommandRunText = jsonMessageCommand.GetJsonMessage();

					// *** EXECUTION STEPS ***

					// 1. Send command to read device

					// 2. Read response from the server in a loop, send respond accordingly

					// 3. Exit the loop when expected response pattern is matching

					// 4. Return final result to the client

          this.CurrentCommand = command;
          physicalApplianceShell.StatusChangedDelegate = StatusUpdate;
					using (IPhysicalApplianceSession session = this.GetPhysicalApplianceSession(physicalApplianceShell, command))
					{
						try
						{
							this._currentSession = session;
							return this.Execute(session, jsonMessageCommandRunText, command, expect, millisecondsTimeout);
						}
						finally
						{
							this._currentSession = null;
						}
					}
				}
				catch (Exception exp)
				{
					Logger.Get().WriteError("PACA execute exception {0}", exp.Message);
					Logger.Get().WriteError(exp);
					throw;
				}
			}
			finally
			{
				Logger.Get().LeaveMethod("PhysicalApplianceCommandAdapter:Execute 2 params");
			}
		}

		public Object ExecuteRaw(String commandLine, int msWaitTime)
		{
			try
			{
				Logger.Get().EnterMethod("PhysicalApplianceCommandAdapter:ExecuteRaw 4 params");
				var physicalApplianceShell = this.GetShell();
				using (var unused = physicalApplianceShell.GetSession())
				{
					if (IsCanceled())
						return string.Empty;

					ConnectionStatusDTO retVal = physicalApplianceShell.Send(commandLine);
					if (retVal.HadError)
						return retVal;

					if (IsCanceled())
						return string.Empty;
					return physicalApplianceShell.Wait(msWaitTime > 0 ? msWaitTime : _defaultTimeout);
				}
			}
			catch (Exception e)
			{
				if (e is SocketException || e is InvalidOperationException)
				{
					Logger.Get().WriteError(string.Format("ExecuteRaw exception: {0}", e.Message));
					ConnectionStatusDTO retVal = ConnectionStatusFactory.Error(e, false);
					return retVal;
				}
				throw;
			}
			finally
			{
				Logger.Get().LeaveMethod("PhysicalApplianceCommandAdapter:ExecuteRaw 4 params");
			}
		}

		public Object ExecuteRaw(PhysicalApplianceMessageDefs.RequestMessageType commandType, int msWaitTime)
		{
			return ExecuteRaw(commandType, msWaitTime, string.Empty);
		}

		public Object ExecuteRaw(PhysicalApplianceMessageDefs.RequestMessageType commandType, int msWaitTime, string inputToSend, Guid? transactionId=null)
		{
		  try
			{
				Logger.Get().EnterMethod("PhysicalApplianceCommandAdapter:ExecuteRaw 2 params");
				var physicalApplianceShell = this.GetShell();
				using (var unused = physicalApplianceShell.GetSession())
				{
					if (IsCanceled())
						return string.Empty;

          IPhysicalApplianceCommand command;

	        // create json request command
	        if (commandType == PhysicalApplianceMessageDefs.RequestMessageType.SET_COMMAND_STDIN)
	        {
		        if (string.IsNullOrEmpty(inputToSend))
		        {
			        Logger.Get().WriteDebug("Failure: ExecuteRaw was attempted for sending to STDIN but was not provided any input to send.");
			        return string.Empty;
		        }

            command = PhysicalApplianceJsonCommandFactory.CreateInputCommand(transactionId.Value, inputToSend);
	        }
	        else
	        {
		        command = PhysicalApplianceJsonCommandFactory.CreateBasicCommand(physicalApplianceShell.EventId, commandType);
	        }

	        if (string.IsNullOrEmpty(command.GetJsonMessage()))
						return string.Empty;

					Logger.Get().WriteDebug("Sending Command: {0}", PAMessageUtil.RemovePasswordFromString(command.GetJsonMessage()));
					ConnectionStatusDTO retVal = physicalApplianceShell.Send(command.GetJsonMessage());
					if (retVal.HadError)
						return retVal;

					if (IsCanceled())
						return string.Empty;
					string returnValue = physicalApplianceShell.Wait(msWaitTime > 0 ? msWaitTime : _defaultTimeout);
					Logger.Get().WriteDebug("Result of sending Command: {0}", returnValue);

					return returnValue;
				}
			}
			catch (Exception e)
			{
				if (e is SocketException || e is InvalidOperationException)
				{
					Logger.Get().WriteError(string.Format("ExecuteRaw exception: {0}", e.Message));
					ConnectionStatusDTO retVal = ConnectionStatusFactory.Error(e, false);
					return retVal;
				}
				throw;
			}
			finally
			{
				Logger.Get().LeaveMethod("PhysicalApplianceCommandAdapter:ExecuteRaw 2 params");
			}
		}
    
		private Object Execute(PhysicalApplianceShell shell, string commandText, WinCommand command, int timeout)
		{
			try
			{
				Logger.Get().EnterMethod("PhysicalApplianceCommandAdapter:Execute WinCommand cmd text");
				if (IsCanceled())
					return String.Empty;

				Logger.Get().WriteDebug("Sending Command: {0}", PAMessageUtil.RemovePasswordFromString(commandText));
				shell.Send(commandText);
				if (IsCanceled())
					return String.Empty;
				var response = shell.Wait(timeout);

				if (IsCanceled())
					return String.Empty;

				return command.Parse(response);
			}
			catch (SocketException exc)
			{
				//This exception means the wait timed out for a reason other than a failed connection
				Logger.Get().WriteDebug(string.Format("ExecuteRaw exception: {0}", exc.Message));
				Logger.Get().WriteError(exc);
				return string.Empty;
			}
			finally
			{
				Logger.Get().LeaveMethod("PhysicalApplianceCommandAdapter:Execute WinCommand cmd text");
			}
		}

		/// <summary>
		/// Executes the specified query with the specified input.
		/// </summary>
		/// <param name="command">The command being executed.</param>
		/// <param name="input">input data to push through to the command.</param>
		/// <returns></returns>
		public Object Execute(ShellCommandBinaryBase command, string input)
		{
			throw new NotImplementedException();
		}

		private Object Execute(IPhysicalApplianceSession physicalApplianceSession, string commandText,
													 ShellCommandBinaryBase command, Regex expect, Int32 msTimeout)
		{
			ICommandStatus cmdStatus = null;
			try
			{
				Logger.Get()
					.EnterMethod("PhysicalApplianceCommandAdapter:Execute physicalApplianceSession");
				if (IsCanceled())
					return string.Empty;

				Logger.Get()
					.WriteDebug(
						"PhysicalApplianceCommandAdapter:Execute physicalApplianceSession send command: {0}",
						PAMessageUtil.RemovePasswordFromString(commandText));

				ConnectionStatusDTO retVal = physicalApplianceSession.Send(commandText);
				if (retVal.HadError)
					return string.Empty;

				if (IsCanceled())
					return string.Empty;

				cmdStatus = command as ICommandStatus;
				if (cmdStatus != null && cmdStatus.StatusEnabled)
				{
					cmdStatus.OnCommandSent();
				}

				string response = physicalApplianceSession.Wait(expect, msTimeout);
				Logger.Get()
					.WriteDebug(
						"PhysicalApplianceCommandAdapter:Execute physicalApplianceSession result of wait: {0}",
						response);

				if (IsCanceled())
					return string.Empty;

				string commandResponse = command.Respond(response);
				Logger.Get()
					.WriteDebug(
						"PhysicalApplianceCommandAdapter:Execute physicalApplianceSession result of response: {0}",
						commandResponse);

				while (commandResponse != null && commandResponse != ShellCommand.QUIT)
				{
					if (IsCanceled())
						return string.Empty;

					retVal = physicalApplianceSession.SendResponse(commandResponse);
					Logger.Get()
						.WriteDebug(
							"PhysicalApplianceCommandAdapter:Execute physicalApplianceSession result of SendResponse (inside while) : {0}",
							retVal.Message);

					if (retVal.HadError)
					{
						Logger.Get()
							.WriteDebug(
								"PhysicalApplianceCommandAdapter:Execute physicalApplianceSession : connection status encountered an error, return emtpy string");
						return string.Empty;
					}

					if (IsCanceled())
						return string.Empty;
					response = physicalApplianceSession.Wait(expect, msTimeout);
					Logger.Get()
						.WriteDebug(
							"PhysicalApplianceCommandAdapter:Execute physicalApplianceSession result of wait (inside while) : {0}",
							response);
					commandResponse = command.Respond(response);
					Logger.Get()
						.WriteDebug(
							"PhysicalApplianceCommandAdapter:Execute physicalApplianceSession result of response (inside while): {0}",
							commandResponse);
					if (commandResponse == ShellCommand.CANCEL)
					{
						return string.Empty;
					}
				}

				if (IsCanceled())
					return string.Empty;

				object retResult = command.Parse(response);

				Logger.Get()
					.WriteDebug(
						"PhysicalApplianceCommandAdapter:Execute physicalApplianceSession result of final parse: {0}",
						retResult);
				return retResult;
			}
			catch (SocketException exc)
			{
				//This exception means the wait timed out for a reason other than a failed connection
				Logger.Get().WriteDebug(
					"PhysicalApplianceCommandAdapter:Execute physicalApplianceSession socketexception: {0}",
					exc.Message);
				return string.Empty;
			}
			catch (Exception exc)
			{
				Logger.Get().WriteDebug(
					"PhysicalApplianceCommandAdapter:Execute physicalApplianceSession exception: {0}",
					exc.Message);
				throw BackEndToolsErrorHandler.Get().Translate(exc);
			}
			finally
			{
				if (cmdStatus != null && cmdStatus.StatusEnabled)
				{
					cmdStatus.OnCommandEnded();
				}
				Logger.Get()
					.LeaveMethod("PhysicalApplianceCommandAdapter:Execute physicalApplianceSession");
			}
		}

		private void CancelCommandOnCancel(object sender, EventArgs e)
		{
			Logger.Get().EnterMethod("Win32:Shell:PhysicalApplianceAdapter:CancelCommandOnCancel");
			try
			{
				lock (_cancelLock)
				{
					this._cancel = true;
					if (this.CurrentCommand != null && this._currentSession != null)
					{
						this._currentSession.SendCancel();
					}
				}
			}
			catch (Exception exception)
			{
				Logger.Get().WriteError("PACA exception {0}", exception.Message);
				Logger.Get().WriteError(exception);
				throw;
			}
			finally
			{
				Logger.Get().LeaveMethod("Win32:Shell:PhysicalApplianceAdapter:CancelCommandOnCancel");
			}
		}

		private bool IsCanceled()
		{
			lock (_cancelLock)
			{
				if (this._cancel)
				{
					this._cancel = false;
					return true;
				}
				return false;
			}
		}
		#endregion

		#region Private Static Methods

		/// <summary>
		/// Converts a file name pattern to a regular expresison
		/// </summary>
		/// <param name="pattern"></param>
		/// <returns></returns>
		private static Regex ToRegex(string pattern)
		{
			if (!String.IsNullOrEmpty(pattern))
				return new Regex(pattern);
			return null;
		}


		/// <summary>
		/// Retrieves the String that is inside the brackets of the member.
		/// </summary>
		/// <example>
		/// Example Input: PRSP e1546328-ab47-4b5b-9b6b-3573be1aaa9d {'expectedResponse': True}
		/// Example Return: {'expectedResponse': True}
		/// </example>
		private string GetContent(string res, string respType)
		{
			string retVal = String.Empty;
			if (String.IsNullOrEmpty(res))
				return retVal;
			if (!res.Contains(respType))
				return retVal;
			var m = this._parsePhysicalApplianceResponse.Match(res);
			if (m.Success)
			{
				Logger.Get().WriteDebug("rgxMatch.Success = true");
				var content = String.IsNullOrEmpty(m.Groups["content"].Value)
												? String.Empty
												: m.Groups["content"].Value;
				Logger.Get().WriteDebug("content = " + content);
				retVal = content.Trim();
			}
			return retVal;
		}

		/// <summary>
		/// Sets the Physical Appliance log level to the current value specified in Preferences.
		/// </summary>
	  public void SetLogLevel()
	  {
	    SetLogLevel(
	      SupportLoggingFlag.IsTurnedOn
	        ? PhysicalApplianceMessageDefs.LogLevelVal.AGENT_LOG_LVL_MESSAGE
	        : PhysicalApplianceMessageDefs.LogLevelVal.AGENT_LOG_LVL_WARN);
	  }

		/// <summary>
		/// Sets the Physical Appliance log level to the value specified.
		/// </summary>
		public void SetLogLevel(PhysicalApplianceMessageDefs.LogLevelVal logLevel)
    {
      try
      {
        IPhysicalApplianceCommand jsonMessageCommand =
          PhysicalApplianceJsonCommandFactory.CreateSetLogLevelCommand(GetShell().EventId, PhysicalApplianceMessageDefs.RequestMessageType.SET_LOG_LVL, (int)logLevel);

        object result = ExecuteRaw(jsonMessageCommand.GetJsonMessage(), 0);
        if (result != null)
        {
          var connectionResult = result as ConnectionStatusDTO;
          if (connectionResult != null)
            Logger.Get().WriteWarning("Unable to set log level: {0}", connectionResult.Message);

          var jsonResult = result as string;
          if (jsonResult != null)
          {
            JObject jsonRes = JObject.Parse(jsonResult);

            int errCode = (int) jsonRes["errCode"];
            if (errCode != 0)
            {
              Logger.Get().WriteWarning("Failed to set log level: {0}", errCode);
            }
          }
        }
      }
      catch (Exception exp)
      {
        Logger.Get().WriteError("PSLL exception: {0}", exp.Message);
        Logger.Get().WriteError(exp);
      }
    }

    /// <summary>
    /// Removes the snapshot.
    /// </summary>
    /// <param name="backupSuccessful">Determines whether or not the backup was successful; use to determine retention for components.</param>
    /// <param name="snapshotSetId">Snapshot set guid to be removed.</param>
    /// <returns></returns>
    public bool RemoveSnapshot(bool backupSuccessful, string snapshotSetId)
    {
      try
      {
        IPhysicalApplianceCommand jsonMessageCommand =
          PhysicalApplianceJsonCommandFactory.CreatePhysicalApplianceDestroyVssSnapshotCommand(GetShell().EventId, backupSuccessful,
                                                                                               snapshotSetId);

        object result = ExecuteRaw(jsonMessageCommand.GetJsonMessage(), 0);
        if (result != null)
        {
          var connectionResult = result as ConnectionStatusDTO;
          if (connectionResult != null)
          {
            Logger.Get().WriteWarning("Remove snapshot failed due to connection issue: {0}", connectionResult.Message);
            return false;
          }
          var jsonResult = result as string;
          if (jsonResult != null)
          {
            JObject jsonRes = JObject.Parse(jsonResult);

            int errCode = (int)jsonRes["errCode"];
            if (errCode != 0)
            {
              Logger.Get().WriteError("Snapshot removal failed with error code {0}", errCode);
              return false;
            }
            return true;
          }
        }
      }
      catch (Exception exp)
      {
        Logger.Get().WriteError("PRS exception: {0}", exp.Message);
        Logger.Get().WriteError(exp);

        return false;
      }

      return false;
    }

      public Dictionary<string, string> CreateSnapshot(int timeout, bool vssTruncateLogs, bool vssSnapWithWriters, string[] volumeList, out string snapshotSetId )
		{
		  snapshotSetId = "";
		  var resultList = new Dictionary<String, String>();
			try
			{
				IPhysicalApplianceCommand jsonMessageCommand = PhysicalApplianceJsonCommandFactory.CreatePhysicalApplianceCreateVssSnapshotCommand(
          GetShell().EventId, timeout, vssTruncateLogs, vssSnapWithWriters, volumeList);

				object result = ExecuteRaw(jsonMessageCommand.GetJsonMessage(), 0);

				var connectionResult = result as ConnectionStatusDTO;
				if (connectionResult != null)
					throw new Exception(connectionResult.Message);

				var jsonResult = result as string;
				if (jsonResult != null)
				{
					JObject jsonRes = JObject.Parse(jsonResult);

					int errCode = (int)jsonRes["errCode"];
					if (errCode != 0)
					{
						var errMessage = PAMessageUtil.GetErrorMessage(errCode);
						Logger.Get().WriteError("Snapshot creation failed with error code {0} ({1})", errCode, errMessage);
						switch (errCode)
						{
              case (int)PhysicalApplianceErrorDefs.ErrorCodeTypes.CREATE_VSS_WRITERS_ONLY_ERR:
                snapshotSetId = (string) jsonRes["vssSnapSetId"];
                return resultList;

              case (int)PhysicalApplianceErrorDefs.ErrorCodeTypes.CREATE_ZERO_VOL_CREATED_ERR:
								throw new VssCantSnapshotException(
									ixleVanExternals.Localization.Properties.ixleVanExternalsCommonStrings.ResourceManager.GetString(
										"NoVolumesCanBeSnapshotted"));
							case (int)PhysicalApplianceErrorDefs.ErrorCodeTypes.CREATE_VSS_BACK_INIT_ERR:
								throw new VssException(
									ixleVanExternals.Localization.Properties.ixleVanExternalsCommonStrings.ResourceManager.GetString(
										"VssSnapshotCreationFailed_InitError"));
							default:
								throw new VssException(String.Format(
									ixleVanExternals.Localization.Properties.ixleVanExternalsCommonStrings.ResourceManager.GetString(
										"VssSnapshotCreationFailed_Err"), errMessage));
						}
					}
					snapshotSetId = (string) jsonRes["vssSnapSetId"];
					var volList = jsonRes["vssVolList"];
					if (volList != null)
						for (int i = 0; i < volList.Count(); i++)
							resultList.Add((string) volList[i]["volumeName"], (string) volList[i]["vssSnapPath"]);
          else
          {
            Logger.Get().WriteWarning("The results of create snapshot were null - throwing a 'failed to create snapshot, no volumes' exception.");  
            throw new VssException(ixleVanExternals.Localization.Properties.ixleVanExternalsCommonStrings.ResourceManager.GetString("FailedToCreateVssSnapshot_NoVolumes"));
          }
				}
			}
			catch (Exception exp)
			{
				Logger.Get().WriteError("PCS exception: {0}", exp.Message);
				Logger.Get().WriteError(exp);
				throw;
			}
		  return resultList;
		}

    /// <summary>
    /// Gets the physical machine id.
    /// </summary>
    /// <returns></returns>
    public StringResultDTO GetPhysicalMachineId()
    {
	    var result = ResultFactory.CreateStringResult(String.Empty);
	    object resultFromAgent = ExecuteRaw(PhysicalApplianceMessageDefs.RequestMessageType.GET_ETH_ADDRESS, 0);

			if (resultFromAgent != null)
			{
				var connectionResult = resultFromAgent as ConnectionStatusDTO;
				if (connectionResult != null)
					result.ConnectionStatus = connectionResult;
				var jsonResult = resultFromAgent as string;
				if (jsonResult != null)
				{
          JObject physicalIdResult = JObject.Parse(jsonResult);
          result.Result = (string)physicalIdResult["ethAddress"];
				}
			}
			return result;
    }
		//====================================
		//VZCloud:11608

		/// Gets the path environment variable.
		public StringResultDTO GetPhysicalMachinePathEnvVar()
		{
			StringResultDTO result = ResultFactory.CreateStringResult(String.Empty);
			object resultFromAgent = ExecuteRaw(PhysicalApplianceMessageDefs.RequestMessageType.GET_ENV_PATH_VAL, 0);

			if (resultFromAgent != null)
			{
				var connectionResult = resultFromAgent as ConnectionStatusDTO;
				if (connectionResult != null)
					result.ConnectionStatus = connectionResult;
				var jsonResult = resultFromAgent as string;
				if (jsonResult != null)
				{
					JObject physicalIdResult = JObject.Parse(jsonResult);
					result.Result = (string)physicalIdResult["envPath"];
				}
			}

			return result;
		}
		//====================================

    /// <summary>
    /// Gets the agent installation version.
    /// </summary>
    /// <returns>String with the current version.</returns>
    public StringResultDTO GetPhysicalApplianceVersion()
    {
      var result = ResultFactory.CreateStringResult(String.Empty);
      object resultFromAgent = ExecuteRaw(PhysicalApplianceMessageDefs.RequestMessageType.GET_AGENT_VERSION, 0);

      if (resultFromAgent != null)
      {
        var connectionResult = resultFromAgent as ConnectionStatusDTO;
        if (connectionResult != null)
          result.ConnectionStatus = connectionResult;
        var jsonResult = resultFromAgent as string;
        if (jsonResult != null)
        {
          JObject version = JObject.Parse(jsonResult);
          result.Result = (string)version["version"];
        }
      }
       return result;
    }

    /// <summary>
    /// Gets the disk list as a DTO asking the Physical Appliance on the target machine.
    /// </summary>
    /// <returns>DTO of the list of disks</returns>
    public ObjectResultDTO GetPhysicalApplianceDiskList()
    {
      var result = ResultFactory.CreateObjectResult();

      object resultFromAgent = ExecuteRaw(PhysicalApplianceMessageDefs.RequestMessageType.GET_DISK_LIST, 0);
      
      if (resultFromAgent != null)
      {
        var connectionResult = resultFromAgent as ConnectionStatusDTO;
        if (connectionResult != null)
          result.ConnectionStatus = connectionResult;

        var jsonResult = resultFromAgent as string;
        if (jsonResult != null)
        {
          JObject diskList;
          try
          {
            diskList = JObject.Parse(jsonResult);
          }
          catch (Exception e)
          {
            Logger.Get().WriteError("GPADL error {0}", e.Message);
            Logger.Get().WriteError(e);
            result.ErrorMessage = e.Message;
            return result;
          }

          int errCode = (int) diskList["errCode"];
          if (errCode != 0)
          {
            result.ErrorMessage = string.Format("Get Disk List failed with error code: {0}", errCode);
            return result;
          }

          int responseType = (int) diskList["messageType"];
          if (responseType != (int) PhysicalApplianceMessageDefs.ResponseMessageType.RET_DISK_LIST)
          {
            result.ErrorMessage = string.Format(
              "{0} was returned instead of the expected response type of {1}.",
              responseType,
              (int) PhysicalApplianceMessageDefs.ResponseMessageType.RET_DISK_LIST);
            return result;
          }
          result.Result = diskList;
        }
      }
      return result;

    }

    /// <summary>
    /// Gets whether or not the agent is idle.
    /// </summary>
    /// <returns>
    /// True, if agent is not handling any commands/requests.
    /// False, if agent is handling commands/requests or if there is a socket execption.
    /// </returns>
    public BoolResultDTO GetPhysicalApplianceIsIdle()
    {
      var result = ResultFactory.CreateBoolResult(false);

      object resultFromAgent = ExecuteRaw(PhysicalApplianceMessageDefs.RequestMessageType.CHECK_AGENT_IDLE, 0);

      if (resultFromAgent != null)
      {
        var connectionResult = resultFromAgent as ConnectionStatusDTO;
        if (connectionResult != null)
          result.ConnectionStatus = connectionResult;

        var jsonResult = resultFromAgent as string;
        if (!string.IsNullOrEmpty(jsonResult))
        {
          JObject retVal = JObject.Parse(jsonResult);
          if (retVal != null)
            //              "errCode": 0-idle 1-NOT idle 2-unknown/undefined
          {
            int errCode = (int) retVal["errCode"];
            result.Result = errCode == 0 ? true : false;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Get Temporary Folder.
    /// </summary>
    /// <returns></returns>
    public StringResultDTO GetTempFolder()
    {
      throw new NotImplementedException(
        "PHYS:need to create the JSON version of this command!");
    }

    public BoolResultDTO RemoveTempFolder(string remotePath)
    {
      throw new NotImplementedException(
        "PHYS:need to create the JSON version of this command!");
    }

    public BoolResultDTO LockPhysicalAppliance()
    {
      throw new NotImplementedException(
          "PHYS:need to create the JSON version of this command!");
    }

    public BoolResultDTO UnlockPhysicalAppliance()
    {
      throw new NotImplementedException(
          "PHYS:need to create the JSON version of this command!");
    }

    public BoolResultDTO RemoveFile(string fileName, string path)
    {
      try
      {
        object retVal = ExecuteRaw(PhysicalApplianceMessageDefs.RequestMessageType.PING_AGENT, 0);
        JObject resultObj = JObject.Parse(retVal.ToString());
        string transGuid = resultObj["transactionGuid"].ToString();
        IPhysicalApplianceCommand jsonRemoveFileMessageCommand =
          PhysicalApplianceJsonCommandFactory.CreateDeleteFileCommand(fileName, new Guid(transGuid), path);

        var rtn = ExecuteRaw(jsonRemoveFileMessageCommand.GetJsonMessage(), 0);
        JObject rtnObj = JObject.Parse(rtn.ToString());
        var result = new BoolResultDTO((int)rtnObj["errCode"] == 0);
        return result;
      }
      catch (Exception)
      {
        var result = new BoolResultDTO {Result = false};
        return result;
      }
    }

    public bool UpdatePhysicalApplianceConnectionInfo(
      PhysicalMachineConnectionDTO physicalApplianceConnectionDTO)
    {
        return PhysicalApplianceShellManager.UpdateShell(physicalApplianceConnectionDTO.ID, physicalApplianceConnectionDTO.Host,
          physicalApplianceConnectionDTO.WebServiceCredentials.User, physicalApplianceConnectionDTO.WebServiceCredentials.Password,
          physicalApplianceConnectionDTO.WebServiceCredentials.Port) != null;
    }

    public bool UpdatePhysicalApplianceConnectionInfo(
      Guid id,
      string host,
      string user,
      string password,
      int port)
    {
      return PhysicalApplianceShellManager.UpdateShell(id, host, user, password, port) != null;
    }

    /// <summary>
    /// Gets the Physical Appliance TEMPORARY path.
    /// </summary>
    /// <returns></returns>
    public StringResultDTO GetPhysicalApplianceTempPath()
    {
      throw new NotImplementedException(
        "PHYS:need to create the JSON version of this command!");
    }

    /// <summary>
    /// Gets a temporary file on the physical machine.
    /// </summary>
    /// <returns></returns>
    public StringResultDTO GetPhysicalApplianceTempFilePath()
    {
      throw new NotImplementedException(
        "PHYS:need to create the JSON version of this command!");
    }

    /// <summary>
    /// Gets the Physical Appliance WINDOWS path.
    /// </summary>
    /// <returns></returns>
    public StringResultDTO GetPhysicalApplianceWindowsPath()
    {
      throw new NotImplementedException(
        "PHYS:need to create the JSON version of this command!");
    }

    public StringResultDTO GetPhysicalApplianceInstallPath()
    {
      var result = ResultFactory.CreateStringResult();
      object resultFromAgent = ExecuteRaw(PhysicalApplianceMessageDefs.RequestMessageType.GET_AGENT_INSTALL_PATH, 0);

      if (resultFromAgent != null)
      {
        var connectionResult = resultFromAgent as ConnectionStatusDTO;
        if (connectionResult != null)
          result.ConnectionStatus = connectionResult;

        var jsonResult = resultFromAgent as string;
        if (jsonResult != null)
        {
          JObject getInstallPathResult = JObject.Parse(jsonResult);
          result.Result = (string) getInstallPathResult["installPath"];
        }
      }
       return result;
    }

    public bool CanPhysicalApplianceUninstall()
    {
      return !string.IsNullOrEmpty(GetPhysicalApplianceUninstallPath());
    }

    public string GetPhysicalApplianceUninstallPath()
    {
      string result = "";
      object resultFromAgent =
        ExecuteRaw(PhysicalApplianceMessageDefs.RequestMessageType.GET_UNINSTALLER_PATH, 0);

      if (resultFromAgent != null)
      {
        var jsonResult = resultFromAgent as string;
        if (jsonResult != null)
        {
          JObject getUninstallPath = JObject.Parse(jsonResult);
          result = (string)getUninstallPath["uninstallPath"] ?? "";
        }
      }
      return result;
    }

    public Dictionary<string, string> GetDiskExtentAssociation(out Guid transId)
    {
      var retVal = new Dictionary<string, string>();

      try
      {
        object resultFromAgent = ExecuteRaw(PhysicalApplianceMessageDefs.RequestMessageType.GET_VOLUME_LIST, 0);

        JObject resultObj = JObject.Parse(resultFromAgent.ToString());
        JToken extentList = resultObj["volumeInfo"];
        var volListArr = (JArray)JsonConvert.DeserializeObject(extentList.ToString());
        string transGuid = resultObj["transactionGuid"].ToString();
        for (int i = 0; i < volListArr.Count(); i++)
        {
          IPhysicalApplianceCommand jsonGetDiskListMessageCommand =
            PhysicalApplianceJsonCommandFactory.CreateGetVolumeExtentsCommand(new Guid(transGuid),
            PhysicalApplianceMessageDefs.RequestMessageType.GET_VOLUME_EXTENTS, extentList[i].ToString());

          var objectResult = ExecuteRaw(jsonGetDiskListMessageCommand.GetJsonMessage(), 0);
          JObject veRes = JObject.Parse(objectResult.ToString());
          if (veRes["errCode"].ToString() == "0")
          {
            string volList = veRes["extentList"].ToString();
            var extentListArr = (JArray)JsonConvert.DeserializeObject(volList);
            JObject aVol = JObject.Parse(extentListArr[0].ToString());

            retVal.Add(extentList[i].ToString(), aVol["diskNumber"].ToString());
          }
        }

        transId = new Guid(transGuid);
        return retVal;
      }
      catch (Exception)
      {
        transId = Guid.Empty;
        return null;
      }
    }
		
		public Dictionary<int, DiskInformation> GetFullDiskInfo()
		{
			var retVal = new Dictionary<int, DiskInformation>();

			var diskListResult = GetPhysicalApplianceDiskList();
			var diskList = diskListResult.Result as JObject;
			if (diskList == null)
				return null;

			var diskListListing = diskList["diskList"];
			if (diskListListing != null)
			{
				foreach (var disk in diskListListing)
				{
					DiskInformation result = new DiskInformation()
					{
						Name = (string)disk["diskName"],
						Number = (int)disk["diskNumber"],
            CapacityInKb = (long.Parse((string)disk["diskSize"]))>>10,
						PartitionType = (int)disk["diskPartitionType"],
						DiskId = PAMessageUtil.CreateGuidFromDiskId((string)disk["diskSignature"]),
						Type = ((string)disk["diskBusType"]).Trim(),
						ProductId = ((string)disk["diskProductId"]).Trim(),
						VendorId = ((string)disk["diskVendorId"]).Trim()
					};

					StringBuilder sb = new StringBuilder();
					if (!string.IsNullOrEmpty(result.VendorId))
					{
						sb.Append(result.VendorId);
					}

					if (!string.IsNullOrEmpty(result.ProductId))
					{
						if (sb.Length > 0)
						{
							sb.AppendFormat(" {0}", result.ProductId);
						}
						else
						{
							sb.Append(result.ProductId);
						}
					}

					if (!string.IsNullOrEmpty(result.Type))
					{
						if (sb.Length > 0)
						{
							sb.AppendFormat(" {0}", result.Type);
						}
						else
						{
							sb.Append(result.Type);
						}
					}

					result.FriendlyName = sb.ToString();

					retVal.Add(result.Number, result);
				}
			}

			//Now get volume list and extent information
			try
			{
				object resultFromAgent = ExecuteRaw(PhysicalApplianceMessageDefs.RequestMessageType.GET_VOLUME_LIST, 0);

				JObject resultObj = JObject.Parse(resultFromAgent.ToString());
				JToken extentList = resultObj["volumeInfo"];
				var volListArr = (JArray)extentList;

				foreach (var volArr in volListArr)
				{
					IPhysicalApplianceCommand jsonGetDiskListMessageCommand =
						PhysicalApplianceJsonCommandFactory.CreateGetVolumeExtentsCommand(GetShell().EventId, 
						PhysicalApplianceMessageDefs.RequestMessageType.GET_VOLUME_EXTENTS, volArr["volumeName"].ToString());

					var objectResult = ExecuteRaw(jsonGetDiskListMessageCommand.GetJsonMessage(), 0);
					JObject veRes = JObject.Parse(objectResult.ToString());
					if (veRes["errCode"].ToString() == "0")
					{
						JArray extentListArr = (JArray)veRes["extentList"];

						foreach (var extentArr in extentListArr)
						{
							var disknum = (int)extentArr["diskNumber"];
							var diskOffset = extentArr["diskOffset"].ToString();
							var extentSize = extentArr["extentSize"].ToString();

							DiskInformation diskInfo;
							if (retVal.TryGetValue(disknum, out diskInfo))
							{
								string volName = volArr["volumeName"].ToString();
								string volMounts = volArr["volumeMountNames"].ToString();
								var volume = diskInfo.Volumes.FirstOrDefault(vol => vol.Name == volName);
								if (volume == null)
								{
									//Volume doesn't exist yet.  create it and add it to the disk. Also
									//add the extent here.
									volume = new DiskInformation.Volume()
									{
										Name = volName,
										Mounts = volMounts
									};

									var extent = new DiskInformation.Extent()
									{
										Offset = long.Parse(diskOffset),
										Size = long.Parse(extentSize)
									};

									volume.Extents.Add(extent);

									//Add volume to disk
									diskInfo.Volumes.Add(volume);

									//Add the mountname(s) to the friendly name.
									if (!string.IsNullOrEmpty(volume.Mounts))
									{
										diskInfo.FriendlyName = string.Format("{0} {1}", volume.Mounts, diskInfo.FriendlyName);
									}
								}
								else
								{
									var extent = new DiskInformation.Extent()
									{
										Offset = long.Parse(diskOffset),
										Size = long.Parse(extentSize)
									};

									//Volume already exists, just add the extent
									volume.Extents.Add(extent);
								}
							}
							else
							{
								//We didn't find a disk matching the extent.  We shouldn't get here,
								//but if we do create one.
								diskInfo = new DiskInformation()
								{
									Number = disknum
								};

								retVal.Add(disknum, diskInfo);
							}
						}
					}
				}
				return retVal;
			}
			catch (Exception e)
			{
				Console.Out.WriteLine("Exception:" + e.Message);
				return null;
			}
		}

		/// <summary>
		/// Creates the volume info file on the target.  If successful, will return the file path.
		/// If unsuccessful, will return string.Empty.
		/// </summary>
		/// <param name="disk">Disk information to write.</param>
		/// <param name="snapResults">Snap shot results.</param>
		/// <returns>The file name on the target.</returns>
		public string CreateVolumeInfoFileOnTarget(DiskInformation disk, Dictionary<string, string> snapResults)
		{
			var contents = new List<string>();
			var entryCount = 0;
			foreach (var result in snapResults)
			{
				var volume = disk.Volumes.FirstOrDefault(vol => vol.Name == result.Key);
				if (volume != null)
				{
					//One extent per volume for vlsd files.  *Currently*
					contents.Add(string.Format("PATH {0}", result.Value));
					contents.Add(string.Format("OFFSET {0}", volume.Extents[0].Offset));
					var size = volume.Extents.Sum(extent => extent.Size);
					contents.Add(string.Format("SIZE {0}", size));
					entryCount++;
				}
			}

			if (entryCount != 0)
			{
				contents.Add(string.Format("COUNT {0}", entryCount));

				//First create the Disk.vls file.  Just create it in the BET Remote Files just like 
				//we do with the vdconfig batch files.
				string betRelativePath = Path.Combine(GetBetRemotePath(), "vzbin");

				if (string.IsNullOrEmpty(this.AgentInstallDir))
				{
					var result = this.GetPhysicalApplianceInstallPath();
					if (result.HadError)
						throw new Exception(result.ConnectionStatus.Message);
					this.AgentInstallDir = PAMessageUtil.GetUNCPath(result.Result, this.Host);
				}

				var installDir = Path.Combine(this.AgentInstallDir, betRelativePath);

				var path = Path.Combine(installDir, string.Format("Disk{0}.vls", disk.Number));

				RemoteFileStream.WriteToRemoteLocationDefault(Username, Domainname, Password, Host, contents, path);

				Logger.Get().WriteDebug("Writing Disk{0}.vls content:\r\n{1}", disk.Number, String.Join("\r\n", contents.ToArray()));

				return path;
			}

			return string.Empty; //No snapshot results found or snapshot results don't match any disk volumes
		}

		/// <summary>
		/// Pings the target client.
		/// </summary>
		/// <returns>True if the target responds as the physical appliance.</returns>
		public bool PingTargetClient()
		{
			object retVal = ExecuteRaw(PhysicalApplianceMessageDefs.RequestMessageType.PING_AGENT, 10);
			var jsonResult = retVal as string;
			if(string.IsNullOrEmpty(jsonResult))
				return false;

			JObject resultObj = JObject.Parse(jsonResult);
			int responseType = (int)resultObj["messageType"];
			return (int) PhysicalApplianceMessageDefs.ResponseMessageType.PONG_MANAGER == responseType;
		}

		#endregion
	}
}
