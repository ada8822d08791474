using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Vmware.Vim20;


namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query
{
    /// <summary>
    /// Builds a VIM 2.0 property collector request. Calls must follow a fixed order:
    /// AddPropertyFilterSpec, then AddObjectSpec, then AddTraversalSpec and AddPropertySpec, then
    /// BuildCurrentPropertyFilterSpec. Traversal specs stay pending until the next AddObjectSpec or
    /// build commits them.
    /// </summary>
    internal class Query20 : IQuery<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec, ObjectContent, ManagedObjectReference>, IQuerySelect<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec, ObjectContent, ManagedObjectReference>, IQuerySelectAdd, IVersionedQuery
    {
        public Query20(string queryName, WebServiceConnectionDTO connectionInfo)
        {
            this.QueryName = queryName;
            this.ConnectionInfo = connectionInfo;

            this.ObjectSpecList = new List<ObjectSpec>();
            this.PropertyFilterSpecList = new List<PropertyFilterSpec>();
            this.PropertySpecList = new List<PropertySpec>();
            this.TraversalSpecList = new List<TraversalSpec>();
        }

        #region IQuery Members
        /// <summary>
        /// Query construction begin.
        /// </summary>
        public IQuerySelect<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec, ObjectContent, ManagedObjectReference> Select
        {
            // Select and SelectAdd both return this instance, so specs added through either land
            // in the same lists.
            get { return this; }
        }

        /// <summary>
        /// Additional Query construction.
        /// </summary>
        public IQuerySelectAdd SelectAdd
        {
            get { return this; }
        }

        /// <summary>
        /// Current ObjectSpec that is associated with the query.
        /// </summary>
        public ObjectSpec CurrentObjectSpec { get; set; }

        /// <summary>
        /// Current PropertyFilterSpec that is associated with the query.
        /// </summary>
        public PropertyFilterSpec CurrentPropertyFilterSpec { get; set; }

        /// <summary>
        /// List of ObjectSpec's that are associated with the query.
        /// </summary>
        public List<ObjectSpec> ObjectSpecList { get; private set; }

        /// <summary>
        /// List of TraversalSpec's that are associated with the query.
        /// </summary>
        public List<TraversalSpec> TraversalSpecList { get; private set; }

        /// <summary>
        /// List of PropertyFilterSpec's that are associated with the query.
        /// </summary>
        public List<PropertyFilterSpec> PropertyFilterSpecList { get; private set; }

        /// <summary>
        /// List of PropertySpec's that are associated with the query.
        /// </summary>
        public List<PropertySpec> PropertySpecList { get; private set; }

        /// <summary>
        /// Name of the query.
        /// </summary>
        public string QueryName { get; private set; }

        #endregion

        public VimVersion VimVersion
        {
            get { return VimVersion.Vim20; }
        }

        /// <summary>
        /// Execute passes this string, not VimVersion, to RetryMechanism.
        /// </summary>
        public string Version
        {
            get
            {
                return "2.0";
            }
        }

        public WebServiceConnectionDTO ConnectionInfo { get; private set; }

        #region ISoapQuery Members

        /// <summary>
        /// Execute the query.
        /// </summary>
        /// <returns>An ObjectContent[].</returns>
        public object[] Execute()
        {
            RetryMechanism<ObjectContent[]> query = new RetryMechanism<ObjectContent[]>
            {
                ConnectionInfo = this.ConnectionInfo,
                Timeout = QueryHelper.Timeout,
                Version = this.Version
            };
            return query.Retry(connector =>
            {
                // The connector for each attempt is disposed when that attempt ends, whether it
                // returns or throws.
                using (connector)
                {

                    // Timing covers only the RetrieveProperties call of the attempt that
                    // succeeded, not earlier failed attempts.
                    System.Diagnostics.Stopwatch fullTime = new System.Diagnostics.Stopwatch();
                    fullTime.Start();
                    ObjectContent[] results = VimServiceFacade.RetrieveProperties(connector, this.GetQuery());
                    fullTime.Stop();

                    Logger.Get().WriteDebug(string.Format("{0} completed in {1} seconds.", QueryName, fullTime.Elapsed.TotalSeconds));
                    Logger.Get().WriteObject("Query Results", results, true);
                    return results;
                }
            });
        }

        #endregion

        #region ISoapQuerySelect, ISoapQuerySelectAdd Members

        /// <summary>
        /// Get the PropertyFilterSpec associated with the query.
        /// </summary>
        /// <returns>An array of PropertyFilterSpec's.</returns>
        public PropertyFilterSpec[] GetQuery()
        {
            // A filter spec gets its propSet and objectSet only once
            // BuildCurrentPropertyFilterSpec has run for it.
            return this.PropertyFilterSpecList.ToArray();
        }

        /// <summary>
        /// Adds a root (start) object.
        /// </summary>
        /// <param name="obj">An object of ManagedObjectReference.</param>
        public void AddObjectSpec(object obj)
        {
            // Object specs belong to the current filter, so a filter must have been started first.
            if (this.CurrentPropertyFilterSpec == null)
            {
                throw new InvalidOperationException("An object spec cannot be added unless an property filter spec has been added first.");
            }

            // If we are adding a new root and we have a current root.
            BuildCurrentObjectSpec();

            // Pending traversal specs were committed to the previous root just above, so none
            // carry over to this new one.
            ObjectSpec objectSpec = GetObjectSpec(obj);
            this.ObjectSpecList.Add(objectSpec);
            // Traversal specs added from now on accumulate for this root.
            this.CurrentObjectSpec = objectSpec;
        }

        /// <summary>
        /// Adds a root (start) object.
        /// </summary>
        /// <param name="type">An object type.</param>
        /// <param name="pathSet">An object identifier.</param>
        public void AddObjectSpec(string type, string pathSet)
        {
            if (this.CurrentPropertyFilterSpec == null)
            {
                throw new InvalidOperationException("An object spec cannot be added unless an property filter spec has been added first.");
            }

            // If we are adding a new root and we have a current root.
            BuildCurrentObjectSpec();

            ObjectSpec objectSpec = GetObjectSpec(type, pathSet);
            this.ObjectSpecList.Add(objectSpec);
            this.CurrentObjectSpec = objectSpec;
        }

        /// <summary>
        /// Adds a traversal spec to the query.
        /// </summary>
        /// <param name="type">The type of object to traverse.</param>
        /// <param name="path">Additional parameter for the type (see SOAP API for object/comobject/constructor for constraints).</param>
        /// <param name="selectSetNames">An array of select set names for this traversal spec.</param>
        public void AddTraversalSpec(string type, string path, params string[] selectSetNames)
        {
            this.AddTraversalSpec(type, path, false, selectSetNames);
        }

        /// <summary>
        /// Adds a traversal spec to the query.
        /// </summary>
        /// <param name="type">The type of object to traverse.</param>
        /// <param name="path">Additional parameter for the type (see SOAP API for object/comobject/constructor for constraints).</param>
        /// <param name="skip">A flag to indicate whether this traversal has to be skipped (exclude the root object).</param>
        /// <param name="selectSetNames">An array of select set names for this traversal spec.</param>
        public void AddTraversalSpec(string type, string path, bool skip, params string[] selectSetNames)
        {
            // Traversal specs are committed only into CurrentObjectSpec by BuildCurrentObjectSpec,
            // so this filter must already have an object spec.
            if (this.ObjectSpecList.Count == 0)
            {
                throw new InvalidOperationException("A transverals spec cannot be added unless an object spec has been added first.");
            }

            TraversalSpec traversalSpec = GetTraversalSpec(type, path, skip, selectSetNames);
            this.TraversalSpecList.Add(traversalSpec);
        }

        /// <summary>
        /// Adds a property spec to the query.
        /// </summary>
        /// <param name="type">The type of object we want to collect from.</param>
        /// <param name="pathSet">The properties to collect.</param>
        public void AddPropertySpec(string type, params string[] pathSet)
        {
            if (this.CurrentPropertyFilterSpec == null)
            {
                throw new InvalidOperationException("A property spec cannot be added unless an property filter spec has been added first.");
            }

            // Property specs accumulate here and are copied into propSet by
            // BuildCurrentPropertyFilterSpec.
            PropertySpec propertySpec = GetPropertySpec(type, pathSet);
            this.PropertySpecList.Add(propertySpec);
        }

        /// <summary>
        /// Adds a property filter spec to the query.
        /// </summary>
        public void AddPropertyFilterSpec()
        {
            PropertyFilterSpec propertyFilterSpec = GetPropertyFilterSpec();
            this.PropertyFilterSpecList.Add(propertyFilterSpec);

            this.CurrentPropertyFilterSpec = propertyFilterSpec;
            // A new filter starts with no current root, so AddObjectSpec must follow before
            // traversal specs have a target.
            this.CurrentObjectSpec = null;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Encapsulate and add the current TraversalSpec list along with building the current ObjectSpec.
        /// </summary>
        public void BuildCurrentObjectSpec()
        {
            // Make sure we have a current ObjectSpec and traversal specs to commit.
            if (this.CurrentObjectSpec != null && this.TraversalSpecList.Count > 0)
            {
                // With no pending traversal specs, the object spec's existing selectSet is left as
                // it is.
                this.CurrentObjectSpec.selectSet = this.TraversalSpecList.ToArray();
            }

            // The pending list is always emptied here, whether or not it was committed above.
            this.TraversalSpecList.Clear();
            this.CurrentObjectSpec = null;
        }

        /// <summary>
        /// Build the current PropertySpecFilter.
        /// </summary>
        public void BuildCurrentPropertyFilterSpec()
        {
            if (this.CurrentPropertyFilterSpec == null)
            {
                throw new Exception("PropertySpecFilter is null");
            }

            // ToArray copies the lists, so clearing them below leaves the filter's arrays intact.
            this.CurrentPropertyFilterSpec.propSet = this.PropertySpecList.ToArray();
            this.CurrentPropertyFilterSpec.objectSet = this.ObjectSpecList.ToArray();

            this.PropertySpecList.Clear();
            this.ObjectSpecList.Clear();

            this.CurrentPropertyFilterSpec = null;
            // The last root already sits in objectSet; it receives its pending traversal specs
            // only here, after that copy.
            this.BuildCurrentObjectSpec();
        }

        public TraversalSpec GetTraversalSpec(string type, string path, params string[] selectSetNames)
        {
            return this.GetTraversalSpec(type, path, false, selectSetNames);
        }

        public TraversalSpec GetTraversalSpec(string type, string path, bool skip, params string[] selectSetNames)
        {
            TraversalSpec traversalSpec = new TraversalSpec()
            {
                type = type, 
                path = path, 
                name = String.Format("{0}_{1}", type, path), 
                skip = skip, 
                selectSet = new SelectionSpec[selectSetNames.Length]
            };

            for (int i = 0; i < selectSetNames.Length; i++)
            {
                traversalSpec.selectSet[i] = new SelectionSpec()
                {
                    name = selectSetNames[i]
                };
            }

            return traversalSpec;
        }

        public ObjectSpec GetObjectSpec(string type, string pathSet)
        {
            ObjectSpec objectSpec = new ObjectSpec()
            {
                obj = new ManagedObjectReference()
                {
                    type = type,
                    Value = pathSet
                }
            };

            return objectSpec;
        }

        public ObjectSpec GetObjectSpec(object obj)
        {
            ManagedObjectReference managedObjectReference = obj as ManagedObjectReference;

            // Returns null instead of throwing when obj is null or not a ManagedObjectReference.
            if (managedObjectReference == null)
                return null;

            ObjectSpec objectSpec = new ObjectSpec()
            {
                obj = managedObjectReference
            };

            return objectSpec;
        }

        public PropertySpec GetPropertySpec(string type, params string[] pathSet)
        {

            PropertySpec propertySpec = new PropertySpec()
            {
                type = type,
                pathSet = pathSet
            };

            return propertySpec;
        }

        public PropertyFilterSpec GetPropertyFilterSpec()
        {
            return new PropertyFilterSpec();
        }

        #endregion
    }
}
