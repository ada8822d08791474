/*
 * Runs an executable on a target machine given its connection, with four flags for registry use,
 * copying to the target, an existence check and execution, plus any number of string arguments.
 */
using Zalvitec.Common.DTO.Authorization;

namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    public interface IInjectionProvider
    {
        object ExecuteOnTargetMachine(WebServiceConnectionDTO targetConnection, bool registry, bool copyToTarget, bool exists, bool execute, string executibleFilename, params string[] args);
    }
}
