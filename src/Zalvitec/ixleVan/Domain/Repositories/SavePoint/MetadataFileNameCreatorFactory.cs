/*
 * Derives the file names of a save point's manifest and VM config metadata files. The factory
 * returns MetadataFromManifestFileNameCreator for SelfContainedVdp repositories and
 * MetadataFromBackupFileNameCreator for every other repository type. Both creators build a base
 * name through the virtual CreateBaseName and then append ".Manifest.metadata" or
 * ".VmConfig.metadata". The backup-based creator uses the save point's FileName when it has one,
 * and otherwise generates a name from the machine name, the start time and the space-saving
 * abbreviation. The manifest-based creator takes its name from a "Manifest: " entry in the
 * repository description and falls back to the base logic when that entry is absent.
 */
using System;
using System.Text.RegularExpressions;
using Zalvitec.ixleVan.Domain.Interfaces.Repository;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;
using System.IO;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Domain.Repositories.SavePoint
{
    internal class MetadataFileNameCreatorFactory : IMetadataFileNameCreatorFactory
    {
        public IManifestFilenameCreator GetCreator(SavePointDTO savepointDto, IRepositoryBE repository)
        {
            // The repository must be non-null here because its RepositoryType is read to pick the
            // creator.
            switch (repository.RepositoryType)
            {
                case RepositoryTypes.SelfContainedVdp:
                    return new MetadataFromManifestFileNameCreator(savepointDto, repository);
                default:
                    return new MetadataFromBackupFileNameCreator(savepointDto);
            }
        }
    }

    internal class MetadataFromBackupFileNameCreator : IManifestFilenameCreator
    {
        public SavePointDTO Savepoint { get; private set; }

        protected const string MetadataFileSuffix = ".metadata";
        protected const string ManifestFileSuffix = ".Manifest";
        protected const string VmConfigFileSuffix = ".VmConfig";
        /// <summary>
        /// Evaluates to ".Manifest.metadata"; base names are stripped of it and file names are
        /// built by appending it.
        /// </summary>
        protected const string ManifestFileFullSuffix = ManifestFileSuffix + MetadataFileSuffix;
        protected const string VmConfigFileFullSuffix = VmConfigFileSuffix + MetadataFileSuffix;

        public MetadataFromBackupFileNameCreator(SavePointDTO savepointDto)
        {
            Savepoint = savepointDto;
        }

        protected virtual string CreateBaseName()
        {
            // a save point picked by its manifest file (the restore wizard) carries the manifest's path: \\host\share\...\name.Manifest.metadata
            string fileName = Savepoint.FileName ?? string.Empty;
            // LastIndexOfAny returns -1 when there is no separator, so +1 gives 0 and the whole
            // name is kept.
            fileName = fileName.Substring(fileName.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            // There are three cases. An empty or null FileName gives a generated name. A last path
            // segment ending in ".Manifest.metadata" (ignoring case) loses that suffix, so
            // "dir/vm1.Manifest.metadata" becomes "vm1". Any other FileName is returned whole,
            // including its directory part.
            return string.IsNullOrEmpty(Savepoint.FileName) ? CreateFileName() : fileName.EndsWith(ManifestFileFullSuffix, StringComparison.OrdinalIgnoreCase) ? fileName.Remove(fileName.Length - ManifestFileFullSuffix.Length) : Savepoint.FileName;
        }

        private string CreateFileName()
        {
            //VMWare Certification HACK - remove special chars
            string machineName = RemoveInvalidCharactersFromEntityName(Savepoint.MachineName);
            string abbreviation = 
                SpaceSavingTechnologyTypeExtensions.Abbreviation(Savepoint.SpaceSavingTechTypeID);
            string savepointTimestamp = GetDbPrecisionTimeStamp(Savepoint.StartTime);

            // The result has the form machine_yyyyMMdd_HHmmss_abbreviation. For example, a machine
            // name "vm:1" becomes "vm1" before it is joined.
            return string.Format("{0}_{1}_{2}", machineName, savepointTimestamp, abbreviation);
        }

        /// <summary>
        /// get datetime format in sqlserver precision
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private static string GetDbPrecisionTimeStamp(DateTime dt)
        {
            // SqlDateTime rounds to SQL Server datetime precision and throws for values outside
            // its range, such as DateTime.MinValue.
            var datTimeInSqlPrecision = new System.Data.SqlTypes.SqlDateTime(dt);
            // Each '' is an empty quoted literal, so the digits run together and only the
            // underscore separates the date part from the time part.
            return datTimeInSqlPrecision.Value.ToString("yyyy''MM''dd'_'HH''mm''ss");
        }

        private static string RemoveInvalidCharactersFromEntityName(string entityName)
        {
            // A null MachineName throws NullReferenceException at the first Replace.
            var cleanedName = entityName.Replace(":", string.Empty).Replace("'", string.Empty).Replace("%", string.Empty);
            return Logger.RemoveInvalidChars(cleanedName);
        }

        /// <summary>
        /// The base name is recomputed on every call, so a later change to the save point's
        /// FileName is reflected.
        /// </summary>
        public virtual string GetManifestFileName()
        {
            return CreateBaseName() + ManifestFileFullSuffix;
        }

        public virtual string GetVmConfigFileName()
        {
            return CreateBaseName() + VmConfigFileFullSuffix;
        }
    }

    internal class MetadataFromManifestFileNameCreator : MetadataFromBackupFileNameCreator
    {
        private const string LocationRegexGroupName = "location";
        private readonly IRepositoryBE _repository;
        /// <summary>
        /// A working copy shared by CreateBaseName and the suffix helpers, overwritten on each
        /// call.
        /// </summary>
        private string _filename;

        public MetadataFromManifestFileNameCreator(SavePointDTO savepointDto, 
            IRepositoryBE repository) : base(savepointDto)
        {
            _repository = repository;
        }

        protected override string CreateBaseName()
        {
            // With no repository, the base name is empty and the resulting file names are the bare
            // suffixes.
            if (_repository == null)
            {
                return string.Empty;
            }
            // The "." does not match a newline, so location runs from "Manifest: " to the end of
            // that line. A null RepositoryDescription makes Match throw ArgumentNullException.
            Regex regEx = new Regex("(Manifest: )(?<location>.*)");
            Match match = regEx.Match(_repository.RepositoryDescription);

            if (match.Groups[LocationRegexGroupName].Success)
            {
                string location = match.Groups[LocationRegexGroupName].Value;
                // Path.GetFileName drops any directory part, so "Manifest:
                // x\vm1.Manifest.metadata" yields "vm1.Manifest.metadata" and then "vm1".
                _filename = Path.GetFileName(location);
                RemoveSuffixFromFilename();
                return _filename;
            }
            return base.CreateBaseName();
        }

        private void RemoveSuffixFromFilename()
        {
            if (FilenameSuffixIs(ManifestFileFullSuffix))
            {
                RemoveFromEndOfFilename(ManifestFileFullSuffix);
                return;
            }
            // A location that names a file without the manifest suffix raises an error instead of
            // producing a name.
            throw new InvalidOperationException("Manifest file name should end with " + ManifestFileFullSuffix);
        }

        private bool FilenameSuffixIs(string suffix)
        {
            // This comparison uses the current culture, while the base creator compares ordinally.
            return _filename.EndsWith(suffix, StringComparison.CurrentCultureIgnoreCase);
        }

        private void RemoveFromEndOfFilename(string toRemove)
        {
            _filename = _filename.Remove(_filename.Length - toRemove.Length);
        }
    }
}
