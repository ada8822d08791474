/*
 * Builds a vSphere 4.0 property-collector query step by step and runs it against the connection it
 * was created with. Callers add a property filter spec, then object specs, traversal specs and
 * property specs under it, and then call BuildCurrentPropertyFilterSpec. That call copies the
 * pending lists into the filter spec and clears them for the next filter. Pending traversal specs
 * stay in a shared list until the next object spec or filter build attaches them to the current
 * object spec. Execute sends every filter spec in the list through the retry mechanism and returns
 * the retrieved object contents.
 */
using System;
using System.Collections.Generic;

using Zalvitec.ixleVan.Localization;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Vmware.Vim40;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query
{
    /// <summary>
    /// Used to Query the the VI API.
    /// </summary>
    /// <remarks>
    /// This class was designed to be building object that uses the fluent interface {@link http://en.wikipedia.org/wiki/Fluent_interface}
    /// 
    /// The building blocks are all construction methods with the extenion of Get to return an object instead of having it 
    /// added to the query objecct.
    /// </remarks>
    internal class Query40 : IQuery<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec, ObjectContent, ManagedObjectReference>,
                                IQuerySelect<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec, ObjectContent, ManagedObjectReference>,
                                IQuerySelectAdd,
                                IVersionedQuery
    {
        #region -- Constructors --

        /// <summary>
        /// Only stores the name and connection and creates the four working lists, so a new query
        /// holds no filter spec and each Add method's precondition fails until
        /// AddPropertyFilterSpec is called.
        /// </summary>
        public Query40(string queryName, WebServiceConnectionDTO connectionInfo)
        {
            this.QueryName = queryName;
            this.ConnectionInfo = connectionInfo;

            ObjectSpecList = new List<ObjectSpec>();
            PropertyFilterSpecList = new List<PropertyFilterSpec>();
            PropertySpecList = new List<PropertySpec>();
            TraversalSpecList = new List<TraversalSpec>();
        }

        #endregion

        #region -- IQuery<SoapObject,SoapObject,
        /// <summary>
        /// Returns this same instance, so selections made through the returned interface change
        /// this query's own lists and current specs.
        /// </summary>
        public IQuerySelect<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec, ObjectContent, ManagedObjectReference> Select
        {
            get { return this; }
        }

        public IQuerySelectAdd SelectAdd
        {
            get { return this; }
        }
        #endregion

        #region -- Properties --

        /// <summary>
        /// Object spec that pending traversal specs will be attached to; null after a filter spec
        /// is added or built.
        /// </summary>
        public ObjectSpec CurrentObjectSpec { get; set; }
        /// <summary>
        /// Filter spec that receives the pending property and object specs when
        /// BuildCurrentPropertyFilterSpec runs; null means AddObjectSpec and AddPropertySpec will
        /// throw.
        /// </summary>
        public PropertyFilterSpec CurrentPropertyFilterSpec { get; set; }

        /// <summary>
        /// These lists hold pending specs for the current filter only, except
        /// PropertyFilterSpecList, which keeps every filter spec added and is what GetQuery
        /// returns.
        /// </summary>
        public List<ObjectSpec> ObjectSpecList { get; private set; }
        public List<TraversalSpec> TraversalSpecList { get; private set; }
        public List<PropertyFilterSpec> PropertyFilterSpecList { get; private set; }
        public List<PropertySpec> PropertySpecList { get; private set; }
        public string QueryName { get; private set; }
        public VimVersion VimVersion 
        {
            get { return VimVersion.Vim40; }
        }

        public string Version
        {
            get { return "4.0"; }
        }

        public WebServiceConnectionDTO ConnectionInfo { get; private set; }
        #endregion


        #region -- Public Methods --



        /// <summary>
        /// Runs the query in a delegate that the retry mechanism calls with a connector, using this
        /// query's connection, the shared QueryHelper timeout and version "4.0".
        /// </summary>
        public object[] Execute()
        {
            //time the execution of query

            RetryMechanism<ObjectContent[]> retry = new RetryMechanism<ObjectContent[]>()
            {
                ConnectionInfo = this.ConnectionInfo,
                Timeout = QueryHelper.Timeout,
                Version = this.Version
            };

            return retry.Retry(delegate(VimConnector connector)
            {
                // Disposes the connector when the delegate returns or throws, so each connector
                // handed to the delegate is released.
                using (connector)
                {

                    // The timer covers both building the filter array and the RetrieveProperties
                    // call, and the elapsed seconds go to the debug log.
                    System.Diagnostics.Stopwatch timer = new System.Diagnostics.Stopwatch();
                    timer.Start();

                    PropertyFilterSpec[] pfs = this.GetQuery();
                    ObjectContent[] results = VimServiceFacade.RetrieveProperties(connector, pfs);

                    timer.Stop();

                    //log the execution
                    Logger.Get().WriteDebug(string.Format("{0} completed in {1} seconds.", QueryName, timer.Elapsed.TotalSeconds));
                    Logger.Get().WriteObject("Query Results", results, true);

                    // The ObjectContent array is returned through the object[] signature by array
                    // covariance.
                    return results;
                }
               
            });
        }

        /// <summary>
        /// Returns a snapshot of all filter specs added so far. Each entry is the same object that
        /// BuildCurrentPropertyFilterSpec later fills in, so an unbuilt filter is sent without its
        /// property and object sets.
        /// </summary>
        public PropertyFilterSpec[] GetQuery()
        {
            return PropertyFilterSpecList.ToArray();
        }

        public void AddObjectSpec(object obj)
        {
            if (CurrentPropertyFilterSpec == null)
            {
                throw new InvalidOperationException("An object spec cannot be added unless an property filter spec has been added first.");
            }

            // Attaches any pending traversal specs to the previous object spec before this one
            // becomes current.
            this.BuildCurrentObjectSpec();

            ObjectSpec objSpec = GetObjectSpec(obj);
            ObjectSpecList.Add(objSpec);
            CurrentObjectSpec = objSpec;
        }

        public void AddObjectSpec(string type, string pathSet)
        {
            if (CurrentPropertyFilterSpec == null)
            {
                throw new InvalidOperationException("An object spec cannot be added unless an property filter spec has been added first.");
            }

            this.BuildCurrentObjectSpec();

            ObjectSpec objSpec = GetObjectSpec(type, pathSet);
            ObjectSpecList.Add(objSpec);
            CurrentObjectSpec = objSpec;
        }

        public void AddTraversalSpec(string type, string path, params string[] selectSetNames)
        {
            AddTraversalSpec(type, path, false, selectSetNames);
        }

        /// <summary>
        /// Traversal specs collect in TraversalSpecList and only reach an object spec when
        /// BuildCurrentObjectSpec runs, which happens on the next AddObjectSpec or filter build.
        /// </summary>
        public void AddTraversalSpec(string type, string path, bool skip, params string[] selectSetNames)
        {
            if (ObjectSpecList.Count == 0)
            {
                throw new InvalidOperationException("A transverals spec cannot be added unless an object spec has been added first.");
            }

            TraversalSpec traversalSpec = GetTraversalSpec(type, path, skip, selectSetNames);
            TraversalSpecList.Add(traversalSpec);
        }

        public void AddPropertySpec(string type, params string[] pathSet)
        {
            if (CurrentPropertyFilterSpec == null)
            {
                throw new InvalidOperationException("A property spec cannot be added unless an property filter spec has been added first.");
            }

            PropertySpec propSpec = GetPropertySpec(type, pathSet);
            PropertySpecList.Add(propSpec);
        }

        /// <summary>
        /// Starts a new filter spec. It goes into the result list at once and is filled in later by
        /// BuildCurrentPropertyFilterSpec.
        /// </summary>
        public void AddPropertyFilterSpec()
        {
            PropertyFilterSpec filterSpec = GetPropertyFilterSpec();
            PropertyFilterSpecList.Add(filterSpec);
            CurrentPropertyFilterSpec = filterSpec;

            //make sure the ololderr jobject spec is cleard
            CurrentObjectSpec = null;
        }

        /// <summary>
        /// Sets the pending traversal specs as the current object spec's selectSet, only when both
        /// exist. It then clears the list and the current object spec either way.
        /// </summary>
        public void BuildCurrentObjectSpec()
        {
            //build past object spec here
            if (CurrentObjectSpec != null && TraversalSpecList.Count > 0)
            {
                CurrentObjectSpec.selectSet = TraversalSpecList.ToArray();
            }

            TraversalSpecList.Clear();
            CurrentObjectSpec = null;

            
        }

        /// <summary>
        /// Finishes the current filter spec. It moves the pending property and object specs into
        /// it, clears those lists, and resets the current filter.
        /// </summary>
        public void BuildCurrentPropertyFilterSpec()
        {
            //build past property filer spec here
            if (CurrentPropertyFilterSpec == null)
            {
                throw new Exception("PropertySpecFilter is null");
            }

            CurrentPropertyFilterSpec.propSet = PropertySpecList.ToArray();
            CurrentPropertyFilterSpec.objectSet = ObjectSpecList.ToArray();

            PropertySpecList.Clear();
            ObjectSpecList.Clear();

            CurrentPropertyFilterSpec = null;          

            // This runs after objectSet has been copied, but the array holds the same ObjectSpec
            // references, so the selectSet set here still reaches the last object spec inside the
            // filter.
            this.BuildCurrentObjectSpec();
        }

        #endregion

        #region -- Builder Methods --

        public TraversalSpec GetTraversalSpec(string type, string path, params string[] selectSetNames)
        {
            return GetTraversalSpec(type, path, false, selectSetNames);
        }

        /// <summary>
        /// The name is built from type and path, so type "Folder" and path "childEntity" give
        /// "Folder_childEntity". Entries in selectSetNames must use that same form to refer to
        /// other traversal specs. With no names, selectSet is an empty array rather than null.
        /// </summary>
        public TraversalSpec GetTraversalSpec(string type, string path, bool skip, params string[] selectSetNames)
        {
            TraversalSpec traversalSpec = new TraversalSpec()
            {
                type = type,
                path = path,
                name = string.Format("{0}_{1}", type, path),
                skip = skip,
                selectSet = new SelectionSpec[selectSetNames.Length]
            };

            for (int i = 0; i < selectSetNames.Length; i++)
            {
                traversalSpec.selectSet[i] = new SelectionSpec() { name = selectSetNames[i] };
            }

            return traversalSpec;
        }

        /// <summary>
        /// The pathSet argument becomes the reference's Value, not a property path.
        /// </summary>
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

        /// <summary>
        /// Returns null when obj is not a vSphere 4.0 ManagedObjectReference.
        /// </summary>
        public ObjectSpec GetObjectSpec(object obj)
        {
            ManagedObjectReference objRef = obj as ManagedObjectReference;
            if (objRef == null)
            {
                return null;
            }

            ObjectSpec objectSpec = new ObjectSpec()
            {
                obj = objRef
            };

            return objectSpec;
        }        

        /// <summary>
        /// With no paths given, pathSet is an empty array.
        /// </summary>
        public PropertySpec GetPropertySpec(string type, params string[] pathSet)
        {
            PropertySpec propSpec = new PropertySpec()
            {
                type = type,
                pathSet = pathSet
            };
            return propSpec;
        }

        /// <summary>
        /// Returns an empty spec, whose propSet and objectSet are only set by
        /// BuildCurrentPropertyFilterSpec.
        /// </summary>
        public PropertyFilterSpec GetPropertyFilterSpec()
        {
            return new PropertyFilterSpec();
        }

        #endregion
    }
}
