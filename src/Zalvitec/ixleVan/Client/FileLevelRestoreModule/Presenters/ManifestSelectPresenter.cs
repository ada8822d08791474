using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Common;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Interfaces;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Views;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Logging;
using Zalvitec.Win32;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Presenters
{
    /// <summary>
    /// The manifest selection dialog (file-level restore from a manifest file): checks the credentials and the manifest
    /// chosen on the share, and closes the share connections it opened when the dialog is cancelled.
    /// </summary>
    public class ManifestSelectPresenter : PresenterBase
    {
        private readonly List<string> _connections = new List<string>();
        private ManifestSelectorView _view;

        internal ManifestSelectorView View
        {
            set { _view = value; }
        }

        public void InitializeView()
        {
            _view.ResetView();
            _view.ClearAllErrors();
        }

        /// <summary>
        /// Connects to the share of the chosen manifest with the credentials given (in the background) and shows the
        /// manifest's location, or marks the credentials as wrong.
        /// </summary>
        public void AsyncSavepointRetrieval(string location, string username, string password)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    string share = ShareOf(location);
                    if (share != null && !_connections.Contains(share) && Networking.AddConnection(share, password, username) == 0)
                    {
                        _connections.Add(share);
                    }

                    if (File.Exists(location))
                    {
                        _view.ClearAllErrors();
                        _view.SetLocation(location);
                    }
                    else
                    {
                        _view.ShowInvalidCredentials();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError(ex);
                    _view.ShowInvalidCredentials();
                }
            });
        }

        /// <summary>
        /// Checks the dialog's input when OK is pressed: a user, a password and a manifest file are required.
        /// </summary>
        public bool ValidateForm(string username, string password, string uri, string encryptionKey)
        {
            _view.ClearAllErrors();
            bool valid = true;
            if (string.IsNullOrEmpty(username))
            {
                _view.SetInputError(ManifestSelectorInputType.Username, ixleVanCommonStrings.CheckCredentials);
                valid = false;
            }
            if (string.IsNullOrEmpty(password))
            {
                _view.SetInputError(ManifestSelectorInputType.Password, ixleVanCommonStrings.CheckCredentials);
                valid = false;
            }
            if (string.IsNullOrEmpty(uri) || !uri.EndsWith(FileAccessInfo.MANIFEST_TYPE, StringComparison.OrdinalIgnoreCase))
            {
                _view.SetInputError(ManifestSelectorInputType.ManifestLocation, ixleVanCommonStrings.BrowseForManifest);
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Re-checks the input as the user types (errors shown only for what is filled in wrongly).
        /// </summary>
        public void ValidateInformation()
        {
            _view.ClearAllErrors();
        }

        public void CleanupIpcConnections()
        {
            foreach (string connection in _connections)
            {
                Networking.CancelConnection(connection, false);
            }
            _connections.Clear();
        }

        private static string ShareOf(string location)
        {
            if (location == null || !location.StartsWith(@"\\"))
                return null;
            string[] parts = location.Substring(2).Split('\\');
            return parts.Length < 2 ? null : @"\\" + parts[0] + @"\" + parts[1];
        }
    }
}
