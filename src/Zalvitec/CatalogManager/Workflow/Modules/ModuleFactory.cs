/*
 * Creates step modules by resolving the configured module type from the Autofac container. The
 * result is null when the resolved object is not a Module.
 */
using System;
using Autofac;

namespace Zalvitec.CatalogManager.Workflow.Modules
{
    internal class ModuleFactory : IModuleFactory
    {
        readonly IComponentContext _ctx;

        public ModuleFactory(IComponentContext _ctx)
        {
            this._ctx = _ctx;
        }

        public Module CreateModule(Type moduleType)
        {
            return this._ctx.Resolve(moduleType) as Module;
        }
    }
}
