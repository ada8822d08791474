/*
 * Exposes host-level operations against a VMware VIM web service, using the connection settings
 * given to the constructor. Most methods forward to VimHostManager with ConnectionDTO and wrap the
 * call in logger enter/leave calls. User, rule-set and version calls open a short-lived
 * VimConnector in a using block, so each call gets its own connection, which is disposed when the
 * call ends. Query-based methods get the API version, create a QueryBuilder, let
 * QueryShop.Construct seed it with a starting object reference, and then call ExecuteQuery.
 * Results differ depending on whether ConnectionDTO is a direct HostConnectionDTO or a
 * VcConnectionDTO.
 */
#region

using System;
using System.Linq;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder;

#endregion

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    /// <summary>
    /// ConnectionDTO, RootMoRef and GetApiVersion come from VaoBase; this class keeps no state of
    /// its own.
    /// </summary>
    public class HostVao : VaoBase, IHostVao
    {
        // -------------------------------------------------------------------------
        // constructors
        public HostVao(WebServiceConnectionDTO info) : base(info) { }

        // =========================================================================
        // methods

        public HostSystemNodeDTO GetHostByHostIdentifier(String hostName)
        {
            // The LeaveMethod call sits in finally, so the log shows the exit even when FindByName
            // throws.
            Logger.Get().EnterMethod("HostVao::GetHostByHostIdentifier");
            try
            {
                return VimHostManager.FindByName(hostName, ConnectionDTO);
            }
            finally
            {
                Logger.Get().LeaveMethod("HostVao::GetHostByHostIdentifier");
            }
        }

        public List<HostSystemNodeDTO> GetAllHostSystemProperties()
        {
			// RootMoRef from the base class is the starting point for gathering properties of
			// every host below it.
			return VimHostManager.GetAllHostSystemProperties(RootMoRef, ConnectionDTO);
        }

		public LicenseManagerDTO GetLicenseFeatures(HostSystemNodeDTO host = null)
		{
			// The version is read once and then drives both the query builder and the choice of
			// generated ManagedObjectReference type below.
			var version = GetApiVersion();
			// When connected directly to a host, the host argument is ignored and the fixed
			// license manager reference "ha-license-manager" is queried instead.
			if (ConnectionDTO is HostConnectionDTO)
			{
				// This only works if we log on to the Host directly.
                LicenseManagerDTO hostLicenseManagerDTO = new LicenseManagerDTO { VirtualizationObjectRefID = "ha-license-manager" };
				QueryBuilder queryBuilder = new LicenseManagerQueryBuilder(ConnectionDTO, version);
                QueryShop.Construct(queryBuilder, hostLicenseManagerDTO);
				VirtualizationDTO[] searchResult = queryBuilder.ExecuteQuery();
				List<LicenseManagerDTO> hostLicenseManagerList = new List<LicenseManagerDTO>();
				// Only the first result is kept. If it is not a LicenseManagerDTO, the as cast
				// stores null, so the method still returns null.
				if (searchResult != null && searchResult.Length > 0)
				{
					hostLicenseManagerList.Add(searchResult[0] as LicenseManagerDTO);
				}
				return (hostLicenseManagerList.Count <= 0 ? null : hostLicenseManagerList[0]);
			}

			if (ConnectionDTO is VcConnectionDTO)
			{
				// The connector opens before the host check, and the using block disposes it even
				// when ArgumentNullException or any later exception is thrown.
				using (var connection = new VimConnector(ConnectionDTO, version))
				{
					if (host == null)
					{
						throw new ArgumentNullException("host");
					}
					// Vim40 and Vim50 follow the same steps but need their own generated reference
					// types. Any other version throws NotSupportedException.
					switch (version)
					{
						case VimVersion.Vim40:
							var targetMoRef = new Zalvitec.Vmware.Vim40.ManagedObjectReference()
							{
								type = "HostSystem",
								Value = host.VirtualizationObjectRefID
							};
							var hostLicenseAssignments =
								VimServiceFacade.RetrieveLicenseAssignments(connection, targetMoRef);

							// A null or empty assignment array becomes a
							// HostLicensingValidationException. Otherwise only the first
							// assignment's license is converted.
							if (hostLicenseAssignments == null || hostLicenseAssignments.Length < 1)
							{
								throw new HostLicensingValidationException(ixleVanCommonStrings.HostLicensingNotFound);
							}
							return ObjectContentTranslator.ConvertLicenseManagerLicenseInfoToLicenseManagerDTO(hostLicenseAssignments[0].assignedLicense);
						case VimVersion.Vim50:
							var vSphereMoRef = new Zalvitec.Vmware.Vim50.ManagedObjectReference
							{
								type = "HostSystem",
								Value = host.VirtualizationObjectRefID

							};
							var vSphereHostLicenseAssignments = VimServiceFacade.RetrieveLicenseAssignments(connection, vSphereMoRef);

							if (vSphereHostLicenseAssignments == null || vSphereHostLicenseAssignments.Length < 1)
							{
								throw new HostLicensingValidationException(ixleVanCommonStrings.HostLicensingNotFound);
							}
							return ObjectContentTranslator.ConvertLicenseManagerLicenseInfoToLicenseManagerDTO(vSphereHostLicenseAssignments[0].assignedLicense);
						default:
							throw new NotSupportedException();
					}
				}
			}
			// Reached only when ConnectionDTO is neither a host nor a vCenter connection.
			return null;
		}

		public List<DatastoreDTO> GetDatastores(InventoryNodeDTO hostDTO)
		{
			// Copies the manager's result into a new List for the caller.
			return new List<DatastoreDTO>(VimHostManager.GetDatastores(hostDTO, ConnectionDTO));
		}

		public List<NetworkDTO> GetNetworks(InventoryNodeDTO hostDTO)
		{
			VimVersion apiVersion = GetApiVersion();
			QueryBuilder queryBuilder = new HostSystemNetworkQueryBuilder(ConnectionDTO, apiVersion);
			// The network search starts at the root folder: "ha-folder-root" on a direct host and
			// "group-d1" on vCenter. Versions other than Vim40 and Vim50 fall back to Vim20
			// reference types.
			if (ConnectionDTO is HostConnectionDTO)
			{
				switch(apiVersion)
				{
					case VimVersion.Vim50:
						QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim50.ManagedObjectReference { type = "Folder", Value = "ha-folder-root" });
						break;
					case VimVersion.Vim40:
						QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim40.ManagedObjectReference { type = "Folder", Value = "ha-folder-root" });
						break;	
					default:
						QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim20.ManagedObjectReference { type = "Folder", Value = "ha-folder-root" });
						break;
				}
			}
			if (ConnectionDTO is VcConnectionDTO)
			{
				switch(apiVersion)
				{
					case (VimVersion.Vim50):
						QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim50.ManagedObjectReference { type = "Folder", Value = "group-d1" });
						break;
					case (VimVersion.Vim40):
						QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim40.ManagedObjectReference { type = "Folder", Value = "group-d1" });
						break;
					default:
						QueryShop.Construct(queryBuilder, new Zalvitec.Vmware.Vim20.ManagedObjectReference { type = "Folder", Value = "group-d1" });
						break;
				}
				
			}

			// The as cast gives null if the query returns anything other than a NetworkDTO array,
			// and the method then returns null.
			var result = queryBuilder.ExecuteQuery() as NetworkDTO[];
			//now we need to filter the return set to our host by virtualization object ref id
			var hostId = hostDTO.VirtualizationObjectRefID;
			
			if(result != null)
			{
                // The query returns networks for all hosts, so only those listing this host's id
                // are kept. For example, with hostId "host-2", a network listing
                // ["host-1","host-2"] stays and one listing ["host-1"] is dropped. If nothing
                // matches, the result is an empty list, not null.
                return new List<NetworkDTO>(result.Where(x => x.HostSystemVirtualizationObjectRefIDs.Contains(hostId)));
			}

			return null;
		}

		public void CancelTask(IProgressMonitor monitor)
		{
			Logger.Get().EnterMethod("HostVao::MoveDatastoreFile");
			try
			{
				// Passes the monitor to VimHostManager together with this instance's connection
				// settings.
				VimHostManager.CancelTask(monitor, ConnectionDTO);
			}
			finally
			{
				Logger.Get().LeaveMethod("HostVao::MoveDatastoreFile");
			}
		}

		public IProgressMonitor MoveDatastoreFile(String srcName, Zalvitec.Vmware.Vim20.ManagedObjectReference srcDatacenter, String dstName, Zalvitec.Vmware.Vim20.ManagedObjectReference dstDatacenter, Boolean force)
		{
			Logger.Get().EnterMethod("HostVao::MoveDatastoreFile");
			try
			{
				// This overload takes source and destination datacenter references (Vim20 type).
				// It returns the monitor from VimHostManager so the caller can follow the
				// operation.
				return VimHostManager.MoveDatastoreFile(srcName, srcDatacenter, dstName, dstDatacenter, force, ConnectionDTO);
			}
			finally
			{
				Logger.Get().LeaveMethod("HostVao::MoveDatastoreFile");
			}
		}

		public void MakeDirectory(System.String name, Zalvitec.Vmware.Vim40.ManagedObjectReference datacenter,
				System.Boolean createParentDirectories)
		{
			Logger.Get().EnterMethod("HostVao::MakeDirectory");
			try
			{
				// Unlike the datastore file methods, the datacenter here is a Vim40 reference.
				VimHostManager.MakeDirectory(name, datacenter, createParentDirectories, ConnectionDTO);
			}
			finally
			{
				Logger.Get().LeaveMethod("HostVao::MakeDirectory");
			}
		}

		public IProgressMonitor CopyDatastoreFile(String srcName, Zalvitec.Vmware.Vim20.ManagedObjectReference srcDatacenter, String dstName, Zalvitec.Vmware.Vim20.ManagedObjectReference dstDatacenter, Boolean force)
		{
			Logger.Get().EnterMethod("HostVao::CopyDatastoreFile");
			try
			{
				return VimHostManager.CopyDatastoreFile(srcName, srcDatacenter, dstName, dstDatacenter, force, ConnectionDTO);
			}
			finally
			{
				Logger.Get().LeaveMethod("HostVao::CopyDatastoreFile");
			}
		}

		public IProgressMonitor DeleteDatastoreFile(String name, Zalvitec.Vmware.Vim20.ManagedObjectReference datacenter)
		{
			Logger.Get().EnterMethod("HostVao::DeleteDatastoreFile");
			try
			{
				return VimHostManager.DeleteDatastoreFile(name, datacenter, ConnectionDTO);
			}
			finally
			{
				Logger.Get().LeaveMethod("HostVao::DeleteDatastoreFile");
			}
		}

		public IProgressMonitor MoveDatastoreFile(String srcName, String dstName, Boolean force)
		{
			Logger.Get().EnterMethod("HostVao::MoveDatastoreFile");
			try
			{
				// This overload passes only the paths, with no datacenter references.
				return VimHostManager.MoveDatastoreFile(srcName, dstName, force, ConnectionDTO);
			}
			finally
			{
				Logger.Get().LeaveMethod("HostVao::MoveDatastoreFile");
			}
		}

		public IProgressMonitor CopyDatastoreFile(String srcName, String dstName, Boolean force)
		{
			Logger.Get().EnterMethod("HostVao::CopyDatastoreFile");
			try
			{
				return VimHostManager.CopyDatastoreFile(srcName, dstName, force, ConnectionDTO);
			}
			finally
			{
				Logger.Get().LeaveMethod("HostVao::CopyDatastoreFile");
			}
		}

		public IProgressMonitor DeleteDatastoreFile(String name)
		{
			Logger.Get().EnterMethod("HostVao::DeleteDatastoreFile");
			try
			{
				return VimHostManager.DeleteDatastoreFile(name, ConnectionDTO);
			}
			finally
			{
				Logger.Get().LeaveMethod("HostVao::DeleteDatastoreFile");
			}
		}

		public void CreateUser(String userName, String password, String userDescription, Boolean allowShellAccess)
		{
			// This connector is created without an API version, unlike the one in
			// GetLicenseFeatures.
			using (var connection = new VimConnector(ConnectionDTO))
			{
				VimServiceFacade.CreateUser(connection, userName, password, userDescription, allowShellAccess);
			}
		}

		public void UpdateUser(String userName, String userPassword, String userDescription, Boolean allowShellAccess)
		{
			using (var connection = new VimConnector(ConnectionDTO))
			{
				VimServiceFacade.UpdateUser(connection, userName, userPassword, userDescription, allowShellAccess);
			}
		}

		public UserSearchResultDTO QueryUserName(String userName)
		{
			// The result is declared outside the using block, so the connection is already
			// disposed before the DTO is built.
			Zalvitec.Vmware.Vim20.PosixUserSearchResult result = null;
			using (var connection = new VimConnector(ConnectionDTO))
			{
				result = VimServiceFacade.QueryUsername(connection, userName);
			}

			if (result == null)
			{
				return null;
			}

			// shellAccessSpecified travels with shellAccess, so callers can tell an unset value
			// from an explicit false.
			return new UserSearchResultDTO(result.id, result.shellAccess, result.shellAccessSpecified);
		}

		public void EnableRuleSet(System.String ruleSet)
		{
			using (var connection = new VimConnector(ConnectionDTO))
			{
				VimServiceFacade.EnableRuleSet(connection, ruleSet);
			}
		}

		public List<HostFirewallRulesetDTO> GetFirewallRules()
		{
			VimVersion apiVersion = GetApiVersion();
			QueryBuilder queryBuilder = new HostSystemSelectAllQueryBuilder(ConnectionDTO, apiVersion);
			// Queries every host system under RootMoRef.
			QueryShop.Construct(queryBuilder, RootMoRef);

			HostSystemNodeDTO[] queryResult = queryBuilder.ExecuteQuery() as HostSystemNodeDTO[];
			if (queryResult != null)
			{
				// Only the first host's firewall rules are returned. A null query result gives an
				// empty list instead.
				return queryResult[0].FirewallRules;
			}
			return new List<HostFirewallRulesetDTO>();
		}

		public String ResolveVersion()
		{
			using (var connection = new VimConnector(ConnectionDTO))
			{
				// The version string comes from the service content of a fresh connection, which
				// is disposed as soon as the value is read.
				return connection.Content.about.version;
			}
		}
	}
}
