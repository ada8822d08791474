/*
 * Extends the Unix host manager for packages that also carry a utility archive. InjectUtilities
 * runs on every VerifyReadyToRunCommand, so matching packages get their utilities uploaded,
 * extracted and set to root ownership with mode 755 each time. Packages that do not implement
 * IVaUtilityPackage are left alone. It reuses the base class's SSH adapter, archive removal and
 * directory creation.
 */
using Zalvitec.BET.Interfaces;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Commands.Unix.Native;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.DependencyManagement
{
    public class VaDependencyManager : UnixHostDependencyManager
    {
        public VaDependencyManager(SshShellCommandContext ctx, ExecutionContext executionContext)
            : base(ctx, executionContext)
        {
        }

        protected override void InjectUtilities(Package package)
        {
            var utilpackage = package as IVaUtilityPackage;
            if (utilpackage == null)
            {
                return;
            }

            UploadUtilities(utilpackage);
            // Extraction needs the uploaded archive and deletes it afterwards. Permissions come
            // last so they cover the extracted files.
            ExtractUtilityFile(utilpackage);
            SetUtilityPermissions(utilpackage);
        }

        protected virtual void UploadUtilities(IVaUtilityPackage package)
        {
            RemovePreviouslyInjectedPacakge(Adapter, package.UtilityTarFilePath);
            CreateBaseDirectory(Adapter, package.UtilityBasePath);
            using (var file = package.GetUtilityFileStream())
            {
                Adapter.Upload(file, package.UtilityTarFilePath, false);
            }
        }

        protected virtual void ExtractUtilityFile(IVaUtilityPackage package)
        {
            var command = new ShellCommandTarExtract(package.UtilityBasePath, package.UtilityTarFilePath, new TarItem[] {})
                              {Uncompress = CompressionTypes.Gzip};
            Adapter.Execute(command);

            // This executable bit is replaced by the recursive 755 in SetUtilityPermissions.
            var chmodCommmand = new ShellCommandChmod(package.UtilityBasePath, "a+x") {Recursive = true};
            Adapter.Execute(chmodCommmand);

            var deletecommand = new ShellCommandRm(package.UtilityTarFilePath);
            Adapter.Execute(deletecommand);
        }

        protected virtual void SetUtilityPermissions(IVaUtilityPackage package)
        {
            var chownCommand = new ShellCommandChown(package.UtilityBasePath, "root", "root") {Recursive = true};
            Adapter.Execute(chownCommand);

            var chmodCommmand = new ShellCommandChmod(package.UtilityBasePath, "755") {Recursive = true};
            Adapter.Execute(chmodCommmand);
        }
    }
}
