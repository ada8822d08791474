/*
 * Builds a CommandInject and passes it to a command adapter obtained from the injected factory.
 * The command's flags request copying a file to a remote host, running it there, or both.
 * ExecuteOnTargetMachine forwards to InjectAndRunFileCIFS. When copying, that method first checks
 * that the local file exists. It then resolves the target host to an address, joins the arguments
 * into one string, attaches the connection's credentials as environment variables and executes the
 * command. Each call creates and disposes its own adapter, so the factory is the only state kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Zalvitec.BET.Windows;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Utilities;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.Common;

namespace Zalvitec.ixleVan.Service.Services
{
    public class InjectionService : Facade.Interfaces.Services.IInjectionService
    {
        /// <summary>
        /// Supplies a fresh ICommandAdapter on every call; no adapter outlives a single injection.
        /// </summary>
        private readonly IAdapterFactory _adapterFactory;

        public InjectionService(IAdapterFactory adapterFactory)
        {
            _adapterFactory = adapterFactory;
        }

        #region IProvider Members

        /// <summary>
        /// Initialize and Reset are empty because the service has nothing to prepare or clear.
        /// </summary>
        public void Initialize()
        {
        }

        public void Reset()
        {
        }

        #endregion

        #region IInjectionService Members

        private object InjectAndRunFileCIFS(WebServiceConnectionDTO targetConnectionDTO, bool registry, bool copyToTarget,
            string fileName, bool exist, bool execute, params string[] args)
        {
            // The same fileName feeds both SourcePath and TargetFileName.
            string targetPath = fileName;
            string targetFileName = fileName;

            // The local file is checked only when copyToTarget is set; otherwise a missing local
            // file is not detected here.
            if (copyToTarget)
                CheckSourceFile(fileName);

            object result;

            // The using block disposes the adapter right after Execute, which is why the result is
            // held in an outer variable and returned afterwards.
            using (ICommandAdapter adapter = _adapterFactory.CreateInstance())
            {
                var cmd = new CommandInject
                            {
                                SourcePath = targetPath,
                                Execute = execute,
                                IsVix = false,
                                CopyToTarget = copyToTarget,
                                Exist = exist,
                                Registry = registry,
                            };

                // The host name is resolved first, and the resolved address, not the name, is
                // stored in Address.
                string hostAddress = HostResolver.RetrieveFirstIpAddressFound(targetConnectionDTO.Host);

                cmd.TargetFileName = targetFileName;
                cmd.Address = hostAddress;
                // Each argument is followed by a space, so {"-q","x"} becomes "-q x ". With no
                // arguments, CommandArguments is left unset.
                if (args.Length > 0)
                {
                    var sb = new StringBuilder();
                    foreach (string s in args)
                        sb.AppendFormat("{0} ", s);
                    cmd.CommandArguments = sb.ToString();
                }

                // Credentials are carried as CIFS_USERNAME and CIFS_PASSWORD environment
                // variables, wrapped as read-only secure strings rather than stored in command
                // fields.
                var env = new ShellEnvironmentVariables
                              {
                                  {"CIFS_PASSWORD", StringFactory.CreateReadOnlySecureString(targetConnectionDTO.WebServiceCredentials.Password)},
                                  {"CIFS_USERNAME", StringFactory.CreateReadOnlySecureString(targetConnectionDTO.WebServiceCredentials.User)}
                              };

                cmd.EnvironmentVariables.AddRange(env);

                result = adapter.Execute(cmd);
            }

            return result;
        }

        /// <summary>
        /// Logs a warning and then throws a plain Exception, so a missing source file fails before
        /// any adapter is created.
        /// </summary>
        private static void CheckSourceFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                Logger.Get().WriteWarning(string.Format("{0} does not exist. Please reinstall ixleVan", fileName));
                throw new Exception(string.Format("{0} does not exist. Please reinstall ixleVan", fileName));
            }
        }

        /// <summary>
        /// Parameter order differs from InjectAndRunFileCIFS, which takes the file name before
        /// exists and execute, so the arguments are reordered when forwarded.
        /// </summary>
        public object ExecuteOnTargetMachine(WebServiceConnectionDTO targetConnection, bool registry, bool copyToTarget,
                                             bool exists, bool execute, string executibleFilename, params string[] args)
        {
            return InjectAndRunFileCIFS(targetConnection, registry, copyToTarget, executibleFilename, exists, execute, args);
        }

        #endregion
    }
}
