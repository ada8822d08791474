/*
 * Contract that returns a Module for the Type passed in.
 */
using System;

namespace Zalvitec.CatalogManager.Workflow.Modules
{
    public interface IModuleFactory
    {
        Module CreateModule(Type moduleType);
    }
}
