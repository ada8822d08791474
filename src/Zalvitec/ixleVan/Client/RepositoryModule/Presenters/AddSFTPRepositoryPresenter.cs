/*
 * Presents the form for adding or editing an SFTP repository, using an AddSFTPRepositoryValidator
 * as the editable model between the view and an SFTPRepositoryDTO. ValidateRepositoryParameters
 * takes the entered values, fills the validator and returns its validation results. In update mode
 * InitializeValidator loads an existing DTO into the validator; in add mode the constructor seeds
 * a default port and timeout instead. The create and update methods let the base class copy the
 * shared fields first, then copy the SFTP fields from the validator onto the DTO.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.Validators;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Infragistics.Practices.CompositeUI.WinForms;
using Zalvitec.ixleVan.Facade;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Windows.Forms;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Presenters
{
    public class AddSFTPRepositoryPresenter : AddRepositoryPresenter<SFTPRepositoryDTO>
    {
        public AddSFTPRepositoryPresenter([ServiceDependency] ControlledWorkItem<AddSftpRepositoryWorkItemController> workItem)
            : base(workItem)
        {
            Validator = new AddSFTPRepositoryValidator();
            // In add mode the validator starts at port 22 with a 600 timeout; update mode skips
            // this and leaves those values to InitializeValidator.
            if (UpdateMode)
                return;

            SFTPValidator.Port = 22;
            SFTPValidator.Timeout = 600;
        }

        /// <summary>
        /// The cast holds because the constructor assigns an AddSFTPRepositoryValidator to
        /// Validator.
        /// </summary>
        public AddSFTPRepositoryValidator SFTPValidator
        {
            get { return (AddSFTPRepositoryValidator)Validator; }

        }
        public override void Initialize()
        {
            base.Initialize();
            View.Initialize();
        }

        protected override void InitializeValidator()
        {
            // Does nothing in add mode, so the constructor's port and timeout defaults stay in
            // place.
            if (!UpdateMode)
                return;

            base.InitializeValidator();

            SFTPValidator.HostName = RepositoryDTO.HostName;
            // The directory offered for editing is the DTO's FormattedPath, not its raw
            // TargetDirectory.
            SFTPValidator.TargetDirectory = RepositoryDTO.FormattedPath;
            SFTPValidator.UserName = RepositoryDTO.UserName;
            SFTPValidator.Password = RepositoryDTO.UserPassword;
            SFTPValidator.Port = RepositoryDTO.Port;
            SFTPValidator.Timeout = RepositoryDTO.Timeout;
        }

        protected override void CreateRepositoryDTOFromValidator()
        {
            // The DTO is created before the base call so that the shared fields the base copies
            // land on this new SFTP instance.
            RepositoryDTO = new SFTPRepositoryDTO();

            base.CreateRepositoryDTOFromValidator();

            RepositoryDTO.HostName = SFTPValidator.HostName;
            RepositoryDTO.TargetDirectory = SFTPValidator.TargetDirectory;
            RepositoryDTO.UserName = SFTPValidator.UserName;
            RepositoryDTO.UserPassword = SFTPValidator.Password;
            RepositoryDTO.Timeout = SFTPValidator.Timeout;
            // A blank port falls back to 22: a null Port gives RepositoryDTO.Port = 22, while an
            // entered 2222 is kept.
            if (!SFTPValidator.Port.HasValue)
                RepositoryDTO.Port = 22;
            else
                RepositoryDTO.Port = SFTPValidator.Port.Value;
        }

        protected override void UpdateRepositoryDTOFromValidator()
        {
            base.UpdateRepositoryDTOFromValidator();

            RepositoryDTO.HostName = SFTPValidator.HostName;
            RepositoryDTO.TargetDirectory = SFTPValidator.TargetDirectory;
            RepositoryDTO.UserName = SFTPValidator.UserName;
            RepositoryDTO.UserPassword = SFTPValidator.Password;
            if (!SFTPValidator.Port.HasValue)
                SFTPValidator.Port = 22;
            else
                RepositoryDTO.Port = SFTPValidator.Port.Value;

            RepositoryDTO.Timeout = SFTPValidator.Timeout;
        }

        public ValidationResults ValidateRepositoryParameters(string repoName, string description, string hostName, string targetDirectory, string username, string pwd, int? port, short timeout, string encryptionKey)
        {
            Validator.RepositoryName = repoName;
            Validator.Description = description;
            SFTPValidator.HostName = hostName;
            // The path is converted to Linux separators before it is validated.
            SFTPValidator.TargetDirectory = LinuxPathSeparators(targetDirectory);
            SFTPValidator.UserName = username;
            SFTPValidator.Password = pwd;
            SFTPValidator.Port = port;
            SFTPValidator.Timeout = timeout;

            // Encryption is on only for a non-empty key; a null or "" key turns it off and is
            // stored as given.
            Validator.UseEncryption = !string.IsNullOrEmpty(encryptionKey);
            Validator.EncryptionKey = encryptionKey;

            // Validation covers every field set above, including the shared name, description and
            // encryption fields.
            return SFTPValidator.Validate();
        }

        public override RepositoryTypes SupportedType
        {
            get{return RepositoryTypes.SFTP;}
        }
    }
}
