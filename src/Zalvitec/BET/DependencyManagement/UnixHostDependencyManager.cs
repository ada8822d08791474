/*
 * Installs a package on a Unix host over SSH and checks whether an installed copy matches. The
 * presence check runs sha1sum on the installed path and compares every expected digest and file
 * name from the package metadata. A match only reapplies permissions; a mismatch deletes the
 * installed tree. Injection uploads the archive under the base path, extracts it, creates symbolic
 * links for tar packages and sets ownership and modes. All of these steps share one SshAdapter
 * built from the context at construction.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Commands.Unix.Native;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.DependencyManagement
{
    public class UnixHostDependencyManager : BETDependencyManager
    {
        private readonly SshAdapter _adapter;

        public UnixHostDependencyManager(SshShellCommandContext ctx, ExecutionContext executionContext)
            : base(executionContext)
        {
            Context = ctx;
            _adapter = new SshAdapter(Context);
        }

        public SshShellCommandContext Context { get; private set; }

        protected SshAdapter Adapter
        {
            get { return _adapter; }
        }

        protected override void InjectTools(Package package)
        {
            // For example, base path /opt/x and file name tools.tgz give /opt/x/tools.tgz. Upload
            // and extract both use this path.
            var tarPath = string.Format("{0}/{1}", package.RemoteBasePath, package.EmbeddedFileName);
            // Upload must come before extract, which deletes the archive. Links and permissions
            // act on the extracted files, so they come last.
            UploadFile(_adapter, tarPath, package);
            ExtractFile(_adapter, tarPath, package);
            CreateSymbolicLinks(_adapter, package);
            SetPermissions(_adapter, package);
        }

        /// <summary>
        /// Plain Unix hosts get no extra utilities. VaDependencyManager overrides this.
        /// </summary>
        protected override void InjectUtilities(Package package)
        {
        }

        protected override bool FilesAlreadyPresent(Package package)
        {
            var shaCommand = new ShellCommandSHA1Sum(package.RemoteInstalledPath);

            // Any result that is not a digest sequence, including null, counts as not installed,
            // so the tools get injected.
            var result = _adapter.Execute(shaCommand) as IEnumerable<ShellCommandSHA1Sum.SHAMessageDigest>;
            if (result == null)
            {
                return false;
            }
            if (FilesOnHostMatchExpected(result, package))
            {
                // The caller skips InjectTools on a match, so permissions are reapplied here.
                SetPermissions(_adapter, package);
                return true;
            }
            // The mismatched install is removed recursively and forcibly so that the following
            // extraction starts from an empty tree.
            var command = new ShellCommandRm(package.RemoteInstalledPath) {Force = true, Recursive = true};
            _adapter.Execute(command);
            return false;
        }

        protected virtual bool FilesOnHostMatchExpected(IEnumerable<ShellCommandSHA1Sum.SHAMessageDigest> onHost, Package package)
        {
            Dictionary<string, string> filesOnHost = new Dictionary<string, string>();
            foreach (var message in onHost)
            {
                // The map is keyed by digest. If two files have identical content, only the last
                // file name is kept, and the other expected file then fails the name check.
                filesOnHost[message.Digest] = message.Filename;
            }

            // Metadata maps each digest to a relative file name. Every entry must be found on the
            // host, and empty metadata counts as a match.
            foreach (var expectedDigest in package.Metadata.Keys)
            {
                var expectedFileName = package.Metadata[expectedDigest].Replace('\\', '/');
                if (!ExpectedFileFoundOnHost(filesOnHost, expectedDigest, expectedFileName, package.RemoteInstalledPath))
                {
                    return false;
                }
            }
            return true;
        }

        protected virtual bool ExpectedFileFoundOnHost(Dictionary<string, string> filesOnHost, string expectedFileDigest, string expectedFileName, string remoteInstalledPath)
        {
            string fileOnHost;
            // The host's file name must equal the installed path joined directly to the expected
            // name. For example, /opt/x/inst/ plus bin/tool gives /opt/x/inst/bin/tool. No
            // separator is inserted.
            return filesOnHost.TryGetValue(expectedFileDigest, out fileOnHost) &&
                   string.Format("{0}{1}", remoteInstalledPath, expectedFileName) == fileOnHost;
        }

        protected virtual void UploadFile(SshAdapter adapter, string remoteTarPath, Package package)
        {
            // Any old archive at the same path is removed first, then the directory is ensured
            // before the upload.
            RemovePreviouslyInjectedPacakge(adapter, remoteTarPath);
            CreateBaseDirectory(adapter, package.RemoteBasePath);
            DoUpload(adapter, remoteTarPath, package);
        }

        protected virtual void RemovePreviouslyInjectedPacakge(SshAdapter adapter, string remoteTarPath)
        {
            var deletecommand = new ShellCommandRm(remoteTarPath) {Force = true};
            adapter.Execute(deletecommand);
        }

        protected virtual void CreateBaseDirectory(SshAdapter adapter, string baseDirectory)
        {
            var listcommand = new ShellCommandLs(new string[] {baseDirectory});
            var listresults = adapter.Execute(listcommand);
            // A null listing is taken to mean the directory does not exist, so it is created.
            if (listresults == null)
            {
                var command = new ShellCommandMkdir(baseDirectory);
                adapter.Execute(command);
            }

            // The base directory is set to mode 777 recursively before the upload. SetPermissions
            // later sets the base to 755.
            var chmodcommmand = new ShellCommandChmod(baseDirectory, "777") {Recursive = true};
            adapter.Execute(chmodcommmand);
        }

        protected virtual void DoUpload(SshAdapter adapter, string remoteTarPath, Package package)
        {
            using (var filestream = package.GetFileStream())
            {
                adapter.Upload(filestream, remoteTarPath, false);
            }
        }

        protected virtual void SetPermissions(SshAdapter adapter, Package package)
        {
            // Ownership goes to root:root over the whole base path, the base directory alone gets
            // 755, and the installed tree gets 755 recursively.
            var chownCommand = new ShellCommandChown(package.RemoteBasePath, "root", "root") {Recursive = true};
            adapter.Execute(chownCommand);

            var baseChmodCommand = new ShellCommandChmod(package.RemoteBasePath, "755");
            adapter.Execute(baseChmodCommand);

            var chmodCommmand = new ShellCommandChmod(package.RemoteInstalledPath, "755") {Recursive = true};
            adapter.Execute(chmodCommmand);

            // Special modes are applied last, so the recursive 755 above does not overwrite them.
            // Each path is the installed path concatenated directly with the file name.
            foreach (var special in package.SpecialPermissions)
            {
                chmodCommmand = new ShellCommandChmod(package.RemoteInstalledPath + special.FileName, special.Mode);
                adapter.Execute(chmodCommmand);
            }
        }

        protected virtual Stream GetStreamFromAssembly(string filename)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            return assembly.GetManifestResourceStream(string.Concat(assembly.GetName().Name, ".", filename));
        }

        protected virtual void ExtractFile(SshAdapter adapter, string remoteTarPath, Package package)
        {
            // The gzip archive is unpacked into the base path with an empty item list.
            var command = new ShellCommandTarExtract(package.RemoteBasePath, remoteTarPath, new TarItem[] {})
                              {Uncompress = CompressionTypes.Gzip};
            adapter.Execute(command);

            // Everything under the installed path is made executable for all users. SetPermissions
            // later replaces these modes.
            var chmodCommmand = new ShellCommandChmod(package.RemoteInstalledPath, "a+x") {Recursive = true};
            adapter.Execute(chmodCommmand);

            // The archive is removed once extracted. Unlike the earlier removal, this one is not
            // forced.
            var deletecommand = new ShellCommandRm(remoteTarPath);
            adapter.Execute(deletecommand);
        }

        protected virtual void CreateSymbolicLinks(SshAdapter adapter, Package package)
        {
            // Only TarGzippedPackage carries symbolic links; other packages skip this step.
            var tarPackage = package as TarGzippedPackage;
            if (tarPackage != null)
            {
                foreach (var symlink in tarPackage.SymbolicLinks)
                {
                    var target = package.RemoteInstalledPath + symlink.Value;
                    // The key gives the link path and the value gives its target, both relative to
                    // the installed path.
                    var prefix = package.RemoteInstalledPath + symlink.Key;

                    var command = new ShellCommandLn(target, prefix, true, true);
                    adapter.Execute(command);
                }
            }
        }
    }
}
