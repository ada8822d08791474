/*
 * Extends the SSH file manager with host administration done over the VIM web service: enabling
 * and disabling firewall rulesets, and creating, updating and querying local users and their group
 * membership. The same connection object serves as the SSH credentials for the base class and as
 * the web-service connection info. Each operation opens its own VimConnector, makes one
 * VimServiceFacade call and disposes the connector, so no session is shared between calls.
 */
using System;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Logging;
using Zalvitec.Shell.Commands.Unix.Native;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Vmware.Vim20;
using Zalvitec.TaskFramework;
using Zalvitec.Vmware.Vim21;


namespace Zalvitec.Vmware.Vim
{
    public class HostManager : EsxHostFileManager
    {
        public HostManager(IAdapterFactory adapterFactory, HostConnectionDTO connectionDTO)
            : base(adapterFactory, connectionDTO)
        {        
            // Keeps the connection object for the VIM calls, alongside the base class's use of it
            // as SSH credentials.
            ConnectionInfo = connectionDTO;

        }

        protected WebServiceConnectionDTO ConnectionInfo { get; set; }

        public void DisableRuleset(string ruleset)
        {
            using (new Tracer())
            using (VimConnector connector = new VimConnector(ConnectionInfo))
            {
                VimServiceFacade.DisableRuleSet(connector, ruleset);
            }
        }

        public void EnableRuleset(string ruleset)
        {
            using (new Tracer())
            using (VimConnector connector = new VimConnector(ConnectionInfo))
            {
                VimServiceFacade.EnableRuleSet(connector, ruleset);
            }
        }

        public void CreateUser(string userName, string userPassword, string userDescription, bool allowShellAccess)
        {
            // The check ignores case, so "Root" and "ADMINISTRATOR" are refused as well. It runs
            // before any connection is opened, and a null userName throws NullReferenceException
            // from ToLower.
            if (userName.ToLower().Equals("administrator") ||
                userName.ToLower().Equals("root"))
            {
                throw new VimException(string.Format("Username '{0}' cannot be created.  Please try a different username.", userName));
            }

            using (VimConnector connector = new VimConnector(ConnectionInfo))
            {
                VimServiceFacade.CreateUser(connector, userName, userPassword, userDescription, allowShellAccess);
            }
        }

        public void UpdateUser(string userName, string userPassword, string userDescription, bool allowShellAccess)
        {
            using (VimConnector connector = new VimConnector(ConnectionInfo))
            {
                VimServiceFacade.UpdateUser(connector, userName, userPassword, userDescription, allowShellAccess);               
            }
        }

        /// <summary>
        /// The result comes straight from the facade; callers such as Resolvers.ResolveShellAccount
        /// treat null as meaning the user does not exist.
        /// </summary>
        public PosixUserSearchResult QueryUsername(string userName)
        {
            PosixUserSearchResult psr;
            using (VimConnector connector = new VimConnector(ConnectionInfo))
            {
                psr = VimServiceFacade.QueryUsername(connector, userName);
            }

            return psr;
        }

        public bool QueryUserMembership(string userName, string groupName)
        {
            bool isMember;
            using(VimConnector connector = new VimConnector(ConnectionInfo))
            {
                isMember = VimServiceFacade.IsUserAGroupMember(connector, userName, groupName);
            }

            return isMember;
        }

        public void AssignUserToGroup(string userName, string groupName)
        {
            using (VimConnector connector = new VimConnector(ConnectionInfo))
            {
                VimServiceFacade.AssignUserToGroup(connector, userName, groupName);
            }
        }
    }
}
