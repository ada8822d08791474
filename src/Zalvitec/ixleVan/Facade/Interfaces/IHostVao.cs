/*
 * Declares host-level operations: looking up hosts with their license features, datastores and
 * networks, managing host users, and managing firewall rule sets. It also covers datastore file
 * moves, copies, deletes and directory creation. File operations that can run long return an
 * IProgressMonitor, which exposes progress, completion, error and cancel events. The browser
 * methods come in two forms: one with explicit datacenter references and one with names only.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IHostVao
    {
        HostSystemNodeDTO GetHostByHostIdentifier(string hostIdentifier);

        List<HostSystemNodeDTO> GetAllHostSystemProperties();

        /// <summary>
        /// The host parameter defaults to null, so callers may omit it.
        /// </summary>
        LicenseManagerDTO GetLicenseFeatures(HostSystemNodeDTO host = null);

        List<DatastoreDTO> GetDatastores(InventoryNodeDTO hostDTO);

        List<NetworkDTO> GetNetworks(InventoryNodeDTO hostDTO);

        void CreateUser(string userName, string password, string userDescription, bool allowShellAccess);
        
        void UpdateUser(string userName, string userPassword, string userDescription, bool allowShellAccess);
    
        UserSearchResultDTO QueryUserName(string userName);

        void EnableRuleSet(string ruleSet);
        
        List<HostFirewallRulesetDTO> GetFirewallRules();
        
        string ResolveVersion();

        /// <summary>
        /// Takes the IProgressMonitor of a running operation to cancel.
        /// </summary>
        void CancelTask(IProgressMonitor monitor);
        

        #region New DS Browser Functions

        IProgressMonitor MoveDatastoreFile(string srcName, ManagedObjectReference srcDatacenter, string dstName, ManagedObjectReference dstDatacenter, bool force);

        /// <summary>
        /// Unlike the other datacenter-qualified methods, this one takes a Vim40 reference and
        /// returns void, so it gives no progress monitor.
        /// </summary>
        void MakeDirectory(string name, Zalvitec.Vmware.Vim40.ManagedObjectReference datacenter, bool createParentDirectories);

        IProgressMonitor CopyDatastoreFile(string srcName, ManagedObjectReference srcDatacenter, string dstName, ManagedObjectReference dstDatacenter, bool force);

        IProgressMonitor DeleteDatastoreFile(string name, ManagedObjectReference datacenter);

        IProgressMonitor MoveDatastoreFile(string srcName, string dstName, bool force);

        IProgressMonitor CopyDatastoreFile(string srcName, string dstName, bool force);

        IProgressMonitor DeleteDatastoreFile(string name);

        #endregion
    }
}
