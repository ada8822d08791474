using System;
using System.Runtime.InteropServices;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.DTO;
using VC2 = Zalvitec.Vmware.Vim20;
using VC25 = Zalvitec.Vmware.Vim25;
using VC4 = Zalvitec.Vmware.Vim40;
using VC5 = Zalvitec.Vmware.Vim50;
using VimServicefacadeModel = Zalvitec.ixleVan.Facade.DTO.VirtualizationDTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query
{
    /// <summary>
    /// Base for property collector queries. Subclasses add specs through the Add* helpers, and
    /// ExecuteQuery closes the current filter spec, runs it and maps the raw content with
    /// BuildResult.
    /// </summary>
    [Guid("4FC95E88-7C3B-445F-AE42-1161DEDFBB07")]
    internal abstract class QueryBuilder
    {
        protected readonly WebServiceConnectionDTO _connectionInfo;
        /// <summary>
        /// Every Add* and Build* call delegates to this versioned query.
        /// </summary>
        private readonly IQuerySelectAdd _query;

        internal enum QueryRootType
        {
            DefaultHost,
            VCFolder,
            HostFolder,
        }

        #region Methods that must be implemented by subclasses

        /// <summary>
        /// Builds the traversal spec for the objects we are going to return
        /// from the query
        /// </summary>
        internal abstract void BuildTraversalSpec();


        /// <summary>
        /// Build the Property Spec
        /// </summary>
        internal abstract void BuildPropertySpec();

        /// <summary>
        /// Build our return object from the returned array of PopertyFilterUpdatet.objectSet
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        internal abstract VimServicefacadeModel[] BuildResult(object[] content);
        #endregion


        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="queryName">the name of the VIM query</param>
        /// <param name="connectionInfo">information about the server connection</param>
        protected QueryBuilder(string queryName, WebServiceConnectionDTO connectionInfo)
        {
            _connectionInfo = connectionInfo;
            // Defaults to the Vim20 binding when no version is given.
            _query = QueryHelper.GetVersionedQuery(queryName, connectionInfo, VimVersion.Vim20);
            // Each constructor opens a filter spec so that later Add* calls have one to fill. It
            // runs before the subclass constructor body, so subclass fields are still unset at
            // this point.
            AddPropertyFilterSpec();

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="queryName">the name of the VIM query</param>
        /// <param name="connectionInfo">information about the server connection</param>
        /// <param name="version">the vim versio to use for this query</param>
        protected QueryBuilder(string queryName, WebServiceConnectionDTO connectionInfo, VimVersion version)
        {
            _connectionInfo = connectionInfo;
            _query = QueryHelper.GetVersionedQuery(queryName, connectionInfo, version);
            AddPropertyFilterSpec();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="queryName">the name of the VIM query</param>
        /// <param name="connectionInfo">information about the server connection</param>
        /// <param name="version">the vim versio to use for this query</param>
        protected QueryBuilder(string queryName, WebServiceConnectionDTO connectionInfo, string version)
        {
            _connectionInfo = connectionInfo;
            _query = QueryHelper.GetVersionedQuery(queryName, connectionInfo, version);
            AddPropertyFilterSpec();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Add a property filter spec to the query
        /// </summary>
        public void AddPropertyFilterSpec()
        {
            _query.AddPropertyFilterSpec();
        }


        /// <summary>
        /// Add a property spec
        /// </summary>
        /// <param name="type">the type of object to return</param>
        /// <param name="pathSet">the names of the fielda to return</param>
        public void AddPropertySpec(string type, params string[] pathSet)
        {
            _query.AddPropertySpec(type, pathSet);
        }
        public void AddPropertySpec(string type, System.Collections.Generic.List<string> pathSet)
        {
            // A null list throws here.
            AddPropertySpec(type, pathSet.ToArray());
        }
        /// <summary>
        /// Add an object specification for this property collector
        /// </summary>
        /// <param name="obj">Ths type of the managed object</param>

        public void AddObjectSpec(object obj)
        {
            _query.AddObjectSpec(obj);
        }

        /// <summary>
        /// Add an object specification for this property collector
        /// </summary>
        /// <param name="type">the managed object type</param>
        /// <param name="pathSet">the moref id</param>
        public void AddObjectSpec(string type, string pathSet)
        {
            _query.AddObjectSpec(type, pathSet);
        }


        /// <summary>
        /// Add a traversal spec
        /// </summary>
        /// <param name="type">the type of object to traverse</param>
        /// <param name="path">the name of the object to traverse</param>
        /// <param name="selectSetNames">an array of  path names</param>
        public void AddTraversalSpec(string type, string path, params string[] selectSetNames)
        {
            _query.AddTraversalSpec(type, path, selectSetNames);
        }


        /// <summary>
        /// Add a traversal spec
        /// </summary>
        /// <param name="type">the type of object to traverse</param>
        /// <param name="path">the name of the object to traverse</param>
        /// <param name="skip">whether or not to skip this specification</param>
        /// <param name="selectSetNames">an array of  path names</param>
        public void AddTraversalSpec(string type, string path, bool skip, params string[] selectSetNames)
        {
            _query.AddTraversalSpec(type, path, skip, selectSetNames);
        }


        /// <summary>
        /// Build the current object spec
        /// </summary>
        public void BuildCurrentObjectSpec()
        {

            _query.BuildCurrentObjectSpec();
        }


        /// <summary>
        /// Build the current PropertyFilterSpec
        /// </summary>
        public void BuildCurrentPropertyFilterSpec()
        {
            _query.BuildCurrentPropertyFilterSpec();
        }

        /// <summary>
        /// Reports the version held by the query, which decides which binding's
        /// ManagedObjectReference applies.
        /// </summary>
        public VimVersion Version
        {
            get { return _query.VimVersion; }
        }
        /// <summary>
        /// Execute the query and return a service facade object
        /// </summary>
        /// <returns>the result as a service facade model object</returns>
        public VimServicefacadeModel[] ExecuteQuery()
        {
            // Closes the spec being built, so anything added after the last explicit build is
            // included.
            BuildCurrentPropertyFilterSpec();

            object[] content = _query.Execute();

            // A null result from the query is returned as null, not as an empty array; callers
            // must check for it.
            if (content != null)
                return BuildResult(content);

            return null;
        }
        #endregion

        #region Query object spec building methods that can be overridden in subclasses
        /// <summary>
        /// Host connections start from the host root folder, vCenter connections from the vCenter
        /// root folder, and any other connection type from the default host.
        /// </summary>
        internal virtual QueryRootType GetRootType()
        {
            QueryRootType origin = QueryRootType.DefaultHost;
            if (_connectionInfo is HostConnectionDTO)
                origin = QueryRootType.HostFolder;
            else if (_connectionInfo is VcConnectionDTO)
                origin = QueryRootType.VCFolder;

            return origin;
        }
        internal virtual void BuildVCObjectSpec()
        {
            // Root folder reference on a vCenter server.
            AddObjectSpec("Folder", "group-d1");
        }
        internal virtual void BuildHostObjectSpec()
        {
            // Root folder reference on a standalone host.
            AddObjectSpec("Folder", "ha-folder-root");
        }
        internal virtual void BuildCustomObjectSpec(string type, string pathSet)
        {
            AddObjectSpec(type, pathSet);
        }
        /// <summary>
        /// One overload per binding, because each generated namespace has its own
        /// ManagedObjectReference type. All of them pass the reference on unchanged.
        /// </summary>
        internal virtual void BuildCustomObjectSpec(VC2.ManagedObjectReference mob)
        {
            AddObjectSpec(mob);
        }
        internal virtual void BuildCustomObjectSpec(VC25.ManagedObjectReference mob)
        {
            AddObjectSpec(mob);
        }
        internal virtual void BuildCustomObjectSpec(VC4.ManagedObjectReference mob)
        {
            AddObjectSpec(mob);
        }
        internal virtual void BuildCustomObjectSpec(VC5.ManagedObjectReference mob)
        {
            AddObjectSpec(mob);
        }

        internal virtual void BuildDefaultHostObjectSpec()
        {
            // Host system reference on a standalone host.
            AddObjectSpec("HostSystem", "ha-host");
        }
        #endregion
    }
}
