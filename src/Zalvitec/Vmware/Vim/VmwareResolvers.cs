/*
 * Checks in turn whether a host can be used: its name resolves through DNS, its API version can be
 * read, SSH login works, a usable shell account exists, and a firewall rule is enabled. Most
 * checks signal failure by letting an exception propagate. IsPortOpen returns false instead, and
 * ResolveShellAccount repairs the account by creating or updating the user.
 */
using System;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Vmware.Vim20;
using Zalvitec.Vmware.Vim21;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Vmware.Vim
{
    public static class Resolvers
    {
        /// <summary>
        /// Group that a new user is added to when the host reports a 4.1 API.
        /// </summary>
        private static readonly string RootGroupName = "root";

        public static void ResolveDns(WebServiceConnectionDTO  connectionInfo)
        {
            try
            {
                // A host name that fails the FQDN check raises ArgumentException. Only in that
                // case is a retry with the punycode form tried, and only if the host name is
                // Unicode; otherwise the original exception is rethrown.
                ResolveDns(connectionInfo.Host);
            }
            catch (ArgumentException)
            {
                //*** if unicode and began with call w/ punycode
                if (!connectionInfo.IsHostUnicode())
                    throw;
                ResolveDns(connectionInfo.PunycodeHost());
            }
        }

        private static void ResolveDns(string hostName)
        {
            if (!HostString.IsFQDNMatch(hostName))
            {
                throw new ArgumentException(ixleVanCommonStrings.Mustsupplyafullyqualified);
            }

            HostResolver.RetrieveIpAddresses(hostName);
        }

        public static string ResolveApi(WebServiceConnectionDTO connectionInfo)
        {
            // Passes -1 as the timeout; how it is read is up to VimHierarchy.
            return ResolveApi(connectionInfo, -1);
        }

        public static string ResolveApi(WebServiceConnectionDTO connectionInfo, int timeout)
        {
            using(VimHierarchy heirarchy = new VimHierarchy(connectionInfo, timeout))
            {
                return heirarchy.GetVersion();
            }
        }

        /// <summary>
        /// Succeeds only if listing "/" over a fresh command adapter does not throw.
        /// </summary>
        public static void ResolveSsh(IAdapterFactory adapterFactory, IHostSshCredentials hostSshCredentials)
        {
            EsxHostFileManager hostFileManager = new EsxHostFileManager(adapterFactory, hostSshCredentials);
            hostFileManager.ListDirectoryContents("/");
        }

        /// <summary>
        /// Unlike ResolveSsh, this goes through EsxHostFileManager.ResolveSsh, so a non-root user's
        /// listing is marked as needing a new connection.
        /// </summary>
        public static void ResolveSshNewConnection(IAdapterFactory adapterFactory, IHostSshCredentials hostSshCredentials)
        {
            EsxHostFileManager hostFileManager = new EsxHostFileManager(adapterFactory, hostSshCredentials);
            hostFileManager.ResolveSsh();
        }

        public static void ResolveShellAccount(IAdapterFactory adapterFactory, HostConnectionDTO hostConnectionDTO )
        {
            HostManager hostManager = new HostManager(adapterFactory, hostConnectionDTO);
            PosixUserSearchResult r = hostManager.QueryUsername(hostConnectionDTO.SshCredentials.User);
            // A null search result means the SSH user is missing, so it is created with the SSH
            // password and shell access enabled.
            if(r == null)
            {
                hostManager.CreateUser(hostConnectionDTO.SshCredentials.User, hostConnectionDTO.SshCredentials.Password,
                                       string.Empty, true);

                //* Starting with ESX 4.1 new users are no longer automatically added to the root group.
                //* This has to be done explicitly by passing the newly created username and "root" for the
                //* groupname.  Otherwise the new user will only have shell access and can't do anything
                //* other than log in.
                string api = ResolveApi(hostConnectionDTO);
                // This is a substring test on the version string: "4.1.0" matches and "4.0.0" does
                // not. Membership is checked first, so an existing root member is not assigned
                // again.
                if (api.Contains("4.1"))
                {
                    bool isUserAGroupMember = hostManager.QueryUserMembership(
                        hostConnectionDTO.SshCredentials.User, RootGroupName);
            
                    if (!isUserAGroupMember)
                    {
                        hostManager.AssignUserToGroup(hostConnectionDTO.SshCredentials.User,
                            RootGroupName);
                    }
                }
            }
            else
            {
                // An existing user keeps its account unless shell access is off; in that case the
                // password and description are rewritten and shell access is enabled.
                if(!r.shellAccess)
                {
                    hostManager.UpdateUser(hostConnectionDTO.SshCredentials.User, hostConnectionDTO.SshCredentials.Password,
                                           string.Empty, true);
                }
            }
        }

        public static bool IsPortOpen(WebServiceConnectionDTO connectionInfo, string firewallRule)
        {
            // Uses a default timeout of 20000.
            return IsPortOpen(connectionInfo, firewallRule, 20000);
        }

        public static bool IsPortOpen(WebServiceConnectionDTO connectionInfo, string firewallRule, int timeOut)
        {
            HostSystemEntity host;
            using (VimHierarchy heirarchy = new VimHierarchy(connectionInfo, timeOut))
            {
                host = heirarchy.ExecuteQuery<HostSystemEntity>(
                    new PropertyQuery(ExtendedManagedObjectReference.DefaultHost));
            }

            // Returns true only when the default host lists the named ruleset and it is enabled. A
            // missing ruleset and a disabled one both give false.
            if (host.FirewallRules.ContainsKey(firewallRule))
            {
                HostFirewallRuleset rule = host.FirewallRules[firewallRule];
                if(rule.enabled)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
