/*
 * Wraps the SSH adapter so that each command run through the three execution overloads first has
 * its dependencies checked and its environment prepared. VerifyDependencies picks the dependency
 * manager for the adapter's context and copies that manager's execution context onto the command.
 * When the command needs a package, it also verifies the package can run and adds package-specific
 * settings before the base adapter executes the command.
 */
using Zalvitec.Logging;
using Zalvitec.Common.Utilities;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;
using Zalvitec.BET.Interfaces;
using System;
using System.Reflection;

namespace Zalvitec.BET
{
    [Serializable]
    public class BETSSHAdapter : SshAdapter
    {
        /// <summary>
        /// Source of the per-context dependency manager looked up on every execution; set by the
        /// constructor.
        /// </summary>
        public IDependencyManagers _dependencyManagers;


        public BETSSHAdapter(SshShellCommandContext ctx, IDependencyManagers dependencyManagers)
            : base(ctx)
        {
            _dependencyManagers = dependencyManagers;
        }

        public override object Execute(Command command)
        {
            this.VerifyDependencies(command);
            return base.Execute(command);
        }
        public override object Execute(Command command, int millisecondsTimeout)
        {
            this.VerifyDependencies(command);
            return base.Execute(command, millisecondsTimeout);
        }
        public override object ExecuteBlocking(ShellCommand command, int millisecondsTiemout)
        {
            this.VerifyDependencies(command);
            return base.ExecuteBlocking(command, millisecondsTiemout);
        }

        /// <summary>
        /// Must run before the base execution because it changes the command itself: its execution
        /// context, possibly an environment variable and, for shared-library commands, the library
        /// search path.
        /// </summary>
        private void VerifyDependencies(Command command)
        {
            IDependencyManager dependencyManager = this._dependencyManagers.GetDependencyManager(this.Context);

            command.ExecutionContext = dependencyManager.ExecutionContext;
            Package package = command.RequiredPackage();
            if (package != null)
            {
                dependencyManager.VerifyReadyToRunCommand(package);
                IDdBoostPackage package2 = package as IDdBoostPackage;
                if (package2 != null)
                {
                    string str = string.Format("ixleVan Backup & Replication {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString().Substring(0, 5));

                    // Checked first so that an existing ddb_info value is left as it is and no
                    // duplicate key is added.
                    if (!command.EnvironmentVariables.ContainsKey("ddb_info"))
                    {
                        command.EnvironmentVariables.Add("ddb_info", StringFactory.CreateReadOnlySecureString(str));
                    }
                }
                if (command is ISharedLibraryCommand)
                {
                    // Builds a colon-separated path that starts at the install path and appends
                    // the VDDK, DdBoost and utility directories, in that order, for each interface
                    // the package implements; e.g. install /opt/p with VddkPath /v gives
                    // /opt/p:/v:/v/plugins32.
                    string remoteInstalledPath = package.RemoteInstalledPath;
                    IVddkPackage package3 = package as IVddkPackage;
                    if (package3 != null)
                    {
                        remoteInstalledPath = string.Format("{0}:{1}:{1}/plugins32", remoteInstalledPath, package3.VddkPath);
                    }
                    if (package2 != null)
                    {
                        remoteInstalledPath = string.Format("{0}:{1}", remoteInstalledPath, package2.DdbPath);
                    }
                    IVaUtilityPackage package4 = package as IVaUtilityPackage;
                    if (package4 != null)
                    {
                        remoteInstalledPath = string.Format("{0}:{1}", remoteInstalledPath, package4.UtilityBasePath);
                    }
                    ((ISharedLibraryCommand)command).SetSharedLibraryPath(remoteInstalledPath);
                }
            }
        }
    }
}
