using System;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Interfaces
{
    /// <summary>
    /// The work item that opens a manifest file for a file-level restore (command OpenManifest).
    /// </summary>
    public interface IManifestSelectWorkItem
    {
        void OpenManifestEventHandler(object sender, EventArgs e);
    }
}
