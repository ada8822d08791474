/*
 * Loads the vSphere inventory once from the root folder with a deep property query, caches it, and
 * answers lookups by walking it. Each search clones the cached root and runs a depth-first walk
 * along Links. At each node an evaluator delegate decides whether to collect it, collect it and
 * stop, or pass over it. Nodes already visited are skipped. Some lookups instead go straight to
 * the server through a fresh VimConnector. Clear and Dispose drop the cache, so the next
 * RootFolder access reloads it.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
	public class VimHierarchy : IDisposable
	{
		/// <summary>
		/// Verdict of an evaluator: AddAndExit collects the node and stops the whole walk,
		/// AddAndContinue collects it and keeps going, and Ignore only keeps going.
		/// </summary>
		private enum EvaluationResult
		{
			AddAndExit,
			AddAndContinue,
			Ignore
		}

		object syncRoot = new object();
		private FolderEntity rootFolder = null;
		private WebServiceConnectionDTO connection = default(WebServiceConnectionDTO);
		/// <summary>
		/// Passed to every VimConnector this class opens; the one-argument constructor sets -1.
		/// </summary>
		private int timeout = -1;

		public VimHierarchy(WebServiceConnectionDTO connectionInfo) :
			this(connectionInfo, -1)
		{
		}

		public VimHierarchy(WebServiceConnectionDTO connectionInfo, int timeout)
		{
			this.connection = connectionInfo;
			this.timeout = timeout;
		}

		~VimHierarchy()
		{
			Dispose(false);
		}

		public int Timeout
		{
			get { return this.timeout; }
			set { this.timeout = value; }
		}

		private bool Traverse<T>(VimEntity startEntity, IList<VimEntity> visited,
			IList<T> results, Evaluator evaluator) where T : VimEntity
		{
			if (results == null) {
				throw new ArgumentNullException("results");
			}

			// Visited membership uses VimEntity.Equals, so a node reached through several links is
			// evaluated and expanded only once.
			if (visited.Contains(startEntity) == false) {
				visited.Add(startEntity);

				EvaluationResult evaluation = evaluator(startEntity);

				if (evaluation == EvaluationResult.AddAndContinue) {
					// as yields null for a node that is not a T, but every evaluator here collects
					// only nodes of the requested type.
					results.Add(startEntity as T);
				}
				else if (evaluation == EvaluationResult.AddAndExit) {
					results.Add(startEntity as T);
					// Abort
					return false;
				}

				foreach (VimEntity entity in startEntity.Links) {
					// A false from any child unwinds every level at once, so AddAndExit ends the
					// whole search.
					if (this.Traverse(entity, visited, results, evaluator) == false) {
						// Abort
						return false;
					}
				}
			}

			return true;
		}

		private delegate EvaluationResult Evaluator(VimEntity entity);

		private void Traverse<T>(VimEntity startEntity, IList<T> results, Evaluator evaluator) where T : VimEntity
		{
			List<VimEntity> visited = new List<VimEntity>(100);

			this.Traverse<T>(startEntity, visited, results, evaluator);
		}

		private IList<T> Traverse<T>(Evaluator evaluator) where T : VimEntity
		{
			return this.Traverse<T>(evaluator, 500);
		}

		private IList<T> Traverse<T>(Evaluator predicate, int defaultListSize) where T : VimEntity
		{
			List<T> entitites = new List<T>(defaultListSize);

			// Each search walks a fresh clone of the cached tree, so returned entities are
			// detached from the cache. The first call may load the tree through RootFolder.
			FolderEntity rootEntity = this.RootFolder.Clone() as FolderEntity;

			this.Traverse<T>(rootEntity, entitites, predicate);

			return entitites;
		}

		public virtual FolderEntity RootFolder
		{
			get {
				// Locking on SyncRoot keeps concurrent first callers from loading twice. The
				// connector is disposed before the tree is built from the fetched properties.
				lock (this.SyncRoot) {
					if (this.rootFolder == null) {
						ObjectContent[] properties = null;

						DeepQuery query = null;
						using (VimConnector connector = new VimConnector(this.ConnectionInfo, this.timeout)) {
							query = new DeepQuery(connector.RootFolder);
							properties = VimServiceFacade.RetrieveProperties(connector, query.PropertyFilterSpec);
						}

						this.rootFolder = query.Build(properties) as FolderEntity;
					}
				}

				return this.rootFolder;
			}
		}

		public virtual object SyncRoot
		{
			get { return this.syncRoot; }
		}

		protected WebServiceConnectionDTO ConnectionInfo
		{
			get { return this.connection; }
		}

		public virtual IList<T> FindAllByName<T>(string name) where T : VimEntity
		{
			return this.Traverse<T>(
				delegate(VimEntity o) {
					// A null name matches every entity of type T.
					return (o is T && (name == null ||
						o.Name == name) ? EvaluationResult.AddAndContinue : EvaluationResult.Ignore);
				});
		}

		public virtual T FindFirstByName<T>(string name) where T : VimEntity
		{
			T result = default(T);
			this.Traverse<T>(
				delegate(VimEntity o) {
					// The first match is captured in the closure and the list Traverse fills is
					// dropped; default(T) comes back when nothing matches.
					if (o is T && (name == null ||
						o.Name == name)) {

						result = o as T;
						return EvaluationResult.AddAndExit;
					}

					return EvaluationResult.Ignore;
				});

			return result;
		}

		public virtual IList<T> FindAll<T>() where T : VimEntity
		{
			return this.Traverse<T>(
				delegate(VimEntity o) {
					return (o is T ? EvaluationResult.AddAndContinue : EvaluationResult.Ignore);
				});
		}

		public virtual T FindByReference<T>(ManagedObjectReference objRef) where T : VimEntity
		{
			return this.FindAnyByReference(objRef) as T;
		}

		public virtual VimEntity FindAnyByReference(ManagedObjectReference objRef)
		{
			ExtendedManagedObjectReference mor = new ExtendedManagedObjectReference(objRef);

			VimEntity result = null;
			// Initial capacity 0, because at most one entity is collected.
			this.Traverse<VimEntity>(
				delegate(VimEntity o) {
					if (mor == o.Reference) {
						result = o;
						return EvaluationResult.AddAndExit;
					}

					return EvaluationResult.Ignore;
				}, 0);
			return result;
		}

		public VirtualMachineEntity FindVirtualMachineByConfigPath(DatastorePath configPath)
		{
			using (new Tracer()) {
				VirtualMachineEntity result = null;
				this.Traverse<VirtualMachineEntity>(
					delegate(VimEntity o) {
						VirtualMachineEntity vm = o as VirtualMachineEntity;
						if (vm != null) {
							if (configPath == vm.ConfigPath) {
								result = vm;
								return EvaluationResult.AddAndExit;
							}
						}

						return EvaluationResult.Ignore;
					});

				return result;
			}
		}

		public IList<VirtualMachineEntity> FindAllVirtualMachinesByHost(string host)
		{
			using (new Tracer()) {
				return this.Traverse<VirtualMachineEntity>(
					delegate(VimEntity o) {
						VirtualMachineEntity vm = o as VirtualMachineEntity;
						if (vm != null) {
							// Compares the exact name of each machine's host.
							if (host == vm.Host.Name) {
								return EvaluationResult.AddAndContinue;
							}
						}

						return EvaluationResult.Ignore;
					});
			}
		}

		public VirtualMachineEntity FindVirtualMachineByIP(string ipAddress)
		{
			using (new Tracer()) {
				VirtualMachineEntity result = null;
				this.Traverse<VirtualMachineEntity>(
					delegate(VimEntity o) {
						VirtualMachineEntity vm = o as VirtualMachineEntity;
						if (vm != null) {
							if (ipAddress == vm.GuestIP) {
								result = vm;
								return EvaluationResult.AddAndExit;
							}
						}

						return EvaluationResult.Ignore;
					});

				return result;
			}
		}

		public IList<VirtualMachineEntity> FindAllVirtualMachines(ManagedObjectReference below)
		{
			using (new Tracer()) {
				// Hosts, resource pools and compute resources answer from their own collected
				// lists; any other object falls back to a walk below it.
				VimEntity belowObj = this.FindAnyByReference(below);

				List<VirtualMachineEntity> results = new List<VirtualMachineEntity>(100);

				HostSystemEntity host = belowObj as HostSystemEntity;
				if (host != null) {
					results.AddRange(host.VirtualMachines);
					return results;
				}
				
				ResourcePoolEntity resourcePool = belowObj as ResourcePoolEntity;
				if (resourcePool != null) {
					results.AddRange(resourcePool.VirtualMachines);
					return results;
				}

				ComputeResourceEntity computeResource = belowObj as ComputeResourceEntity;
				if (computeResource != null) {
					// A compute resource or cluster gathers the machines of each of its hosts.
					foreach (HostSystemEntity hostEnt in computeResource.Hosts) {
						results.AddRange(hostEnt.VirtualMachines);
					}

					return results;
				}

				this.Traverse<VirtualMachineEntity>(belowObj, results,
					delegate(VimEntity o) {
						VirtualMachineEntity vm = o as VirtualMachineEntity;
						if (vm != null) {
							// The walk follows Links, which can lead outside belowObj's subtree,
							// so the Parent check keeps only machines beneath it.
							if (belowObj.IsDescendentOrSelf(o)) {
								return EvaluationResult.AddAndContinue;
							}
						}

						return EvaluationResult.Ignore;
					});

				return results;
			}
		}

		public VirtualMachineEntity FindVirtualMachineByUuid(Guid value)
		{
			using (new Tracer()) {
				// Bypasses the cached tree: the server resolves the UUID, and only that machine is
				// fetched with a ShallowQuery. The result is null if no reference comes back.
				using (VimConnector connector = new VimConnector(this.ConnectionInfo, this.timeout)) {
					ManagedObjectReference vmReference = VimServiceFacade.FindByUuid(connector, value);

					if (vmReference != null) {
						return this.ExecuteQuery<VirtualMachineEntity>(new ShallowQuery(vmReference));
					}
					else {
						return null;
					}
				}
			}
		}

		public IList<HostSystemEntity> FindAllHosts(ManagedObjectReference below)
		{
			using (new Tracer()) {
				VimEntity belowObj = this.FindAnyByReference(below);

				List<HostSystemEntity> results = new List<HostSystemEntity>(100);
				this.Traverse<HostSystemEntity>(belowObj, results,
					delegate(VimEntity o) {
						HostSystemEntity host = o as HostSystemEntity;
						if (host != null) {
							// Same Parent check as for machines, dropping hosts reached through
							// links outside belowObj.
							if (belowObj.IsDescendentOrSelf(o)) {
								return EvaluationResult.AddAndContinue;
							}
						}

						return EvaluationResult.Ignore;
					});

				return results;
			}
		}

		public HostSystemEntity FindHostByIp(string ipAddress)
		{
			using (new Tracer()) {
				using (VimConnector connector = new VimConnector(this.ConnectionInfo, this.timeout)) {
					// Bypasses the cache: the server resolves the IP to a reference, and a
					// DeepQuery from it builds a fresh tree whose root is returned as a host.
					ManagedObjectReference hostReference = VimServiceFacade.FindByIp(connector, ipAddress);

					DeepQuery query = new DeepQuery(hostReference);
					ObjectContent[] properties = VimServiceFacade.RetrieveProperties(connector, query.PropertyFilterSpec);
					return query.Build(properties) as HostSystemEntity;
				}
			}
		}

		public HostSystemEntity FindHostByDnsName(string DnsName)
		{
			using (new Tracer()) {
				using (VimConnector connector = new VimConnector(this.ConnectionInfo, this.timeout)) {
					// Same path as FindHostByIp, resolving by DNS name instead.
					ManagedObjectReference hostReference = VimServiceFacade.FindByDnsName(connector, DnsName);

					DeepQuery query = new DeepQuery(hostReference);
					ObjectContent[] properties = VimServiceFacade.RetrieveProperties(connector, query.PropertyFilterSpec);
					return query.Build(properties) as HostSystemEntity;
				}
			}
		}

		public string GetVersion()
		{
			using (VimConnector connector = new VimConnector(this.ConnectionInfo, this.timeout)) {
				// Opens a connection only to read the full product name from the service content.
				return connector.Content.about.fullName;
			}
		}

		public T ExecuteQuery<T>(VimEntityQuery entityQuery) where T : VimEntity
		{
			ObjectContent[] properties = null;

			using (VimConnector connector = new VimConnector(this.ConnectionInfo, this.Timeout)) {
				// The connection closes before Build, which works on the fetched array alone; the
				// result is null when the built root is not a T.
				properties = VimServiceFacade.RetrieveProperties(connector, entityQuery.PropertyFilterSpec);
			}

			return entityQuery.Build(properties) as T;
		}

		public virtual void Clear()
		{
			lock (this.SyncRoot) {
				// Takes the same lock as RootFolder, so the next access reloads from the server.
				this.rootFolder = null;
			}
		}

		public void Dispose()
		{
			// Both Dispose paths only drop the cached tree; finalization is suppressed first.
			GC.SuppressFinalize(this);
			this.Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			this.rootFolder = null;
		}
	}
}
