/*
 * Checks that a save point's stored files can be found in a repository by running commands through
 * adapters. Verify first picks the newest flex child of the save point, or the save point itself,
 * and sends one verify command per file map entry. A failure that names a missing UUID is mapped
 * back to a file path by searching the full save point and all its children. It then sends access
 * commands for the manifest and VM config files. Both passes add to one
 * SavePointVerificationResults of missing files and error messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.BET.Windows;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Domain.Interfaces.Repository;
using Zalvitec.ixleVan.Domain.Repositories.SavePoint;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;

namespace Zalvitec.ixleVan.Domain.Repositories.Verification
{
    public class SavePointVerifier : ISavePointVerifier
    {
        #region Constructors

        /// <summary>
        /// Uses a new MetadataFileNameCreatorFactory to name the metadata files; the other
        /// constructor lets a caller supply one.
        /// </summary>
        public SavePointVerifier(IRepositoryBE repository, ISavePointBE savepoint, IAdapterFactory adapterFactory)
            : this(repository, savepoint, new MetadataFileNameCreatorFactory(), adapterFactory)
        {}

        public SavePointVerifier(IRepositoryBE repository, ISavePointBE savepoint, IMetadataFileNameCreatorFactory fileNameCreatorFactory, IAdapterFactory adapterFactory)
        {
            Repository = repository;
            Savepoint = savepoint;
            FileNameCreatorFactory = fileNameCreatorFactory;
            AdapterFactory = adapterFactory;
        }

        #endregion

        #region Properties

        public IMetadataFileNameCreatorFactory FileNameCreatorFactory { get; private set; }

        public IRepositoryBE Repository { get; private set; }

        public ISavePointBE Savepoint { get; private set; }

        protected IAdapterFactory AdapterFactory { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// The chain check runs first and creates the results object. Missing metadata files are
        /// then appended to it, so they come after any missing chain files.
        /// </summary>
        public SavePointVerificationResults Verify()
        {
            SavePointVerificationResults results = VerifySavepointFileChain(Savepoint);
            IEnumerable<string> missingFiles = VerifyMetadataFiles();
            foreach (string missingFile in missingFiles)
            {
                results.AddMissingFile(missingFile);
            }

            return results;
        }

        internal SavePointVerificationResults VerifySavepointFileChain(ISavePointBE lastFullSavePoint)
        {
            // Picks the flex child with the latest StartTime: with flex children started at 1, 3
            // and 2, it picks the one started at 3. OrderBy keeps the input order for equal start
            // times, so the later of two such children in Children wins. A null Children list or
            // no flex child leaves this null.
            ISavePointBE lastFlexSavePoint = lastFullSavePoint.Children == null ?
                null : lastFullSavePoint.Children.Where(x => x.SpaceSavingTechTypeID == SpaceSavingTechnologyTypes.ixleVanFlex).Select(x => x).OrderBy(x => x.StartTime).LastOrDefault();

            // Without a flex child, the full save point's own manifest is verified. Either way,
            // broken links are looked up against the full save point.
            SavePointVerificationResults results = lastFlexSavePoint == null ?
                VerifySavePointFiles(lastFullSavePoint, lastFullSavePoint) : VerifySavePointFiles(lastFlexSavePoint, lastFullSavePoint);

            return results;
        }

        private SavePointVerificationResults VerifySavePointFiles(
            ISavePointBE savePoint, ISavePointBE lastFullSavePoint)
        {
            SavePointVerificationResults results = new SavePointVerificationResults();

            // Each file map entry gets its own command and adapter. An entry that fails adds to
            // the results, and the loop carries on.
            foreach (FileMapEntry fileMap in savePoint.Manifest.FileMaps)
            {
                string friendlyPath = GetFriendlyPath(fileMap);
                // DestinationFileUUID must parse as a Guid, or the Guid constructor throws and
                // verification stops.
                CommandVerify verifyCommand = CommandFactory.CreateVerifyCommand(Repository, friendlyPath,
                    new Guid(fileMap.DestinationFileUUID));
                // Repository must implement ITargetPathBuildable, or this cast throws. Its target
                // path supplies the command's environment variables.
                verifyCommand.EnvironmentVariables.AddRange(((ITargetPathBuildable) Repository).BuildTargetPath().
                                                                GetEnvironmentVariables());

                using (ICommandAdapter adapter = AdapterFactory.CreateInstance())
                {
                    VerifyCommandResult result = (VerifyCommandResult) adapter.Execute(verifyCommand);
                    // A null result adds nothing, so it counts as passing.
                    if (result != null && !result.Success)
                    {
                        if (result.MissingUUID != Guid.Empty)
                        {
                            // If the missing ancestor UUID is found in, say, a sibling child's
                            // manifest, that entry's path plus ".var" is reported missing. If no
                            // manifest has it, an error names the entry being verified instead.
                            FileMapEntry brokenLink = FindFileInMap(lastFullSavePoint, result.MissingUUID);
                            if (brokenLink == null)
                            {
                                results.AddErrorMessage(string.Format("An ancestor of {0} could not be found.",
                                                                      fileMap.RelativeFilePath + ".var"));
                            }
                            else
                            {
                                results.AddMissingFile(brokenLink.RelativeFilePath + ".var");
                            }
                        }

                        if (!string.IsNullOrEmpty(result.ErrorMessage))
                        {
                            results.AddErrorMessage(result.ErrorMessage);
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Returns everything before the last '/', because the group is greedy: "a/b/c.dat" gives
        /// "a/b". A path with no '/' does not match and yields an empty string.
        /// </summary>
        private static string GetFriendlyPath(FileMapEntry fileMap)
        {
            Regex rgx = new Regex(@"(?<friendlyPath>.*)\/.*", RegexOptions.Compiled);
            Match match = rgx.Match(fileMap.RelativeFilePath);
            return match.Groups["friendlyPath"].Value;
        }

        /// <summary>
        /// Searches the full save point's manifest first, then each child in list order. It returns
        /// the first entry with the UUID, or null.
        /// </summary>
        private static FileMapEntry FindFileInMap(
            ISavePointBE lastFullSavePoint, Guid uuid)
        {
            List<ISavePointBE> savePointMaps = new List<ISavePointBE> {lastFullSavePoint};
            if (lastFullSavePoint.Children != null)
            {
                savePointMaps.AddRange(lastFullSavePoint.Children);
            }

            foreach (ISavePointBE savePoint in savePointMaps)
            {
                FileMapEntry entry = FindFileInMap(savePoint.Manifest.FileMaps, uuid);
                if (entry != null)
                {
                    return entry;
                }
            }

            return null;
        }

        private static FileMapEntry FindFileInMap(IEnumerable<FileMapEntry> fileMaps, Guid uuid)
        {
            foreach (FileMapEntry entry in fileMaps)
            {
                // The strings are compared ordinally, and Guid.ToString gives the lowercase
                // hyphenated form. A stored UUID in upper case or in braces will not match.
                if (entry.DestinationFileUUID.Equals(uuid.ToString()))
                {
                    return entry;
                }
            }

            return null;
        }

        private IEnumerable<string> VerifyMetadataFiles()
        {
            // Builds two paths, the manifest file and then the VM config file, each joined to the
            // manifest's RelativePath with '/'. The creator gets a DTO copy of the save point.
            IManifestFilenameCreator filenameCreator = FileNameCreatorFactory.GetCreator(Savepoint.GetDTOCopy(), Repository);
            List<string> requiredFiles =
                new List<string>
                {
                    string.Format("{0}/{1}", Savepoint.Manifest.RelativePath, filenameCreator.GetManifestFileName()),
                    string.Format("{0}/{1}", Savepoint.Manifest.RelativePath, filenameCreator.GetVmConfigFileName()),
                };

            List<string> missingFiles = new List<string>();
            foreach (string requiredFile in requiredFiles)
            {
                if (!FileIsAccessible(requiredFile))
                {
                    missingFiles.Add(requiredFile);
                }
            }

            return missingFiles;
        }

        /// <summary>
        /// Sends one access command through a new adapter. Unlike in the verify pass, a null result
        /// counts as inaccessible here.
        /// </summary>
        private bool FileIsAccessible(string relativePath)
        {
            CommandAccess access = CommandFactory.CreateAccessCommand(Repository, relativePath);
            access.EnvironmentVariables.AddRange(((ITargetPathBuildable)Repository).BuildTargetPath().GetEnvironmentVariables());

            using (ICommandAdapter adapter = AdapterFactory.CreateInstance())
            {
                AccessCommandResult result = (AccessCommandResult)adapter.Execute(access);

                return result != null && result.Success;
            }
        }
        #endregion
    }

}
