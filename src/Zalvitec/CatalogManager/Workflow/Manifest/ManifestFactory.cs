/*
 * Builds the three kinds of manifest used by workflows. Only save manifests receive the factory's
 * output directory, as their working folder. Activate and delete manifests simply wrap the given
 * cabinet ID list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zalvitec.CatalogManager.CoreLibrary.WCF;

namespace Zalvitec.CatalogManager.Workflow.Manifest
{
    internal class ManifestFactory : IManifestFactory
    {
        private DirectoryInfo _outputDirectory;

        public ManifestFactory(DirectoryInfo outputDirectory)
        {
            this._outputDirectory = outputDirectory;
            // The directory is created here once if it is missing, so save manifests are handed a
            // folder that exists unless it is removed later.
            if (!outputDirectory.Exists)
            {
                outputDirectory.Create();
            }
        }

        public SaveManifest CreateSaveManifest(CatalogDescriptor descriptor, string catalogFileName)
        {
            return new SaveManifest(descriptor, catalogFileName, this._outputDirectory);
        }

        public ActivateManifest CreateActivateManifest(List<Guid> catalogCabinetIDs)
        {
            return new ActivateManifest(catalogCabinetIDs);
        }

        public DeleteManifest CreateDeleteManifest(List<Guid> catalogCabinetIDs)
        {
            return new DeleteManifest(catalogCabinetIDs);
        }
    }
}
