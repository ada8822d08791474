/*
 * A restore engine that adds the OnVmCreated event, carrying VmTargetCreatedEventArgs, to the
 * IRestoreEngine contract.
 */
using System;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;

namespace Zalvitec.ixleVan.Facade.Interfaces.Engine
{
    public interface IVirtualRestoreEngine : IRestoreEngine
    {
        event EventHandler<VmTargetCreatedEventArgs> OnVmCreated;
    }
}
