/*
 * Maps a repository type to the dialog view class used to add a repository of that kind. It
 * returns a Type rather than an instance, so creating the view is left to the caller.
 */
using System;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    public static class AddRepositoryViewFactory
    {
        /// <summary>
        /// Each of the six handled enum values has its own view type. For example,
        /// RepositoryTypes.NFS yields typeof(AddNFSRepositoryDialogView).
        /// </summary>
        public static Type GetViewType(RepositoryTypes repositoryType)
        {
            switch (repositoryType)
            {
                case RepositoryTypes.CIFS:
                    {
                        return typeof(AddCIFSRepositoryDialogView);
                    }
                case RepositoryTypes.SFTP:
                    {
                        return typeof(AddSFTPRepositoryDialogView);
                    }
                case RepositoryTypes.FTP:
                    {
                        return typeof(AddFTPRepositoryDialogView);
                    }
                case RepositoryTypes.NFS:
                    {
                        return typeof(AddNFSRepositoryDialogView);
                    }
                case RepositoryTypes.NVSD:
                    {
                        return typeof(AddNVSDRepositoryDialogView);
                    }
                case RepositoryTypes.DDBoost:
                    {
                        return typeof(AddDDBoostRepositoryDialogView);
                    }
                // Any value without a case here returns null, so callers must check the result
                // before using it to create a view.
                default:
                    {
                        return null;
                    }
            }
        }
    }
}
