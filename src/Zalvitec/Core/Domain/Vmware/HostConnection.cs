/*
 * Validates a connection to a host and, for hosts whose version string lacks the ESXi markers,
 * prepares the host for later work over SSH. Validate runs the base checks first, then
 * ResolveShell, ResolvePorts and ResolveSsh in that order, with a Running event before each step
 * and a Success event after it, both carrying the host name. An exception from any step ends the
 * sequence, skips that step's Success event and makes Validate return false. Each step maps this
 * object's current settings to a HostConnectionDTO, and the version check reads _version, which
 * only ResolveApiVersion fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using AutoMapper;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Shell.Exceptions;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Shell.SSH;
using Zalvitec.Vmware;
using Zalvitec.Vmware.Api.Soap21;
using Zalvitec.Vmware.Exceptions;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.VirtualizationService;

namespace Zalvitec.Core.Domain.Vmware
{
    #region delegates

    /// <summary>
    /// Handler signature for the Running and Success events; the argument is the connection's Host.
    /// </summary>
    public delegate void StringDelegate(string message);

    /// <summary>
    /// Handler signature for the Failure events; the first argument is the Host and the second the
    /// failure reason.
    /// </summary>
    public delegate void String2Delegate(string message1, string message2);

    #endregion

    public class HostConnection : ApiConnection
    {
        #region Public events

        public event StringDelegate ResolvingShell_Running;

        public event String2Delegate ResolvingShell_Failure;

        public event StringDelegate ResolvingShell_Success;

        public event StringDelegate ResolvingPorts_Running;

        public event String2Delegate ResolvingPorts_Failure;

        public event StringDelegate ResolvingPorts_Success;

        public event StringDelegate ResolvingSsh_Running;

        public event String2Delegate ResolvingSsh_Failure;

        public event StringDelegate ResolvingSsh_Success;

        #endregion

        #region EventRaiser Methods

        /// <summary>
        /// The event is copied into a local before the null test, so a handler unsubscribing on
        /// another thread between the test and the call cannot cause a null invocation; every
        /// raiser below uses the same pattern.
        /// </summary>
        protected void OnResolvingSsh_Running()
        {
            var hostEvent = ResolvingSsh_Running;
            if (hostEvent != null) hostEvent(Host);
        }

        protected void OnResolvingSsh_Success()
        {
            var hostEvent = ResolvingSsh_Success;
            if (hostEvent != null) hostEvent(Host);
        }

        protected void OnResolvingSsh_Failure(string reasonForFailure)
        {
            var hostEvent = ResolvingSsh_Failure;
            if (hostEvent != null) hostEvent(Host, reasonForFailure);
        }

        protected void OnResolvingShell_Running()
        {
            var hostEvent = ResolvingShell_Running;
            if (hostEvent != null) hostEvent(Host);
        }

        protected void OnResolvingShell_Success()
        {
            var hostEvent = ResolvingShell_Success;
            if (hostEvent != null) hostEvent(Host);
        }

        protected void OnResolvingShell_Failure(string reasonForFailure)
        {
            var hostEvent = ResolvingShell_Failure;
            if (hostEvent != null) hostEvent(Host, reasonForFailure);
        }

        protected void OnResolvingPorts_Running()
        {
            var hostEvent = ResolvingPorts_Running;
            if (hostEvent != null) hostEvent(Host);
        }

        protected void OnResolvingPorts_Success()
        {
            var hostEvent = ResolvingPorts_Success;
            if (hostEvent != null) hostEvent(Host);
        }

        protected void OnResolvingPorts_Failure(string reasonForFailure)
        {
            var hostEvent = ResolvingPorts_Failure;
            if (hostEvent != null) hostEvent(Host, reasonForFailure);
        }

        #endregion

        /// <summary>
        /// Set only by ResolveApiVersion; while it is still empty, Validate treats the host as
        /// needing the shell, port and SSH steps.
        /// </summary>
        private string _version = string.Empty;
        /// <summary>
        /// Read only by ResolveSsh to build the file manager; with the parameterless constructor it
        /// stays null until SetAdapterFactory supplies one.
        /// </summary>
        private IAdapterFactory _adapterFactory = null;

        public HostConnection() { }

        public HostConnection(IAdapterFactory adapterFactory) { this._adapterFactory = adapterFactory; }

        public bool ResolveShellAccount { get; set; }

        /// <summary>
        /// Determines if we should attempt to open up 
        /// any firewall ports based upon the settings of the 
        /// hosts firewall ports, or determine it using ruleset
        /// configurations
        /// </summary>
        public bool OpenPorts { get; set; }

        /// <summary>
        /// User SSH value to log onto the shell account
        /// </summary>
        public string SshUser { get; set; }

        /// <summary>
        /// Password SSH value to log onto the shell account
        /// </summary>
        public string SshPassword { get; set; }

        /// <summary>
        /// Password SSH value to log onto the shell account
        /// </summary>
        public string SshRootPassword { get; set; }

        /// <summary>
        /// Port SSH value to log onto the shell account
        /// </summary>
        public int SshPort { get; set; }

        /// <summary>
        /// Runs the base port checks first, then forces SshPort back to the default when it is out
        /// of range.
        /// </summary>
        protected override void ValidatePorts()
        {
            base.ValidatePorts();

            // Example: an SshPort of 0, -5 or 70000 becomes 22, while 2222 is kept.
            if (SshPort > 65536 || SshPort <= 0)
                // if not a valid port (above 65535) assume 22.
                SshPort = 22;
        }

        /// <summary>
        /// A null argument is ignored, so once a factory has been set this method cannot clear it.
        /// </summary>
        public void SetAdapterFactory(IAdapterFactory adapterFactory)
        {
            if (adapterFactory != null) this._adapterFactory = adapterFactory;
        }

        /// <summary>
        /// Returns false at once when the base validation fails; otherwise it returns true only if
        /// every step that applies finishes without throwing.
        /// </summary>
        public override bool Validate()
        {
            var validated = base.Validate();


            if (!validated)
                return false;

            // This resolver is for ESX only
            try
            {
                // Both sides are lowered, so the match ignores case: a version string containing
                // "ESXi" in any case skips all three steps, and Validate returns true straight
                // away.
                if (!_version.ToLower().Contains("esxi") && !_version.ToLower().Contains(" 3i "))
                {
                    // Once we validate the system, verify the ssh user.
                    OnResolvingShell_Running();
                    ResolveShell();
                    OnResolvingShell_Success();

                    OnResolvingPorts_Running();
                    ResolvePorts();
                    OnResolvingPorts_Success();

                    OnResolvingSsh_Running();
                    ResolveSsh();
                    OnResolvingSsh_Success();
                }
                return true;
            }
            catch (UserSshAuthenticationException)
            {
                return false;
            }
            catch (InvalidOperationException ex)
            {
                Exception realException;
                for (realException = ex; realException.InnerException != null;
                        realException = realException.InnerException ) ;
                return false;
            }
            catch (FirewallException)
            {
                return false;
            }
            catch (Exception ex)
            {
                Exception realException;
                for (realException = ex; realException.InnerException != null;
                        realException = realException.InnerException ) ;
                return false;
            }
        }

        /// <summary>
        /// Lists the root directory through an EsxHostFileManager built from _adapterFactory and
        /// the mapped DTO. The listing itself is discarded, so the step passes whenever the call
        /// does not throw.
        /// </summary>
        public void ResolveSsh()
        {
            var dto = Mapper.Map<HostConnection, HostConnectionDTO>(this);

            IFileManager manager = new EsxHostFileManager(_adapterFactory, dto);
            manager.ListDirectoryContents("/");
        }

        /// <summary>
        /// With OpenPorts set, reads the firewall rulesets and enables nfsClient and sshClient
        /// where they are off, wrapping any failure in that block in a FirewallException.
        /// Afterwards, if a ruleset was just enabled or OpenPorts is off, it reads the rulesets
        /// again and throws a FirewallException for the first one still disabled. When OpenPorts is
        /// set and both rulesets were already on, no second read happens.
        /// </summary>
        internal void ResolvePorts()
        {
            bool rulesSet = false;
            HostConnectionDTO dto = Mapper.Map<HostConnection, HostConnectionDTO>(this);

            if (OpenPorts)
            {
                try
                {
                    // The list is read once, so both checks below see the state from before either
                    // ruleset is enabled.
                    List<HostFirewallRulesetDTO> rules = VirtualizationAccess.HostManager(dto).GetFirewallRules();

                    if (!IsRuleEnabled(rules, "nfsClient"))
                    {
                        VirtualizationAccess.HostManager(dto).EnableRuleSet("nfsClient");
                        rulesSet = true;
                    }

                    if (!IsRuleEnabled(rules, "sshClient"))
                    {
                        VirtualizationAccess.HostManager(dto).EnableRuleSet("sshClient");
                        rulesSet = true;
                    }
                }
                catch (Exception ex)
                {
                    throw new FirewallException(string.Format("Could not open firewall ports on this host.  This is possibly an incompatible host."), ex);
                }

            }

            // The second read confirms on the host itself that the enable calls took effect.
            if (rulesSet || !OpenPorts)
            {
                List<HostFirewallRulesetDTO> rules = VirtualizationAccess.HostManager(dto).GetFirewallRules();
                if (!IsRuleEnabled(rules, "nfsClient"))
                {
                    throw new FirewallException(string.Format("The firewall on this host does not allow outbound {0} connections.", "CIFS"));
                }

                if (!IsRuleEnabled(rules, "sshClient"))
                {
                    throw new FirewallException(string.Format("The firewall on this host does not allow outbound {0} connections.", "SSH"));
                }
            }
        }

        /// <summary>
        /// Uses the first ruleset whose Key equals the name exactly, with case counting. A missing
        /// ruleset counts as disabled, and so does one whose Enabled does not compare equal to
        /// true.
        /// </summary>
        internal static bool IsRuleEnabled(List<HostFirewallRulesetDTO> rules, string firewallRule)
        {
            HostFirewallRulesetDTO nrfsrule = rules.Find(r => r.Key == firewallRule);
            if (nrfsrule != null && nrfsrule.Enabled == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps the reported version in _version as well as returning it; that stored value is
        /// what later lets Validate skip the ESXi-only steps.
        /// </summary>
        internal override string ResolveApiVersion()
        {
            var dto = Mapper.Map<HostConnection, HostConnectionDTO>(this);
            _version = VirtualizationAccess.HostManager(dto).ResolveVersion();
            return _version;
        }

        /// <summary>
        /// Does nothing unless ResolveShellAccount is set. It looks up SshUser on the host: a
        /// missing user is created with SshPassword and shell access, and an existing user without
        /// shell access is updated with the same values. A user who already has shell access is
        /// left unchanged, password included.
        /// </summary>
        internal void ResolveShell()
        {
            if (ResolveShellAccount == true)
            {
                HostConnectionDTO dto = Mapper.Map<HostConnection, HostConnectionDTO>(this);
                var userResults = VirtualizationAccess.HostManager(dto).QueryUserName(SshUser);
                if (userResults == null)
                    VirtualizationAccess.HostManager(dto).CreateUser(SshUser, SshPassword, string.Empty, true);
                else if (userResults.HasShellAccess == false)
                    VirtualizationAccess.HostManager(dto).UpdateUser(SshUser, SshPassword, string.Empty, true);
            }
        }


    }
}
