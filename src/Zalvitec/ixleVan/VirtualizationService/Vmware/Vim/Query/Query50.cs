/*
 * Builds and runs a VIM 5.0 property query as a stateful builder. Callers open a
 * PropertyFilterSpec, add object, traversal and property specs to it, and then fold the pending
 * lists into that filter. Traversal specs wait in TraversalSpecList until the next object spec or
 * the filter build attaches them to the current object spec. Property and object specs wait until
 * BuildCurrentPropertyFilterSpec copies them into the current filter. Execute sends every filter
 * in PropertyFilterSpecList to RetrieveProperties through a retry wrapper and logs the timing and
 * the results.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query
{
    internal class Query50 : IQuery<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec,
                                   ObjectContent, ManagedObjectReference>,
                             IQuerySelect<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec,
                                   ObjectContent, ManagedObjectReference>,
                             IQuerySelectAdd, IVersionedQuery
    {
        public Query50(string queryName, WebServiceConnectionDTO connectionInfo)
        {
            QueryName = queryName;
            ConnectionInfo = connectionInfo;
            ObjectSpecList = new List<ObjectSpec>();
            PropertyFilterSpecList = new List<PropertyFilterSpec>();
            PropertySpecList = new List<PropertySpec>();
            TraversalSpecList = new List<TraversalSpec>();
        }

        #region IQuery<PropertySpec,PropertyFilterSpec,TraversalSpec,ObjectSpec,ObjectContent,ManagedObjectReference> Members

        #region IVersionedQuery Members

        public VimVersion VimVersion
        {
            get { return VimVersion.Vim50; }
        }

        /// <summary>
        /// Both Select and SelectAdd return this instance, so callers reach the same lists and
        /// current specs through either interface.
        /// </summary>
        public IQuerySelect<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec, ObjectContent,
            ManagedObjectReference> Select
        {
            get { return this; }
        }

        public IQuerySelectAdd SelectAdd
        {
            get { return this; }
        }

        /// <summary>
        /// This string is passed to RetryMechanism in Execute as the version to connect with.
        /// </summary>
        public string Version
        {
            get { return "5.0"; }
        }

        public ObjectSpec CurrentObjectSpec { get; set; }

        public PropertyFilterSpec CurrentPropertyFilterSpec { get; set; }

        public List<ObjectSpec> ObjectSpecList { get; private set; }
        public List<TraversalSpec> TraversalSpecList { get; private set; }
        public List<PropertyFilterSpec> PropertyFilterSpecList { get; private set; }
        public List<PropertySpec> PropertySpecList { get; private set; }

        #endregion

        #region IQueryExecute Members

        public string QueryName { get; private set; }

        public WebServiceConnectionDTO ConnectionInfo { get; private set; }

        /// <summary>
        /// The delegate may run once per retry attempt. It disposes the connector it is given and
        /// rebuilds the query array from PropertyFilterSpecList each time.
        /// </summary>
        public object[] Execute()
        {
            RetryMechanism<ObjectContent[]> retry = new RetryMechanism<ObjectContent[]>
            {
                ConnectionInfo = ConnectionInfo,
                Timeout = QueryHelper.Timeout,
                Version = Version
            };

            return retry.Retry(
                delegate(VimConnector connector)
                {
                    using (connector)
                    {
                        var stopwatch = new Stopwatch();
                        stopwatch.Start();
                        var query = GetQuery();
                        var result = VimServiceFacade.RetrieveProperties(connector, query);
                        stopwatch.Stop();

                        // The logged time covers building the query array and the
                        // RetrieveProperties call only, not the retry wrapper.
                        Logger.Get().WriteDebug(String.Format("{0} completed in {1} seconds.", QueryName,
                                                              stopwatch.Elapsed.TotalSeconds));
                        Logger.Get().WriteObject("Query Results", result, true);

                        return result;
                    }
                });
        }

        #endregion

        #region IQueryConstruct Members

        /// <summary>
        /// Filters are added to the list as soon as they are opened, but propSet and objectSet are
        /// set only by BuildCurrentPropertyFilterSpec. Every filter should therefore be built
        /// before Execute.
        /// </summary>
        public PropertyFilterSpec[] GetQuery()
        {
            return PropertyFilterSpecList.ToArray();
        }

        /// <exception cref="InvalidOperationException"></exception>
        public void AddObjectSpec(object obj)
        {
            if (CurrentPropertyFilterSpec == null)
            {
                throw new InvalidOperationException(
                    "An object spec cannot be added unless an property filter spec has been added first.");
            }

            // Attaches the traversal specs gathered since the previous object spec to that spec
            // before the new one becomes current.
            BuildCurrentObjectSpec();
            ObjectSpec spec = GetObjectSpec(obj);
            ObjectSpecList.Add(spec);
            CurrentObjectSpec = spec;
        }

        /// <exception cref="InvalidOperationException"></exception>
        public void AddObjectSpec(string type, string pathSet)
        {
            if (CurrentPropertyFilterSpec == null)
            {
                throw new InvalidOperationException(
                    "An object spec cannot be added unless an property filter spec has been added first.");
            }

            BuildCurrentObjectSpec();
            ObjectSpec spec = GetObjectSpec(type, pathSet);
            ObjectSpecList.Add(spec);
            CurrentObjectSpec = spec;
        }

        /// <exception cref="InvalidOperationException"></exception>
        public void AddTraversalSpec(string type, string path, params string[] selectSetNames)
        {
            AddTraversalSpec(type, path, false, selectSetNames);
        }

        /// <exception cref="InvalidOperationException"></exception>
        public void AddTraversalSpec(string type, string path, bool skip, params string[] selectSetNames)
        {
            // This checks ObjectSpecList and not CurrentPropertyFilterSpec. The new spec stays
            // pending until BuildCurrentObjectSpec attaches it to the current object spec.
            if (ObjectSpecList.Count == 0)
            {
                throw new InvalidOperationException(
                    "A transverals spec cannot be added unless an object spec has been added first.");
            }

            TraversalSpec spec = GetTraversalSpec(type, path, skip, selectSetNames);
            TraversalSpecList.Add(spec);
        }

        /// <exception cref="InvalidOperationException"></exception>
        public void AddPropertySpec(string type, params string[] pathSet)
        {
            if (CurrentPropertyFilterSpec == null)
            {
                throw new InvalidOperationException(
                    "A property spec cannot be added unless an property filter spec has been added first.");
            }

            // Property specs build up across calls and are copied into the filter as one array by
            // BuildCurrentPropertyFilterSpec.
            PropertySpec spec = GetPropertySpec(type, pathSet);
            PropertySpecList.Add(spec);
        }

        public void AddPropertyFilterSpec()
        {
            // The new filter becomes current and no object spec is current under it. Specs still
            // pending from the previous filter are not moved.
            PropertyFilterSpec spec = GetPropertyFilterSpec();
            PropertyFilterSpecList.Add(spec);
            CurrentPropertyFilterSpec = spec;
            CurrentObjectSpec = null;
        }

        public void BuildCurrentObjectSpec()
        {
            // When no object spec is current, or no traversal specs are pending, selectSet is left
            // as it was. The pending list is still cleared in both cases.
            if (CurrentObjectSpec != null && TraversalSpecList.Count > 0)
                CurrentObjectSpec.selectSet = TraversalSpecList.ToArray();

            TraversalSpecList.Clear();
            CurrentObjectSpec = null;
        }

        /// <exception cref="Exception">PropertySpecFilter is null</exception>
        public void BuildCurrentPropertyFilterSpec()
        {
            if (CurrentPropertyFilterSpec == null)
            {
                throw new Exception("PropertySpecFilter is null");
            }

            // Copies the pending lists into the filter and clears them, so the next filter starts
            // empty.
            CurrentPropertyFilterSpec.propSet = PropertySpecList.ToArray();
            CurrentPropertyFilterSpec.objectSet = ObjectSpecList.ToArray();
            PropertySpecList.Clear();
            ObjectSpecList.Clear();
            CurrentPropertyFilterSpec = null;

            // Runs after ObjectSpecList is cleared. This still works because ObjectSpec is a
            // reference type: CurrentObjectSpec is the same instance now held in objectSet, so
            // setting its selectSet here updates the built filter.
            BuildCurrentObjectSpec();
        }

        #endregion

        #region IQueryConstruct Members

        public TraversalSpec GetTraversalSpec(string type, string path, params string[] selectSetNames)
        {
            return GetTraversalSpec(type, path, false, selectSetNames);
        }

        public TraversalSpec GetTraversalSpec(string type, string path, bool skip, params string[] selectSetNames)
        {
            // The name joins type and path; for example ("HostSystem", "vm") gives
            // "HostSystem_vm". Each selectSetNames entry becomes a SelectionSpec that refers to
            // another traversal spec by that name.
            TraversalSpec spec = new TraversalSpec
            { type = type, path = path, name = string.Format("{0}_{1}", type, path), skip = skip, selectSet = new SelectionSpec[selectSetNames.Length], };
            for (int i = 0; i < selectSetNames.Length; i++)
            {
                spec.selectSet[i] = new SelectionSpec
                { name = selectSetNames[i] };
            }

            return spec;
        }

        public ObjectSpec GetObjectSpec(string type, string pathSet)
        {
            ObjectSpec spec = new ObjectSpec
            { obj = new ManagedObjectReference { type = type, Value = pathSet } };

            return spec;
        }

        public ObjectSpec GetObjectSpec(object obj)
        {
            // Returns null for null input and for any object that is not a 5.0
            // ManagedObjectReference.
            ManagedObjectReference temp = obj as ManagedObjectReference;
            if (temp == null)
                return null;

            ObjectSpec spec = new ObjectSpec
            { obj = temp };

            return spec;
        }

        public PropertySpec GetPropertySpec(string type, params string[] pathSet)
        {
            PropertySpec spec = new PropertySpec { type = type, pathSet = pathSet };

            return spec;
        }

        public PropertyFilterSpec GetPropertyFilterSpec()
        {
            return new PropertyFilterSpec();
        }

        #endregion

        #endregion
    }
}
