/*
 * Backs the add/edit dialog for an FTP repository, moving the host, target directory, credentials,
 * port and timeout between an AddFTPRepositoryValidator and an FTPRepositoryDTO. A new repository
 * starts with port 21 and timeout 600 in the validator. In update mode InitializeValidator copies
 * the saved DTO in and shows its FormattedPath as the target directory.
 * ValidateRepositoryParameters loads view input into the validator, and the create and update
 * methods then copy the validator into the DTO.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.Validators;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Presenters
{
    public class AddFTPRepositoryPresenter : AddRepositoryPresenter<FTPRepositoryDTO>
    {
        public AddFTPRepositoryPresenter([ServiceDependency] ControlledWorkItem<AddFtpRepositoryWorkItemController> workItem)
            : base(workItem)
        {
            Validator = new AddFTPRepositoryValidator();

            // UpdateMode is already known here, so the defaults are set only for new repositories
            // and an edited one keeps its stored values.
            if (UpdateMode)
                return;

            FTPValidator.Port = 21;
            FTPValidator.Timeout = 600;
        }

        public AddFTPRepositoryValidator FTPValidator { get { return (AddFTPRepositoryValidator)Validator; } }

        public override void Initialize()
        {
            base.Initialize();

            View.Initialize();
        }

        protected override void InitializeValidator()
        {
            if (!UpdateMode) return;

            base.InitializeValidator();

            FTPValidator.HostName = RepositoryDTO.HostName;
            FTPValidator.TargetDirectory = RepositoryDTO.FormattedPath;
            FTPValidator.UserName = RepositoryDTO.UserName;
            FTPValidator.Password = RepositoryDTO.UserPassword;
            FTPValidator.Port = RepositoryDTO.Port;
            FTPValidator.Timeout = RepositoryDTO.Timeout;
        }

        /// <summary>
        /// Creates a fresh DTO before the base fills the shared fields, then copies the
        /// FTP-specific fields onto it.
        /// </summary>
        protected override void CreateRepositoryDTOFromValidator()
        {
            RepositoryDTO = new FTPRepositoryDTO();

            base.CreateRepositoryDTOFromValidator();

            RepositoryDTO.HostName = FTPValidator.HostName;
            RepositoryDTO.TargetDirectory = FTPValidator.TargetDirectory;
            RepositoryDTO.UserName = FTPValidator.UserName;
            RepositoryDTO.UserPassword = FTPValidator.Password;
            RepositoryDTO.Timeout = FTPValidator.Timeout;

            // An empty port falls back to 21 in the validator before the cast, so the int cast
            // never meets null.
            if (!FTPValidator.Port.HasValue)
                FTPValidator.Port = 21;

            RepositoryDTO.Port = (int)FTPValidator.Port;
        }

        protected override void UpdateRepositoryDTOFromValidator()
        {
            base.UpdateRepositoryDTOFromValidator();

            RepositoryDTO.HostName = FTPValidator.HostName;
            RepositoryDTO.TargetDirectory = FTPValidator.TargetDirectory;
            RepositoryDTO.UserName = FTPValidator.UserName;
            RepositoryDTO.UserPassword = FTPValidator.Password;

            if (!FTPValidator.Port.HasValue)
                FTPValidator.Port = 21;
            else
                RepositoryDTO.Port = (int)FTPValidator.Port;

            RepositoryDTO.Timeout = FTPValidator.Timeout;
        }

        #region Custom Validators

        /// <summary>
        /// Loads every view field into the validator and returns its results; the DTO is filled
        /// later from this state.
        /// </summary>
        public Microsoft.Practices.EnterpriseLibrary.Validation.ValidationResults ValidateRepositoryParameters(string repoName,
                                                                                                               string description,
                                                                                                               string hostName, string targetDirectory,
                                                                                                               string username, string pwd,
                                                                                                               Nullable<int> port,
                                                                                                               short timeout,
                                                                                                               string encryptionKey)
        {
            Validator.RepositoryName = repoName;
            Validator.Description = description;
            FTPValidator.HostName = hostName;
            // The target directory goes through LinuxPathSeparators before validation, so the
            // stored form can differ from what was typed.
            FTPValidator.TargetDirectory = LinuxPathSeparators(targetDirectory);
            FTPValidator.UserName = username;
            FTPValidator.Password = pwd;
            FTPValidator.Port = port;
            FTPValidator.Timeout = timeout;
            // Encryption is switched on exactly when a key is given; a null or empty key turns it
            // off.
            Validator.UseEncryption = !string.IsNullOrEmpty(encryptionKey);
            Validator.EncryptionKey = encryptionKey;
            return FTPValidator.Validate();
        }

        #endregion

        public override RepositoryTypes SupportedType
        {
            get { return RepositoryTypes.FTP; }
        }

    }
}
