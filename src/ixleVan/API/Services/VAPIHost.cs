/*
 * Exposes service operations that register ESX hosts, VirtualCenter servers and physical machines
 * as connections, and remove them again. Each add operation checks the connection provider for an
 * existing entry, builds a connection DTO with credentials, wraps it in event args stamped with
 * the calling client's identifier, and validates it. It then starts the provider's SaveAsync in
 * the background. ValidateVc and ValidateHost report failure by storing an AsyncResultArgs in the
 * shared asyncResults field and returning false, not by throwing. So each caller clears that
 * field, validates, and then inspects it, in that order. Exceptions are logged and passed to
 * SoapErrorHandler.ThrowSoap with an operation-specific prefix.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ServiceModel;
using SI = Gurock.SmartInspect;
using System.CodeDom.Compiler;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Zalvitec.Common;
using Zalvitec.Vmware;
using Zalvitec.Vmware.Exceptions;
using Zalvitec.Vmware.Vim;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.Service;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Localization.Properties;
using ixleVan.API.Services.Common;
using ixleVan.API.Types.Inventory;
using ixleVan.API.Types.Job;

namespace ixleVan.API.Services
{
    [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Reentrant)]
    public partial class VAPIHost : IVAPIHost
    {
        #region Fields
        /// <summary>
        /// Provider instances are assigned once in the constructor and never replaced, so every
        /// operation on this service instance goes through the same providers.
        /// </summary>
        private readonly IConnectionProvider connectionService;
        private readonly IInventoryProvider inventoryService;
        private readonly IJobProvider jobService;
        private readonly IRepositoryProvider repositoryService;
        private readonly ILegacyRestoreProvider legacyRestoreService;
        private readonly IConfigurationOptionsProvider configOptionsService;
        private readonly ILinuxFLRProvider linuxFLRService;
        private readonly ICatalogProvider catalogService;
        private readonly IVirtualApplianceProvider virtualAppService;
        private readonly IActiveSavePointService activeSavePointService;
        private readonly IRestoreDiskProvider restoreDiskProvider;

        /// <summary>
        /// The factory that produced every provider below; it is kept for the lifetime of the
        /// service instance.
        /// </summary>
        private readonly ServiceFactory factory;
        private List<CIFSRepositoryDTO> _repoList = new List<CIFSRepositoryDTO>();
        private RestoreSavePointDTO rsp = new RestoreSavePointDTO();

        /// <summary>
        /// Holds the outcome of the most recent ValidateVc or ValidateHost call; null means neither
        /// validator recorded a result. Every add path sets it to null before validating, so a
        /// failure left over from an earlier call cannot be mistaken for the current one.
        /// </summary>
        private AsyncResultArgs asyncResults;
        private List<DatastoreDTO> _dsList = new List<DatastoreDTO>();
        private List<NetworkDTO> _nwList = new List<NetworkDTO>();
        #endregion

        /// <summary>
        /// Builds every provider up front through one ServiceFactory, so no operation has to create
        /// a provider itself.
        /// </summary>
        public VAPIHost()
        {
            factory = new ServiceFactory();
            connectionService       = factory.CreateConnectionService();
            inventoryService        = factory.CreateInventoryService();
            jobService              = factory.CreateJobService();
            repositoryService       = factory.CreateRepositoryService();
            legacyRestoreService    = factory.CreateLegacyRestoreService();
            configOptionsService    = factory.CreateConfigOptionsService();
            linuxFLRService         = factory.CreateLinuxFLRService();
            catalogService          = factory.CreateCatalogService();
            activeSavePointService  = factory.CreateActiveSavePointService();
            virtualAppService       = factory.CreateVirtualAppService();
            restoreDiskProvider     = factory.CreateRestoreDiskService();
        }

        #region Inventory Service
        /// <summary>
        /// Registers an ESX host after a duplicate check and a host validation. The save is only
        /// started, not awaited, so a normal return means validation passed, not that the
        /// connection was saved.
        /// </summary>
        public void AddEsxHost(string host, string user, string password, string rootPassword, int sshPort, int sdkPort, bool createUser, bool openPort)
        {
            try
            {
                EnterMethod("AddEsxHost");
                // Any existing credential entry for this host name counts as a duplicate, whether
                // it belongs to a host, a VirtualCenter or another kind of connection.
                if (connectionService.SearchForCredentials(host) != null)
                {
                    SoapErrorHandler.ThrowSoap("The Host " + host + " you are trying to add already exists");
                }

                WriteDebug("Creating HostConnectionInfo.");

                HostConnectionDTO hci;
                // The comparison ignores case, so "Root" or "ROOT" also take the root branch. In
                // the root branch, the password argument is not used and rootPassword supplies the
                // SSH secret. In the non-root branch, SSH gets both the user's password and the
                // root password, and the web-service login is always "root" with rootPassword.
                if (!user.ToLower().Equals("root"))
                {
                    SshCredentialsDTO sshCred = new SshCredentialsDTO(user, password.Trim(), rootPassword.Trim(), 1, sshPort);
                    WebServiceCredentialsDTO wsc = new WebServiceCredentialsDTO("root", rootPassword.Trim(), 1);
                    hci = new HostConnectionDTO(host, sshCred, wsc);
                }
                else
                {
                    SshCredentialsDTO sshCred = new SshCredentialsDTO("root", rootPassword.Trim(), 1, sshPort);
                    WebServiceCredentialsDTO wsc = new WebServiceCredentialsDTO("root", rootPassword.Trim(), 1);
                    hci = new HostConnectionDTO(host, sshCred, wsc);
                }
                WriteDebug("OK.");

                ConnectionDTOEventArgs ce = new ConnectionDTOEventArgs(NotificationTypes.Add, hci);
                // Tags the request with the calling client's identifier. The validators copy it
                // into the AsyncResultArgs they record.
                ce.ID = ClientCallBack.Get().ClientIdentifier;
                WriteDebug("Issuing ValidateAsync call to connectionService type.");
                asyncResults = null;
                // The return value is ignored. Failure is detected through asyncResults, which
                // ValidateHost fills before returning false.
                ValidateHost(ce, createUser, openPort);

                if (asyncResults != null && asyncResults.ResultState == AsyncResultArgs.ResultStates.Failed)
                {
                    throw new ConnectionService.ConnectionException("Unable to add EsxHost. Error: " +
                                                                               asyncResults.ResultException.Message);
                }

                WriteDebug("Issuing AddAsync call to connectionService type.");

                // SaveAsync runs on a thread-pool thread through the delegate's BeginInvoke. No
                // callback is given and EndInvoke is never called, so the save's outcome is not
                // observed here.
                var del = new SingleArgumentDelegate<ConnectionDTOEventArgs>(connectionService.SaveAsync);

                del.BeginInvoke(ce, null, null); WriteDebug("OK.");
            }
            catch (Exception exc)
            {
                // Every failure above, including the ConnectionException built from asyncResults,
                // ends here and reaches the client as a SOAP fault prefixed with "Unable to add
                // ESX Host. ".
                LogException(exc);
                SoapErrorHandler.ThrowSoap("Unable to add ESX Host. " + exc.Message);
            }
            finally
            {
                this.LeaveMethod("AddEsxHost");
            }
        }

        /// <summary>
        /// Registers a VirtualCenter server, rejecting names already known as a plain host or as a
        /// VirtualCenter. It follows the same clear, validate, check and fire-and-forget save
        /// sequence as AddEsxHost.
        /// </summary>
        public void AddVirtualCenter(string host, string user, string password, int sdkPort, bool openPort)
        {
            try
            {
                EnterMethod("AddVirtualCenter");
                WebServiceConnectionDTO serviceInfo = connectionService.SearchForCredentials(host);
                // The general search can return several connection kinds. Only a HostConnectionDTO
                // match is rejected here; VirtualCenter duplicates are caught by the dedicated
                // search that follows.
                if (serviceInfo is HostConnectionDTO)
                {
                    SoapErrorHandler.ThrowSoap("Cannot add EsxHost " + host + " as a VirtualCenter connection. The Host already exists.");
                }
                serviceInfo = connectionService.SearchForVcCredentials(host);
                if (serviceInfo != null)
                {
                    SoapErrorHandler.ThrowSoap("The VirtualCenter " + host + " you are trying to add already exists.");
                }
                WriteDebug("Creating VcConnectionInfo");
                // The VirtualCenter credentials carry the sdkPort given by the caller. ValidateVc
                // replaces it with 443 if it is outside its accepted range.
                VcConnectionDTO vci = new VcConnectionDTO(host,
                                                            new WebServiceCredentialsDTO(user, password, 1, sdkPort)
                                                            );
                WriteDebug("OK.");
                WriteDebug("Issuing ValidateAsync call to connectionService type.");
                ConnectionDTOEventArgs ce = new ConnectionDTOEventArgs(NotificationTypes.Add, vci);
                ce.ID = ClientCallBack.Get().ClientIdentifier;
                asyncResults = null;
                ValidateVc(ce);

                if (asyncResults != null && asyncResults.ResultState == AsyncResultArgs.ResultStates.Failed)
                {
                    throw new ConnectionService.ConnectionException("Unable to add VirtualCenter. Error: " +
                                                                     asyncResults.ResultException.Message);
                }
                WriteDebug("Calling AddAsync on connectionService");
                var del = new SingleArgumentDelegate<ConnectionDTOEventArgs>(this.connectionService.SaveAsync);
                del.BeginInvoke(ce, null, null);
                WriteDebug("OK.");
            }
            catch (Exception exc)
            {
                LogException(exc);
                SoapErrorHandler.ThrowSoap("Unable to add VirtualCenter. " + exc.Message);
            }
            finally
            {
                this.LeaveMethod("AddVirtualCenter");
            }
        }

		/// <summary>
		/// Registers a physical machine, optionally asking for an agent to be installed in
		/// agentLocation. Unlike the other add operations, validation is delegated to the
		/// connection provider's ValidateAsync instead of a validator in this class.
		/// </summary>
		public void AddPhysicalMachine(string host, string user, string password, int port, bool bInjectAgent, string agentLocation)
		{
			try
			{
				EnterMethod("AddPhysicalMachine");
				WebServiceConnectionDTO serviceInfo = connectionService.SearchForCredentials(host);

				// Any existing entry under this host name is treated as a duplicate, whatever its
				// connection type.
				if (serviceInfo != null)
				{
					SoapErrorHandler.ThrowSoap("The machine " + host + " you are trying to add already exists.");
				}

				WriteDebug("Creating PhysicalMachineConnectionDTO");
				PhysicalMachineConnectionDTO pmci = new PhysicalMachineConnectionDTO(host,
																						new WebServiceCredentialsDTO(user, password, 1, port)
																						);
				// The agent options travel on the DTO itself, so ValidateAsync and SaveAsync both
				// see them through the same event args.
				pmci.InstallAgent = bInjectAgent;
				pmci.AgentInstallDir = agentLocation;

				WriteDebug("OK.");
				WriteDebug("Validating machine and installing agent.");

				ConnectionDTOEventArgs ce = new ConnectionDTOEventArgs(NotificationTypes.Add, pmci);
				ce.ID = ClientCallBack.Get().ClientIdentifier;
				asyncResults = null;
				connectionService.ValidateAsync(ce);

				if (asyncResults != null && asyncResults.ResultState == AsyncResultArgs.ResultStates.Failed)
				{
					throw new ConnectionService.ConnectionException("Unable to validate physical machine. Error: " +
																		  asyncResults.ResultException.Message);
				}

				WriteDebug("Calling AddAsync on connectionService");
				// The save is started in the background exactly as in AddEsxHost, and its outcome
				// is not observed here.
				var del = new SingleArgumentDelegate<ConnectionDTOEventArgs>(connectionService.SaveAsync);
				del.BeginInvoke(ce, null, null);
				WriteDebug("OK.");
			}
			catch (Exception exc)
			{
				LogException(exc);
				SoapErrorHandler.ThrowSoap("Unable to add Physical Machine. " + exc.Message);
			}
			finally
			{
				LeaveMethod("AddPhysicalMachine");
			}
		}

        /// <summary>
        /// Checks that a target is a VirtualCenter rather than an ESX host. It returns true on
        /// success. On failure it returns false and leaves the reason in asyncResults, only when
        /// the failure occurs in name resolution or the API check.
        /// </summary>
        public bool ValidateVc(ConnectionDTOEventArgs e)
        {
            // A negative port, or one above 65536 such as 70000, is replaced with 443 before any
            // lookup. The replacement is written back into the caller's DTO.
            if (e.ConnectionDTO.WebServiceCredentials.Port > 65536 || e.ConnectionDTO.WebServiceCredentials.Port < 0)
            {
                e.ConnectionDTO.WebServiceCredentials.Port = 443;
            }
            // only go lookup if we specified an actual machine name
            if (!HostString.IsIpMatch(e.ConnectionDTO.Host))
            {
                try
                {
                    Resolvers.ResolveDns(e.ConnectionDTO);
                }
                catch (Exception exc)
                {
                    // The Failed result wraps a second result in the Exception state that names
                    // the DNS resolution step. This lets the reader tell a DNS failure apart from
                    // an API failure.
                    AsyncResultArgs exc2 = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Exception, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingDNS);
                    this.asyncResults = new AsyncResultArgs(AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, string.Format(ixleVanCommonStrings.IPValidatorError, exc.Message), exc, exc2);
                    return false;
                }
            }
            try
            {
                // ResolveApi returns a text description of the remote API. Any occurrence of
                // "esx", in any case, marks the target as an ESX host that must not be added as a
                // VirtualCenter.
                string retVal = Resolvers.ResolveApi(e.ConnectionDTO);
                if (retVal.ToLower().Contains("esx"))
                {
                    string str = string.Format(ixleVanCommonStrings.CannotAddHostAsVC, e.ConnectionDTO.Host);
                    this.asyncResults = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, str, new ArgumentException(str));
                    return false;
                }
            }
            catch (Exception exc)
            {
                // Unwraps to the innermost exception so the recorded message is the root cause.
                // For example, for a wrapper around a socket error, the socket error's message is
                // recorded.
                while (exc.InnerException != null)
                {
                    exc = exc.InnerException;
                }
                AsyncResultArgs exc2 = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Exception, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingAPI);
                this.asyncResults = new AsyncResultArgs(AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, exc.Message, exc, exc2);
                return false;
            }

            return true;

        }


        /// <summary>
        /// Validates an ESX host connection and returns false with the reason in asyncResults on
        /// most failures. resolveShellAccount and openPorts switch on the shell-account resolution
        /// and the firewall changes respectively.
        /// </summary>
        public bool ValidateHost(ConnectionDTOEventArgs e, bool resolveShellAccount, bool openPorts)
        {
            // An out-of-range port is replaced with 22 here, whereas ValidateVc uses 443.
            if (e.ConnectionDTO.WebServiceCredentials.Port > 65536 || e.ConnectionDTO.WebServiceCredentials.Port < 0)
            {
                e.ConnectionDTO.WebServiceCredentials.Port = 22;
            }

            HostConnectionDTO x = e.ConnectionDTO as HostConnectionDTO;
            // This check sits outside the try blocks, so a non-host DTO throws to the caller
            // instead of being recorded in asyncResults.
            if (x == null)
            {
                throw new ArgumentException("Must be a HostConnectionDTO", "e");
            }
            if (!HostString.IsIpMatch(e.ConnectionDTO.Host))
            {
                try
                {
                    Resolvers.ResolveDns(e.ConnectionDTO);
                }
                catch (Exception exc)
                {
                    AsyncResultArgs exc2 = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Exception, AsyncResultArgs.OperationType.Validation, ixleVanCommonStrings.ResolvingDNS);
                    this.asyncResults = new AsyncResultArgs(AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, string.Format(ixleVanCommonStrings.IPValidatorError, exc.Message), exc, exc2);
                    return false;
                }
            }

            try
            {

                string retVal = Resolvers.ResolveApi(x);
                // When the API text contains "esxi" or " 3i " (in any case), the whole block is
                // skipped and the method returns true. Shell-account resolution, firewall checks
                // and SSH resolution only run for hosts whose text matches neither.
                if (!(retVal.ToLower().Contains("esxi") || retVal.ToLower().Contains(" 3i ")))
                {
                    if (resolveShellAccount)
                    {
                        Resolvers.ResolveShellAccount(this.connectionService.GetAdapterFactory(), x);
                    }
                    if (openPorts)
                    {
                        HostManager hostManager = new HostManager(this.connectionService.GetAdapterFactory(), x);
                        try
                        {
                            // Rulesets are enabled only when currently closed. A failure while
                            // enabling is wrapped in a FirewallException, which the catch below
                            // records instead of rethrowing.
                            if (!Resolvers.IsPortOpen(x, "nfsClient"))
                            {
                                hostManager.EnableRuleset("nfsClient");
                            }
                            if (!Resolvers.IsPortOpen(x, "sshClient"))
                            {
                                hostManager.EnableRuleset("sshClient");
                            }
                        }
                        catch (Exception exc)
                        {
                            throw new FirewallException(string.Format("Could not open firewall ports on this host.  This is possibly an incompatible host.", new object[0]), exc);
                        }
                    }
                    // The ports are checked again whether or not openPorts was set. A host whose
                    // firewall still blocks either ruleset fails with a FirewallException naming
                    // the blocked traffic.
                    if (!Resolvers.IsPortOpen(x, "nfsClient"))
                    {
                        throw new FirewallException(string.Format("The firewall on this host does not allow outbound {0} connections.", "CIFS"));
                    }
                    if (!Resolvers.IsPortOpen(x, "sshClient"))
                    {
                        throw new FirewallException(string.Format("The firewall on this host does not allow outbound {0} connections.", "SSH"));
                    }
                    // SSH resolution runs last, only after both firewall rulesets are confirmed
                    // open.
                    Resolvers.ResolveSsh(this.connectionService.GetAdapterFactory(), x);
                }
            }
            catch (Zalvitec.Shell.SSH.UserSshAuthenticationException exc)
            {
                // Catch clauses go from specific to general. Every clause records a Failed result
                // carrying the client ID and returns false, so nothing thrown inside the try
                // escapes this method.
                this.asyncResults = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, exc.Message, exc);
                return false;
            }
            catch (InvalidOperationException exc)
            {
                // For InvalidOperationException and the general case, the message comes from the
                // innermost exception while the outer exception is kept as the recorded cause.
                Exception inner = exc;
                while (inner.InnerException != null)
                {
                    inner = inner.InnerException;
                }
                this.asyncResults = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, inner.Message, exc);
                return false;
            }
            catch (Routrek.SSHC.SSHException exc)
            {
                this.asyncResults = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, exc.Message, exc);
                return false;
            }
            catch (FirewallException f)
            {
                this.asyncResults = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, f.Message, f);
                return false;
            }
            catch (Exception exc)
            {
                Exception inner = exc;
                while (inner.InnerException != null)
                {
                    inner = inner.InnerException;
                }
                this.asyncResults = new AsyncResultArgs(e.ID, AsyncResultArgs.ResultStates.Failed, AsyncResultArgs.OperationType.Validation, inner.Message, exc);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes a connection by host name. Unlike the add operations, it calls the provider's
        /// Remove directly and waits for it to finish.
        /// </summary>
        public void RemoveConnection(string host)
        {
            try
            {
                EnterMethod("RemoveConnection");
                ConnectionDTOEventArgs ce = null;
                // VirtualCenter entries are looked up first, so if a name matches both a
                // VirtualCenter and a host, only the VirtualCenter entry is removed.
                VcConnectionDTO vci = connectionService.SearchForVcCredentials(host);
                if (vci != null)
                {
                    ce = new ConnectionDTOEventArgs(NotificationTypes.Remove, vci);
                    WriteDebug("Found VC connection");
                }
                else
                {
                    HostConnectionDTO hci = connectionService.SearchForHostCredentials(host);
                    if (hci != null)
                    {
                        ce = new ConnectionDTOEventArgs(NotificationTypes.Remove, hci);
                    }
                    WriteDebug("Found host connection");
                }

                // An unknown host name is not an error. The method logs the miss and returns
                // without raising a fault.
                if (ce == null)
                {
                    WriteDebug(string.Format("Couldn't find any credentials for specified host: {0}", host));
                    return;
                }

                WriteDebug("Issuing Remove call on connectionService.");
                this.connectionService.Remove(ce);
                WriteDebug("OK.");
            }
            catch (Exception exc)
            {
                // Failures from lookup or removal are logged and reported with the prefix "Unable
                // to remove connection." followed directly by the original message.
                LogException(exc);
                SoapErrorHandler.ThrowSoap("Unable to remove connection." + exc.Message);
            }
            finally
            {
                this.LeaveMethod("RemoveConnection");
            }
        }

        #endregion
    }
}
