/*
 * Declares the contracts for building and running vSphere property-collector queries across
 * several VIM API versions. IVersionedQuery reports which binding a query targets and runs it.
 * IQuerySelectAdd adds object, traversal and property specs and builds the current object and
 * filter specs. The generic interfaces bind those operations to one version's concrete spec types
 * through type parameters.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query
{
    /// <summary>
    /// Names the API bindings a query can target. IVersionedQuery exposes one of these alongside a
    /// string Version.
    /// </summary>
    internal enum VimVersion { Vim20, Vim25, Vim40, Vim50 };

    internal interface IVersionedQuery
    {
        VimVersion VimVersion { get; }
        string Version { get; }
        /// <summary>
        /// Returns object[], leaving the caller to cast the results to the version's own types.
        /// </summary>
        object[] Execute();
    }

    internal interface IQuerySelectAdd : IVersionedQuery
    {
        IQuerySelectAdd SelectAdd { get; }

        void AddObjectSpec(object obj);

        void AddObjectSpec(string type, string pathSet);

        void AddTraversalSpec(string type, string path, params string[] selectSetNames);

        void AddTraversalSpec(string type, string path, bool skip, params string[] selectSetNames);

        void AddPropertySpec(string type, params string[] pathSet);
        void AddPropertyFilterSpec();
        void BuildCurrentObjectSpec();
        void BuildCurrentPropertyFilterSpec();
    }

    /// <summary>
    /// The type parameters share names with the SDK types, but they are parameters, each filled by
    /// one version's concrete class. The new() constraint on ManagedObjectReference lets
    /// implementations create references themselves.
    /// </summary>
    internal interface IQuerySelect<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec, ObjectContent, ManagedObjectReference> : IQuerySelectAdd, IVersionedQuery
        where PropertySpec : class
        where PropertyFilterSpec : class
        where TraversalSpec : class
        where ObjectSpec : class
        where ObjectContent : class
        where ManagedObjectReference : class, new()
    {

        ObjectSpec CurrentObjectSpec { get; set; }
        PropertyFilterSpec CurrentPropertyFilterSpec { get; set; }

        List<ObjectSpec> ObjectSpecList { get; }
        List<TraversalSpec> TraversalSpecList { get; }
        List<PropertyFilterSpec> PropertyFilterSpecList { get; }

        List<PropertySpec> PropertySpecList { get; }

        TraversalSpec GetTraversalSpec(string type, string path, params string[] selectSetNames);

        TraversalSpec GetTraversalSpec(string type, string path, bool skip, params string[] selectSetNames);

        ObjectSpec GetObjectSpec(object mob);

        ObjectSpec GetObjectSpec(string type, string pathSet);

        PropertySpec GetPropertySpec(string type, params string[] pathSet);

        PropertyFilterSpec GetPropertyFilterSpec();

    }

    /// <summary>
    /// Adds the query's name, its connection details and GetQuery, which returns the filter specs
    /// as an array.
    /// </summary>
    internal interface IQuery<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec, ObjectContent, ManagedObjectReference> : IQuerySelect<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec, ObjectContent, ManagedObjectReference>,
        IQuerySelectAdd, IVersionedQuery
        where PropertySpec : class
        where PropertyFilterSpec : class
        where TraversalSpec : class
        where ObjectSpec : class
        where ObjectContent : class
        where ManagedObjectReference : class, new()
    {
        IQuerySelect<PropertySpec, PropertyFilterSpec, TraversalSpec, ObjectSpec, ObjectContent, ManagedObjectReference> Select { get; }

        string QueryName { get; }
        WebServiceConnectionDTO ConnectionInfo { get; }
        PropertyFilterSpec[] GetQuery();
    }
}
