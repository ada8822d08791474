#region

using System.Collections.Generic;
using System.Diagnostics;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Vmware.Vim25;

#endregion

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query
{
    /// <summary>
    /// Query object that encapsulates the retrieve properties query.
    /// </summary>
    internal class Query25 : IQuery<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec,
        ObjectContent, ManagedObjectReference>, IQuerySelect<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec
        , ObjectContent, ManagedObjectReference>, IQuerySelectAdd, IVersionedQuery
    {
        public Query25(string queryName, WebServiceConnectionDTO connectionInfo)
        {
            QueryName = queryName;
            ConnectionInfo = connectionInfo;


            ObjectSpecList = new List<ObjectSpec>();
            PropertyFilterSpecList = new List<PropertyFilterSpec>();
            PropertySpecList = new List<PropertySpec>();
            TraversalSpecList = new List<TraversalSpec>();
        }

        #region IQuerySelect ( fluent interface used for redundancy prevention )

        /// <summary>
        /// Allows for fluent like query select statement building.
        /// </summary>
        /// <example>
        /// IQuerySelect
        ///     Select
        ///      .Construct(HostsQueryBuilder)    <-- last selectset      
        ///      .Traverse(HostsQueryBuilder)
        ///      .Traverse(VMsQueryBuilder)
        ///      .Construct(VMsQueryBuilder)      <-- start selectset
        /// </example>
        public IQuerySelect<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec, ObjectContent,
            ManagedObjectReference> Select { get { return this; } }

        /// <summary>
        /// Allows for fluent like query select statement building.
        /// </summary>
        /// <example>
        /// IQuerySelect
        ///     SelectAdd
        ///      .Add(HostsQueryBuilder)         <-- additional root bases     
        ///      .Add(VMsQueryBuilder)           <-- additional root bases
        /// </example>
        public IQuerySelectAdd SelectAdd {
            // Returns this same query, so SelectAdd and Select share one build state.
            get { return this; } 
        }

        public ObjectSpec CurrentObjectSpec { get; set; }
        public PropertyFilterSpec CurrentPropertyFilterSpec { get; set; }

        #endregion


        #region Property

        public List<ObjectSpec> ObjectSpecList { get; private set; }
        public List<TraversalSpec> TraversalSpecList { get; private set; }
        public List<PropertyFilterSpec> PropertyFilterSpecList { get; private set; }
        public List<PropertySpec> PropertySpecList { get; private set; }
        public string QueryName { get; private set; }

        #endregion

        #region IVersionedQuery Members

        public VimVersion VimVersion
        {
            get { return VimVersion.Vim25; }
        }

        public string Version
        {
            // Passed to RetryMechanism as the API version for the connection.
            get { return "2.5"; }
        }

        #endregion

        #region IQuery Members

        public WebServiceConnectionDTO ConnectionInfo { get; private set; }

        /// <summary>
        /// Execute the query built from the IQueryBuilderParts.
        /// </summary>
        public object[] Execute()
        {
            var r = new RetryMechanism<ObjectContent[]>
                        {
                            ConnectionInfo = ConnectionInfo,
                            Timeout = QueryHelper.Timeout,
                            Version = Version,
                        };

            return r.Retry(connector =>
                               {
                                   // Each retry attempt disposes its connector when the attempt
                                   // ends.
                                   using (var _vim = connector)
                                   {
                                       var stopWatch = new Stopwatch();
                                       // The timing covers only the RetrieveProperties call, not
                                       // connecting or logging.
                                       stopWatch.Start();

                                       ObjectContent[] rslt = VimServiceFacade.RetrieveProperties(connector,
                                                                                                  GetQuery());

                                       stopWatch.Stop();
                                       Logger.Get().
                                           WriteDebug(string.Format("{0} completed in {1} seconds.", QueryName,
                                                                    stopWatch.Elapsed.TotalSeconds));
                                       Logger.Get().WriteObject("Query Results", rslt, true);
                                       // The ObjectContent array is returned through object[] by
                                       // array covariance.
                                       return rslt;
                                   }
                               });
        }

        /// <summary>
        /// Get a query object for the RetrieveProperties method.
        /// </summary>
        /// <returns></returns>
        public PropertyFilterSpec[] GetQuery()
        {
            // Filter specs still open are included, but their propSet and objectSet stay unset
            // until BuildCurrentPropertyFilterSpec runs.
            return PropertyFilterSpecList.ToArray();
        }

        /// <summary>
        /// Adds an object spec to the current property filter spec manager.
        /// </summary>
        /// <param name="obj">Valid values of obj are HostSystem, MachineVM, etc.</param>
        public void AddObjectSpec(object obj)
        {
            if (CurrentPropertyFilterSpec == null)
                throw new System.InvalidOperationException("An object spec cannot be added unless an property filter spec has been added first.");

            // Complete any currently activce ObjectSpec first before adding the new ObjectSpec.
            BuildCurrentObjectSpec();

            var objSpec = GetObjectSpec(obj);
            ObjectSpecList.Add(objSpec);

            CurrentObjectSpec = objSpec;
        }

        public void AddObjectSpec(string type, string pathSet)
        {
            if (CurrentPropertyFilterSpec == null)
                throw new System.InvalidOperationException("An object spec cannot be added unless an property filter spec has been added first.");

            // Complete any currently activce ObjectSpec first before adding the new ObjectSpec.
            BuildCurrentObjectSpec();

            var objSpec = GetObjectSpec(type, pathSet);
            ObjectSpecList.Add(objSpec);

            CurrentObjectSpec = objSpec;
        }

        /// <summary>
        /// Adds a transversal spec to the current object spec. 
        /// </summary>
        /// <param name="type">The managed object type in which the traversal will start.</param>
        /// <param name="path">The path name to the 'attribte' to traverse ( VM's attribte in a host object i.e vms)</param>
        /// <param name="selectSetNames">An array of select set names to traverse to.</param>
        public void AddTraversalSpec(string type, string path, params string[] selectSetNames)
        {
            AddTraversalSpec(type, path, false, selectSetNames);
        }

        /// <summary>
        /// Adds a transversal spec to the current object spec. 
        /// </summary>
        /// <param name="type">The managed object type in which the traversal will start.</param>
        /// <param name="path">The path name to the 'attribte' to traverse ( VM's attribte in a host object i.e vms)</param>
        /// <param name="skip">Typically 'false', if 'true' then you'll skip an object.</param>
        /// <param name="selectSetNames">An array of select set names to traverse to.</param>
        public void AddTraversalSpec(string type, string path, bool skip, params string[] selectSetNames)
        {
            // This checks the list, not CurrentObjectSpec. A traversal spec is accepted while no
            // object spec is current, but it only survives if one becomes current before the next
            // build.
            if (ObjectSpecList.Count == 0)
                throw new System.InvalidOperationException("A transverals spec cannot be added unless an object spec has been added first.");

            var transversalSpec = GetTraversalSpec(type, path, skip, selectSetNames);
            TraversalSpecList.Add(transversalSpec);
        }

        /// <summary>
        /// Adds a property spec to the current property filter spec.
        /// </summary>
        /// <param name="type">The managed object type for this property spec.</param>
        /// <param name="pathSet">An array of path sets to bring back values from.</param>
        public void AddPropertySpec(string type, params string[] pathSet)
        {
            if (CurrentPropertyFilterSpec == null)
                throw new System.InvalidOperationException("A property spec cannot be added unless an property filter spec has been added first.");

            PropertySpec propertySpec = GetPropertySpec(type, pathSet);
            PropertySpecList.Add(propertySpec);
        }

        /// <summary>
        /// Adds a property filter spec to the query.
        /// </summary>
        /// <remarks>
        /// You can only have one object spec active at any time. Adding a new one, will finalize
        /// the current one.
        /// </remarks>
        public void AddPropertyFilterSpec()
        {
            PropertyFilterSpec propFilterSpec = GetPropertyFilterSpec();
            PropertyFilterSpecList.Add(propFilterSpec);

            CurrentPropertyFilterSpec = propFilterSpec;
            // The pending lists are not cleared here. Specs added before this call and not yet
            // built go into whichever filter spec is built next.
            CurrentObjectSpec = null;
        }

        /// <summary>
        /// Constructed the current object spec being used.
        /// </summary>
        /// <remarks>
        /// This methods allows for procedural types to use the fluent.
		///		query.Select
		///		     .Construct(HostsQueryBuilder)
		///		     .Traverse(HostsQueryBuilder);
		/// 
		///	query.AddTraversalSpec("ComputeResources", "browseResources", new [] { "browseResources" });
		///	query.AddTraversalSpec("Datacenters", "browseDatacenter", new [] { "browseResources" });
		/// 
		/// Much like the following does.  However; when adding LiveMigrateQueryBuilder, it requires
		/// another object spec to be added before adding the LiveMigrateQueryBuilder.
		/// 
		///		query.AddObjectSpec( ManagedObject );
		///	query.Construct(HostsQueryBuilder)
		///	       .Traverse(LiveMigrateQueryBuilder);
        /// </remarks>
        public void BuildCurrentObjectSpec()
        {
            // Complete the ObjectSpec we are currently working on, if any.
            if (CurrentObjectSpec != null)
            {
                // Traversal specs added since the last object spec attach to it as one selectSet.
                // With none pending, selectSet keeps its prior value, null for a fresh spec.
                if ( TraversalSpecList.Count > 0 )
                    CurrentObjectSpec.selectSet = TraversalSpecList.ToArray();
            }

            // The list is cleared even when no object spec is current, so traversal specs added
            // then are dropped without being attached.
            TraversalSpecList.Clear();
            CurrentObjectSpec = null;
        }

        public void BuildCurrentPropertyFilterSpec()
        {
            // Requires an open property filter spec. Everything pending goes into it: all property
            // specs and object specs added since the last build, then both lists are emptied.
            CurrentPropertyFilterSpec.propSet = PropertySpecList.ToArray();
            CurrentPropertyFilterSpec.objectSet = ObjectSpecList.ToArray();

            PropertySpecList.Clear();
            ObjectSpecList.Clear();

            CurrentPropertyFilterSpec = null;

            // pending any open Transversal spec.
            BuildCurrentObjectSpec();
        }

        public TraversalSpec GetTraversalSpec(string type, string path, params string[] selectSetNames)
        {
            return GetTraversalSpec(type, path, false, selectSetNames);
        }

        public TraversalSpec GetTraversalSpec(string type, string path, bool skip, params string[] selectSetNames)
        {
            var transversalSpec = new TraversalSpec
            {
                type = type,
                path = path,
                name = string.Format("{0}_{1}", type, path),
                skip = skip,
                selectSet = new SelectionSpec[selectSetNames.Length]
            };

            for (var i = 0; i < selectSetNames.Length; i++)
                transversalSpec.selectSet[i] = new SelectionSpec {name = selectSetNames[i]};

            return transversalSpec;
        }

        public ObjectSpec GetObjectSpec(string type, string pathSet)
        {
            var objSpec = new ObjectSpec
            {
                obj = new ManagedObjectReference
                {
                    type = type,
                    Value = pathSet
                }          
            };
            return objSpec;
        }

        public ObjectSpec GetObjectSpec(object obj)
        {
            // Anything other than a ManagedObjectReference gives a null spec.
            var mo = obj as ManagedObjectReference;
            if (mo == null)
                return null;

            var objSpec = new ObjectSpec
            {
                obj = mo
            };

            return objSpec;
        }

        public PropertySpec GetPropertySpec(string type, params string[] pathSet)
        {
            var propSpec = new PropertySpec
            {
                type = type,
                pathSet = pathSet
            };
            
            return propSpec;
        }

        public PropertyFilterSpec GetPropertyFilterSpec()
        {
            var propFilterSpec = new PropertyFilterSpec();

            return propFilterSpec;
        }

        #endregion
    }
}
