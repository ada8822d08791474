/*
 * Defines the dialog that collects a manifest location and credentials. ManifestSelectorInputType
 * names the field that SetInputError attaches a message to, and AccessInfo is what a caller reads
 * after the dialog closes.
 */
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Common;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Interfaces
{
    internal interface IManifestSelectView
    {
        DialogResult ShowDialog();

        //Controls and Accessors
        string Domain { get; }
        string Username { get; set; }
        string Password { get; set; }
        string UriPath { get; set; }
        FileAccessInfo AccessInfo { get; }

        void SetLocation(string location);

        void SetInputError(ManifestSelectorInputType control, string message);
        void ClearAllErrors();
        void ShowInvalidCredentials();
    }

    public enum ManifestSelectorInputType
    {
        Username,
        Password,
        ManifestLocation,
        EncryptionKey,
    }
}
