/*
 * Builds the Windows verify and access commands for a repository, each starting from the
 * repository's target path converted to a command parameter.
 */
using System;
using Zalvitec.BET.Windows;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;

namespace Zalvitec.ixleVan.Domain.Repositories
{
    public class CommandFactory
    {
        public static CommandVerify CreateVerifyCommand(IRepositoryBE repository, string friendlyPath, Guid uuid)
        {
            // A black-boxed repository gets a verify command without the friendly path; any other
            // repository also gets the friendly path.
            if (repository.IsBlackBoxed)
            {
                return new CommandVerify(
                    repository.BuildTargetPath().BuildCommandParameter(true),
                    uuid);
            }

            return new CommandVerify(
               repository.BuildTargetPath().BuildCommandParameter(true),
               friendlyPath,
               uuid);
        }

        public static CommandAccess CreateAccessCommand(IRepositoryBE repository, string relativePath)
        {
           return new CommandAccess(
                repository.BuildTargetPath().BuildCommandParameter(),
                relativePath);
        }
    }
}
