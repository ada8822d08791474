/*
 * Runs commands against a remote Windows machine to install, query, configure and uninstall a
 * client agent, reaching it through the admin$ share, WMI and the remote registry. The
 * constructors split a backslash user name into domain and user, and for installs they also build
 * the installer switch string. ExecuteCommand is the single entry point: it first maps the admin$
 * temp share for install, port and connection commands, then impersonates the stored credentials
 * and dispatches to a private handler. Handlers open a fresh WMI scope on each call with the same
 * stored credentials. The install and uninstall handlers poll Win32_Process until the launched
 * process exits, times out or is terminated after cancellation.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.Security.Principal;
using System.Text;
using System.Threading;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Win32;
using Zalvitec.ixleVan.Localization.Properties;
using System.IO;

namespace Zalvitec.ixleVan.Service.Services
{
	public class PhysicalClientService
	{
		/// <summary>
		/// Set by OnCommandCancel and read by the polling loops through CommandHasBeenCanceled,
		/// both under _cancelLock; nothing in this class sets it back to false.
		/// </summary>
		private bool _cancel;
		private int _port;
		private readonly Object _cancelLock = new Object();
		/// <summary>
		/// Matched as a suffix of ExecutablePath in ServiceExe's Win32_Process query, so any
		/// running process whose path ends with this name counts.
		/// </summary>
		private string serviceExe = "PhysicalAppliance.Service.exe";
		/// <summary>
		/// Fallback uninstaller, joined to the running service's folder when the registry gives no
		/// UninstallString.
		/// </summary>
		private string uninstallerExeName = "ixleVanPhysicalClient_Uninstaller.exe";
		private string _username =string.Empty;
		private string _password =string.Empty;
		/// <summary>
		/// Result of HostResolver.RetrieveFirstIpAddressFound for the DTO host; it is used as the
		/// machine name in every UNC and WMI path.
		/// </summary>
		private string _clientAddress = string.Empty;
		private string _user = string.Empty;
		private string _domain = string.Empty;
		private string _sourcePath = string.Empty;
		/// <summary>
		/// Installer switches built by the three-argument constructor; with the one-argument
		/// constructor this stays empty.
		/// </summary>
		private string _commandAgruments = string.Empty;
		/// <summary>
		/// When false, InstallService neither copies nor deletes the installer and expects it to be
		/// in the remote temp share already.
		/// </summary>
		private bool _copyToTarget = true;

		/// <summary>
		/// A name such as "CORP\svc" gives _domain "CORP" and _user "svc". A name without a
		/// backslash leaves _domain empty and _user the whole name. With more than one backslash,
		/// only the first two pieces are kept.
		/// </summary>
		public PhysicalClientService(WebServiceConnectionDTO webServiceDTO)
		{
			_username = webServiceDTO.WebServiceCredentials.User;
			_password = webServiceDTO.WebServiceCredentials.Password;

			_clientAddress = HostResolver.RetrieveFirstIpAddressFound(webServiceDTO.Host);
			_user = _username;
			string[] split = _username.Split('\\');
			if (split.Length > 1)
			{
				_domain = split[0];
				_user = split[1];
			}

			_port = webServiceDTO.WebServiceCredentials.Port;
		}

		/// <summary>
		/// Chains to the base constructor first, so _domain and _user are already split when the
		/// switches are built. For installPath "C:/x", Replace gives "C:\/x". The password, port
		/// and user are quoted as they are, and /DOMAIN is added only when a domain was present.
		/// </summary>
		public PhysicalClientService(WebServiceConnectionDTO webServiceDTO, string installPath, bool copyToTarget) : this(webServiceDTO)
		{
			_copyToTarget = copyToTarget;
			_sourcePath = @".\vRangerPhysicalClient.exe";
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat(" /INSTALL_DIR=\"{0}\"", installPath.Replace("/", "\\/"));
			sb.AppendFormat(" /PASSWORD=\"{0}\"", _password);
			sb.AppendFormat(" /PORT=\"{0}\"", webServiceDTO.WebServiceCredentials.Port.ToString());
			if (_domain.Length > 0)
			{
				 sb.AppendFormat(" /DOMAIN=\"{0}\"", _domain);
			}
			sb.AppendFormat(@" /USERNAME=""{0}""", _user);
			_commandAgruments = sb.ToString();

		}

		private string AdminShareDir()
		{
			string shareName = @"\\{0}\admin$\temp";
			return string.Format(shareName, _clientAddress);
		}

		/// <summary>
		/// Returns the handler's result boxed as object: a bool for most commands, a string for
		/// GetServicePath, OSVersion and OSDescription, and null for a command type the switch
		/// doesn't list. A handler's exception propagates after impersonation is undone, so
		/// LeaveMethod is then not logged.
		/// </summary>
		public Object ExecuteCommand(PhysicalCommandType commandType)
		{
			Object ret = null;
			string eventName = string.Format("~PhysicalClientService.ExecuteCommand.{0}", commandType.ToString());
            Logger.Get().EnterMethod(eventName);
			string cmdDir = AdminShareDir();
			string resDir = cmdDir;
			// Swaps the host in the share path for a resolved IP; any exception is swallowed and
			// resDir keeps the original path.
			try
			{
				Uri uri = new Uri(resDir);
				string hostName = uri.Host;
				string ip = HostResolver.RetrieveFirstIpAddressFound(hostName);
				resDir = resDir.Replace(hostName, ip);
			}
			catch (Exception)
			{
			}
			// Only these three command types try to map the share; other commands go straight to
			// impersonation. A nonzero result from the mapping is not reported, and execution
			// carries on.
			switch (commandType)
			{
				case PhysicalCommandType.AddConnection:
				case PhysicalCommandType.SetPhysicalPort:
				case PhysicalCommandType.InstallService:
				// Attempt to create a connection
					Library.NetResource netResource = new Library.NetResource(
					                                          Library.ResourceScope.CONNECTED,
					                                          Library.ResourceType.DISK,
					                                          Library.ResourceDisplayType.GENERIC,
					                                          Library.ResourceUsage.CONNECTABLE,
					                                          null,
					                                          resDir,
					                                          null,
					                                          null);
					int result = Library.WNetAddConnection2(ref netResource, _password,_username, 0);
					if (result == 0)
					{
						try
						{
							// Built with cmdDir, which still holds the client address rather than
							// resDir, and disposed at once; a failure is logged and ignored.
							using (UNCAccess access = new UNCAccess(cmdDir, _username,_password))
							{
								;
							}
						}
						catch (Exception e)
						{
							Zalvitec.Logging.Logger.Get().WriteError("Error setting UNCAccess credentials: {0}", e.Message);
							Zalvitec.Logging.Logger.Get().WriteError(e);
						}
					}
					break;
			}
			WindowsImpersonationContext wc = null;
			IntPtr login = IntPtr.Zero;

			// LOGON32_LOGON_NEW_CREDENTIALS keeps the local identity but uses the given
			// credentials for outbound network access, so the UNC and file calls below
			// authenticate as the remote user. With no domain, the client address is passed as the
			// domain. If logon fails, the commands run under the current identity.
			if (Library.LogonUser(_user,
			                      _domain.Length > 0 ? _domain : _clientAddress,
			                      _password,
			                      Library.LOGON32_LOGON_NEW_CREDENTIALS,
			                      Library.LOGON32_PROVIDER_DEFAULT, ref login) != 0)
			{
				if (login != IntPtr.Zero)
				{
					WindowsIdentity wi = new WindowsIdentity(login);
					wc = wi.Impersonate();
				}
			}
			try
			{
				switch (commandType)
				{
					case PhysicalCommandType.InstallService:
						ret = InstallService();
						break;
					case PhysicalCommandType.IsServiceInstalled:
						ret = IsServiceInstalled();
						break;
					case PhysicalCommandType.IsServiceStarted:
						ret = IsServiceStarted();
						break;
					case PhysicalCommandType.UninstallService:
						ret = UninstallService();
						break;
					case PhysicalCommandType.GetServicePath:
						ret = GetPhysicalServiceInstallPath();
						break;
					case PhysicalCommandType.CanUninstall:
						ret = CanGetUninstallPath();
						break;
					case PhysicalCommandType.OSVersion:
						ret = GetOSVersion();
						break;
					case PhysicalCommandType.IsOSSupported:
						ret = IsOSSuported();
						break;
					case PhysicalCommandType.OSDescription:
						ret = GetOSDescription();
						break;
					case PhysicalCommandType.SetPhysicalPort:
						ret = SetListenPort();
						break;
					case PhysicalCommandType.StartPhysicalService:
						ret = StartService();
						break;
                    // Only the share mapping above is done; the result is true whatever
                    // WNetAddConnection2 returned.
                    case PhysicalCommandType.AddConnection:
                        ret = true;
                        break;
					case PhysicalCommandType.CanGetWMIConnection:
						ret = CanGetWMIConnection();
						break;
				}
			} finally
			{
				// Impersonation is undone before the token handle is closed, and both steps run
				// even when a handler throws.
				if (wc != null)
				{
					wc.Undo();
				}
				if (login != IntPtr.Zero)
				{
					try
					{
						Library.CloseHandle(login);
					}
					catch (Exception e)
					{
						Logger.Get().WriteError("Error releasing login impersonation handle: {0}", e.Message);
						Logger.Get().WriteError(e);
					}
				}
			}
            Logger.Get().LeaveMethod(eventName);
			return ret;
		}

		/// <summary>
		/// Event-handler-shaped setter for the cancel flag. Each polling loop checks the flag on
		/// its next pass and, once it is set, terminates the remote process it is waiting on.
		/// </summary>
		private void OnCommandCancel(object sender, EventArgs e)
		{
			try
			{
				lock (_cancelLock)
				{
					_cancel = true;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reads _cancel under the same lock the setter takes.
		/// </summary>
		private Boolean CommandHasBeenCanceled()
		{
			bool result;

			lock (_cancelLock)
			{
				result = _cancel;
			}

			return result;
		}

		/// <summary>
		/// Returns the ExecutablePath of the first running remote process whose path ends with
		/// serviceExe, or an empty string when none is running; an installed but stopped service is
		/// not found this way.
		/// </summary>
		private string ServiceExe()
		{
			string path = string.Empty;
			ManagementScope wmiConnection = GetWMIScope(string.Format(@"\\{0}\root\cimv2", _clientAddress));
			SelectQuery query = new SelectQuery(string.Format("SELECT * FROM Win32_Process WHERE ExecutablePath LIKE '%{0}'", serviceExe));

			using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiConnection, query))
			using (ManagementObjectCollection retCollection = searcher.Get())
				if (retCollection.Count > 0)
				{ 
					foreach (ManagementObject retObject in retCollection)
					{
						path = (string) retObject["ExecutablePath"];
						break;
					}
				}
			return path;
		}

		/// <summary>
		/// Folder of the running service executable, or empty when ServiceExe found none.
		/// </summary>
		private string ServicePath()
		{
			string path = ServiceExe();
				
			if (path != string.Empty)
			{
				path = System.IO.Path.GetDirectoryName(path);
			}
			return path;
		}

		private string GetUNCPath(string path)
		{
			return GetUNCPath(path, _clientAddress);
		}

		private string GetUNCPath(string path, string domain)
		{
			string newPath = path;
			if (path != string.Empty && !isUNC(path))
			{
				string[] s = { System.IO.Path.DirectorySeparatorChar.ToString() };
				newPath = string.Format(@"{0}{1}{2}", s[0], s[0], domain);
				string drive = System.IO.Path.GetPathRoot(path);
				if (string.IsNullOrEmpty(drive))
				{
					newPath = System.IO.Path.Combine(newPath, path);
				}
				else if (drive == s[0])
				{
					newPath = System.IO.Path.Combine(newPath, path);
				}
				else
				{
					//replace : with $
					newPath = System.IO.Path.Combine(newPath, string.Format("{0}$", drive.Substring(0,1)));
					newPath = System.IO.Path.Combine(newPath, path.Substring(drive.Length));
				}
			}
			return newPath;
		}

		/// <summary>
		/// Uri.TryCreate accepts "\\host\share" as an absolute file URI with IsUnc true. Drive
		/// paths give false, and strings that aren't absolute URIs count as non-UNC.
		/// </summary>
		private bool isUNC(string path)
		{
			bool ret = false;
			if (path != string.Empty)
			{
				Uri result = null;
				if (Uri.TryCreate(path, UriKind.Absolute, out result))
				{
					ret = result.IsUnc;
				}
			}
			return ret;
		}

		/// <summary>
		/// Prefers the registry UninstallString; otherwise it uses uninstallerExeName in the
		/// running service's folder. If neither is found, nothing runs and false is returned. The
		/// launched uninstaller is polled once a second for up to 60 seconds, and ret becomes true
		/// once that wait ends, whether the process exited or time ran out.
		/// </summary>
		private bool UninstallService()
		{
			bool ret = false;

			string serviceUninstallPath = GetPhysicalServiceUninstallPath();

			if (String.IsNullOrEmpty(serviceUninstallPath))
			{
				serviceUninstallPath = ServicePath();
				if (serviceUninstallPath != string.Empty)
				{
					serviceUninstallPath = System.IO.Path.Combine(serviceUninstallPath, uninstallerExeName);
				}
			}

			if (!String.IsNullOrEmpty(serviceUninstallPath))
			{
				ManagementScope wmiConnection = GetWMIScope(string.Format(@"\\{0}\root\cimv2", _clientAddress));

				//create a process to run the uninstaller
				string commandLine = "";
				uint procId = 0;
				using (ManagementClass processClass = new ManagementClass(wmiConnection, new ManagementPath("Win32_Process"), new ObjectGetOptions()))
				using (ManagementBaseObject methodParams = processClass.GetMethodParameters("Create"))
				{
					// The UninstallString is used whole as the command line, so any arguments it
					// carries are kept.
					commandLine = serviceUninstallPath;
					methodParams["CommandLine"] = commandLine; 
				
					using (ManagementBaseObject retVal = processClass.InvokeMethod("Create", methodParams, null))
					{
						// Win32_Process.Create reports failure in returnValue rather than by
						// throwing; a nonzero code is logged under its enum name and raised as an
						// exception.
						if ((uint) retVal["returnValue"] != (uint) WMICreateReturnValue.SuccessfulCompletion)
						{
							string msg = String.Format("{0}: {1}", ixleVanCommonStrings.AgentUninstallerReturnedError, ((WMICreateReturnValue) ((uint)retVal["returnValue"])).ToString());
							Logger.Get().WriteError(msg);
							throw new Exception (msg);
						}

						procId = (uint) retVal["processId"];

						//lets wait for the process, or if canceled, kill it
						SelectQuery query = new SelectQuery(string.Format("SELECT * FROM Win32_Process WHERE ProcessId = {0} AND CommandLine = '{1}'", procId, commandLine.Replace(@"\",@"\\").Replace("'", @"\'")));
						using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiConnection, query))
						{
							Stopwatch sw = Stopwatch.StartNew();
							while (sw.ElapsedMilliseconds < 60000)
							{
								using (ManagementObjectCollection retCollection = searcher.Get())
								{
									if (retCollection.Count < 1)
									{
										//process has exited
										break;
									}

									// Once cancelled, each pass terminates the process, and the
									// loop keeps waiting until it is gone from the query.
									if (CommandHasBeenCanceled())
									{
										foreach (ManagementObject retObject in retCollection)
										{
											//stop the process
											retObject.InvokeMethod("Terminate", null);
											break;
										}
									}
								}
								Thread.Sleep(1000);
							}
							sw.Stop();
							ret = true;
						}

						//uninstall process has exited, lets wait for another process named "Au_.exe" which is the actual service uninstaller

						//lets wait for the process, or if canceled, kill it
						if (ret)
						{
							// The second phase waits for a process named Au_.exe. Polling starts
							// every 100 ms so a short-lived process is not missed, slows to 1 s
							// once the process is seen, and stops when it disappears after being
							// seen; if it never appears, the loop runs the full 60 seconds.
							Stopwatch sw = Stopwatch.StartNew();
							int pollingTime = 100;
							bool sawProcess = false;
							query = new SelectQuery(string.Format("SELECT * FROM Win32_Process WHERE Name = '{0}'", "Au_.exe"));
							using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiConnection, query))
							{
								while (sw.ElapsedMilliseconds < 60000)
								{
									using (ManagementObjectCollection retCollection = searcher.Get())
									{
										if (retCollection.Count > 0)
										{
											sawProcess = true;
											pollingTime = 1000;
										}
										else
										{
											if(sawProcess)
											{
												//Service was uninstalled
												break;
											}
										}

										if (CommandHasBeenCanceled())
										{
											foreach (ManagementObject retObject in retCollection)
											{
												//stop the process
												retObject.InvokeMethod("Terminate", null);
												break;
											}
										}
									}
									Thread.Sleep(pollingTime);
								}
								sw.Stop();
							}
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Returns the Caption of the first Win32_OperatingSystem instance that has a nonempty one,
		/// or an empty string.
		/// </summary>
		private string GetOSDescription()
		{
			string version = "";

			ManagementScope wmiConnection = GetWMIScope(string.Format(@"\\{0}\root\cimv2", _clientAddress));
			SelectQuery query = new SelectQuery("SELECT * FROM  Win32_OperatingSystem");

			using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiConnection, query))
			{
				foreach (ManagementObject retObject in searcher.Get())
				{
					version = retObject.GetPropertyValue("Caption").ToString();
					if (!String.IsNullOrEmpty(version))
					{
						break;
					}
				}
			}

			return version;
		}

		/// <summary>
		/// True only for versions strictly above 5.1.2600, so that exact build, anything older, and
		/// the 0.0 default from a failed read are all rejected.
		/// </summary>
		private bool IsOSSuported()
		{
			//Windows XP
			return GetOSVersionNumber() > new Version("5.1.2600");
		}

		/// <summary>
		/// Parses the WMI Version string, for example "6.1.7601", into a Version. Unparsable values
		/// are ignored, and 0.0 (new Version()) is returned when no instance gives a parsable one.
		/// </summary>
		private Version GetOSVersionNumber()
		{
			Version version = new Version();

			ManagementScope wmiConnection = GetWMIScope(string.Format(@"\\{0}\root\cimv2", _clientAddress));
			SelectQuery query = new SelectQuery("SELECT * FROM  Win32_OperatingSystem");

			using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiConnection, query))
			{
				foreach (ManagementObject retObject in searcher.Get())
				{
					try
					{
						version = new Version(retObject.GetPropertyValue("Version").ToString());
					}
					catch {} //suppress version error
					if (version != new Version())
					{
						break;
					}
				}
			}
			return version;
		}

		/// <summary>
		/// Maps the parsed version's ToString form to a short label by exact match, for example
		/// "6.1.7601" to "7.SP1". Any version not in the table yields an empty string.
		/// </summary>
		private string GetOSVersion()
		{
			string sVersion = "";
			switch (GetOSVersionNumber().ToString())
			{
				case "1.04" :
					sVersion = "1.0";
					break;
				case "2.11":
					sVersion = "2.0";
					break;
				case "3":
					sVersion = "3.0";
					break;
				case "3.10.528" :
					sVersion = "3.1";
					break;
				case "3.11" :
					sVersion = "3.11";
					break;
				case "3.5.807" :
					sVersion = "3.5";
					break;
				case "3.51.1057" :
					sVersion = "3.51";
					break;
				case "4.0.950" :
					sVersion = "95";
					break;
				case "4.0.1381" :
					sVersion = "4.0";
					break;
				case "4.1.1998" :
					sVersion = "98";
					break;
				case "4.1.2222" :
					sVersion = "98.SE";
					break;
				case "4.90.3000" :
					sVersion = "Me";
					break;
				case "5.0.2195" :
					sVersion = "2000";
					break;
				case "5.1.2600":
					sVersion = "XP";
					break;
				case "5.2.3790" :
					sVersion = "2003";
					break;
				case "6.0.6000" :
					sVersion = "Vista";
					break;
				case "6.0.6002" :
					sVersion = "2008";
					break;
				case "6.1.7600" :
					sVersion = "7";
					break;
				case "6.1.7601" :
					sVersion = "7.SP1";
					break;
				case "6.2.9200" :
					sVersion = "8";
					break;
			}
			return sVersion;
		}

		/// <summary>
		/// Copies the installer into the remote admin$ temp folder, overwriting any file already
		/// there, then launches it through Win32_Process.Create with the constructor's switches. It
		/// polls once a second for up to 120 seconds, and ret is true after the wait ends, whether
		/// by exit or timeout; only a launch failure throws. The finally block deletes the copy
		/// whenever this method made one, even if the launch threw.
		/// </summary>
		private Boolean InstallService()
		{
			bool ret = false;

			string path = String.Format(@"{0}\{1}", AdminShareDir(), System.IO.Path.GetFileName(_sourcePath));

			if (_copyToTarget)
			{
				File.Copy(_sourcePath, path, true);
			}

			try
			{
				ManagementScope wmiConnection = GetWMIScope(string.Format(@"\\{0}\root\cimv2", _clientAddress));
				
				//create a process to run the installer
				string commandLine = "";
				uint procId = 0;
				using (ManagementClass processClass = new ManagementClass(wmiConnection, new ManagementPath("Win32_Process"), new ObjectGetOptions()))
				using (ManagementBaseObject methodParams = processClass.GetMethodParameters("Create"))
				{
					// The command line is the UNC path of the copied file followed by the switch
					// string.
					commandLine = string.Format("{0} {1}", path, _commandAgruments);
					methodParams["CommandLine"] = commandLine; 
				
					using (ManagementBaseObject retVal = processClass.InvokeMethod("Create", methodParams, null))
					{
						if ((uint) retVal["returnValue"] != (uint) WMICreateReturnValue.SuccessfulCompletion)
						{
							string msg = String.Format("{0}: {1}", ixleVanCommonStrings.AgentInstallerReturnedError, ((WMICreateReturnValue) ((uint)retVal["returnValue"])).ToString());
							Logger.Get().WriteError(msg);
							throw new Exception (msg);
						}

						procId = (uint) retVal["processId"];

						//lets wait for the process, or if canceled, kill it
						SelectQuery query = new SelectQuery(string.Format("SELECT * FROM Win32_Process WHERE ProcessId = {0} AND CommandLine = '{1}'", procId, commandLine.Replace(@"\",@"\\").Replace("'", @"\'")));
						using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiConnection, query))
						{
							Stopwatch sw = Stopwatch.StartNew();
							while (sw.ElapsedMilliseconds < 120000)
							{
								using (ManagementObjectCollection retCollection = searcher.Get())
								{
									if (retCollection.Count < 1)
									{
										//process has exited
										break;
									}

									if (CommandHasBeenCanceled())
									{
										foreach (ManagementObject retObject in retCollection)
										{
											//stop the process
											retObject.InvokeMethod("Terminate", null);
											break;
										}
									}
								}
								Thread.Sleep(1000);
							}
							sw.Stop();
							ret = true;
						}
					}
				}
			}
			finally
			{
				if (_copyToTarget)
				{
					try
					{
						File.Delete(path);
					}
					catch (Exception e)
					{
						Logger.Get().WriteError(String.Format("Failed to remove agent installer file: {0}", path));
						Logger.Get().WriteError("Error message: {0}", e.Message);
						Logger.Get().WriteError(e);
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Installed means the App Paths InstallPath value exists in either registry view; the
		/// service does not need to be running.
		/// </summary>
		private Boolean IsServiceInstalled()
		{
			return !String.IsNullOrEmpty(GetPhysicalServiceInstallPath());
		}
		/// <summary>
		/// Works like IsServiceInstalled but reads UninstallString, and any WMI or registry error
		/// is logged and reported as false instead of thrown.
		/// </summary>
		private Boolean CanGetUninstallPath()
		{
			bool ret = false;
			try
			{
				ret = !String.IsNullOrEmpty(GetPhysicalServiceUninstallPath());
			}
			catch (Exception e)
			{
				Logger.Get().WriteError("Error getting uninstall path from {0}: {1}", _clientAddress, e.Message);
				Logger.Get().WriteError(e);
			}
			return ret;
		}

		private string GetPhysicalServiceInstallPath()
		{
			return ReadRegistryKey(RegHive.HKEY_LOCAL_MACHINE, @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\ixleVanPhysicalClient", "InstallPath");
		}
		
		private string GetPhysicalServiceUninstallPath()
		{
			return ReadRegistryKey(RegHive.HKEY_LOCAL_MACHINE, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\ixleVanPhysicalClient", "UninstallString");
		}

		/// <summary>
		/// Subset of Win32_Process.Create return codes, used to name failures in log and exception
		/// messages.
		/// </summary>
		private enum WMICreateReturnValue
		{
			SuccessfulCompletion = 0,
			AccessDenied = 2,
			InsufficientPrivilege = 3,
			UnknownFailure = 8,
			PathNotFound = 9,
			InvalidParameter = 21
		}

		//see http://msdn.microsoft.com/en-us/library/windows/desktop/aa393664(v=vs.85).aspx
		//and http://msdn.microsoft.com/en-us/library/windows/desktop/ms724884%28v=vs.85%29.aspx
		private enum RegHive: uint
		{
			/// <summary>
			/// Predefined registry root handle values that StdRegProv expects for hDefKey.
			/// </summary>
			HKEY_CLASSES_ROOT = 0x80000000,
			HKEY_CURRENT_USER = 0x80000001,
			HKEY_LOCAL_MACHINE = 0x80000002,
			HKEY_USERS = 0x80000003,
			HKEY_CURRENT_CONFIG = 0x80000005
		}

		/// <summary>
		/// Reads a string value through StdRegProv in root\default, first from the 32-bit registry
		/// view and then, if that gave nothing, from the 64-bit view. __ProviderArchitecture
		/// selects the view, and __RequiredArchitecture makes the provider keep to it. Returns
		/// empty when the value is missing from both views.
		/// </summary>
		private string ReadRegistryKey(RegHive hDefKey, string sSubKeyName, string sValueName)
		{
			string sRet = string.Empty;

			ManagementScope mgmtScope = GetWMIScope(string.Format(@"\\{0}\root\default", _clientAddress));

			//resolve for 32bit OS vs 64bit
			mgmtScope.Options.Context.Add("__ProviderArchitecture", 32);
			mgmtScope.Options.Context.Add("__RequiredArchitecture", true);
			using (ManagementClass classRegProv = new ManagementClass(mgmtScope, new ManagementPath("StdRegProv"), new ObjectGetOptions()))
			using (ManagementBaseObject classMethodParams = classRegProv.GetMethodParameters("GetStringValue"))
			{
				classMethodParams["hDefKey"] = hDefKey;
				classMethodParams["sSubKeyName"] = sSubKeyName;
				classMethodParams["sValueName"] = sValueName;

				using (ManagementBaseObject classMethodResult = classRegProv.InvokeMethod("GetStringValue", classMethodParams, null))
				{
					// A ReturnValue of 0 means success; otherwise sRet stays empty and the 64-bit
					// pass runs.
					if (Convert.ToUInt32(classMethodResult["ReturnValue"]) == 0)
					{
						sRet = classMethodResult["sValue"].ToString();
					}
				}
			}
			if (string.IsNullOrEmpty(sRet))
			{
				//try 64bit OS
				mgmtScope.Options.Context.Add("__ProviderArchitecture", 64);
				using (ManagementClass classRegProv = new ManagementClass(mgmtScope, new ManagementPath("StdRegProv"), new ObjectGetOptions()))
				using (ManagementBaseObject classMethodParams = classRegProv.GetMethodParameters("GetStringValue"))
				{
					classMethodParams["hDefKey"] = hDefKey;
					classMethodParams["sSubKeyName"] = sSubKeyName;
					classMethodParams["sValueName"] = sValueName;

					using (ManagementBaseObject classMethodResult = classRegProv.InvokeMethod("GetStringValue", classMethodParams, null))
					{
						if (Convert.ToUInt32(classMethodResult["ReturnValue"]) == 0)
						{
							sRet = classMethodResult["sValue"].ToString();
						}
					}
				}
			}

			return sRet;
		}

		private bool SetListenPort()
		{
			return SetConfigFile("port", _port);
		}

		/// <summary>
		/// Stops the service if it is running, rewrites one line of serviceconfig.txt in the
		/// install folder, then starts the service again. A missing file or a missing key line
		/// changes nothing, and the method returns true whenever it doesn't throw.
		/// </summary>
		private bool SetConfigFile(string key, object val)
		{
			bool wasRunning = IsServiceStarted();
			if (wasRunning)
			{
				StopService();
			}
			string configFile = System.IO.Path.Combine(GetPhysicalServiceInstallPath(), "serviceconfig.txt");
			// File access goes through the admin drive share, so the remote local path is
			// reachable from here under the impersonated credentials.
			configFile = GetUNCPath(configFile);
			if (System.IO.File.Exists(configFile))
			{
				string[] lines = System.IO.File.ReadAllLines(configFile);
				for (int i = 0; i < lines.Length; i++)
				{
					// The prefix match ignores case and only the first match is replaced, for
					// example "Port=8081" becomes "port=9000"; the key is written in the casing
					// passed in.
					if (lines[i].ToLower().StartsWith(key.ToLower()))
					{
						lines[i] = string.Format("{0}={1}", key, (val).ToString());
						break;
					}
				}
				System.IO.File.WriteAllLines(configFile, lines);
			}

			if (wasRunning)
			{
				StartService();
			}
			return true;
		}

		/// <summary>
		/// Reads Started from the named Win32_Service; returns false when no such service exists.
		/// </summary>
		private bool IsServiceStarted()
		{
			bool started = false;

			ManagementScope wmiConnection = GetWMIScope(string.Format(@"\\{0}\root\cimv2", _clientAddress));
			SelectQuery query = new SelectQuery(string.Format("SELECT * FROM  Win32_Service WHERE Name='{0}'", "Quest Physical Client Service"));

			using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiConnection, query))
			{
				foreach (ManagementObject retObject in searcher.Get())
				{
					started =  (bool) retObject.GetPropertyValue("Started");
					break;
				}
			}

			return started;
		}

		/// <summary>
		/// Calls a Win32_Service method on the first matching service and returns its ReturnValue.
		/// It returns -1 when the service isn't found or the ReturnValue can't be converted, and
		/// StartService and StopService treat only 0 as success.
		/// </summary>
		private int InvokeServiceMethod(string method)
		{
			int ret = -1;
			ManagementScope wmiConnection = GetWMIScope(string.Format(@"\\{0}\root\cimv2", _clientAddress));
			SelectQuery query = new SelectQuery(string.Format("SELECT * FROM  Win32_Service WHERE Name='{0}'", "Quest Physical Client Service"));

			using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiConnection, query))
			{
			    foreach (ManagementObject retObject in searcher.Get())
				{
				    using (ManagementBaseObject InvokeResult = retObject.InvokeMethod(method, null, null))
				    { 
                        try
					    {
						    ret = Convert.ToInt32(InvokeResult["ReturnValue"]);
                            break;
					    }
					    catch
					    {
						    break;
					    }
				    }
				}
			}
			return ret;
		}

		private bool StartService()
		{
			return InvokeServiceMethod("StartService") == 0;
		}

		private bool StopService()
		{
			return InvokeServiceMethod("StopService") == 0;
		}

		/// <summary>
		/// Any connection error, including one from the credential fallback, is reported as false.
		/// </summary>
		private bool CanGetWMIConnection()
		{
			try
			{
				return GetWMIConnection(string.Format(@"\\{0}\root\cimv2", _clientAddress), _username, _password).IsConnected;
			}
			catch {}
			return false;
		}

		private ManagementScope GetWMIScope(string path)
		{
			return GetWMIConnection(path, _username, _password);
		}

		/// <summary>
		/// Each call builds and connects a new scope; nothing is cached between calls.
		/// </summary>
		private ManagementScope GetWMIConnection(string path, string userName, string password)
		{
			ManagementScope wmiScope = new ManagementScope(path, GetConnectionOptions(userName, password));
			WMIConnect(wmiScope);
			return wmiScope;
		}

		private ConnectionOptions GetConnectionOptions(string userName, string password)
		{
			return new ConnectionOptions
			       	{
			       		Impersonation = ImpersonationLevel.Impersonate,
			       		Username = userName,
			       		Password = password,
			       		EnablePrivileges = true
			       	};
		}

		/// <summary>
		/// WMI refuses explicit credentials on a local connection with LocalCredentials. In that
		/// case only, it retries with the current identity and privileges off, so the same code
		/// also works when the target is this machine. If the retry fails, the original error is
		/// rethrown; any other error is rethrown at once.
		/// </summary>
		private void WMIConnect(ManagementScope wmiScope)
		{
			try
			{
				wmiScope.Connect();
			}
			catch (ManagementException me)
			{
				if (me.ErrorCode != ManagementStatus.LocalCredentials)
				{
					throw me;
				}
				wmiScope.Options.EnablePrivileges = false;
				wmiScope.Options.Username = null;
				wmiScope.Options.Password = null;
				try
				{
					wmiScope.Connect();
				}
				catch
				{
					throw me;
				}
			}
		}
	}
}
