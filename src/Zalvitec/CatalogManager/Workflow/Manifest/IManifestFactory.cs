/*
 * Contract for building manifests: a save manifest from a catalog descriptor and file name, and
 * activate or delete manifests from lists of catalog cabinet IDs.
 */
using System.Collections.Generic;
using Zalvitec.CatalogManager.CoreLibrary.WCF;

namespace Zalvitec.CatalogManager.Workflow.Manifest
{
    public interface IManifestFactory
    {
        SaveManifest CreateSaveManifest(CatalogDescriptor descriptor, string catalogFileName);
        ActivateManifest CreateActivateManifest(List<System.Guid> catalogCabinetIDs);
        DeleteManifest CreateDeleteManifest(List<System.Guid> catalogCabinetIDs);
    }
}
