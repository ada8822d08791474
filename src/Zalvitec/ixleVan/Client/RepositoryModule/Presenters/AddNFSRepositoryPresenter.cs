/*
 * Specializes the shared add/edit repository presenter for NFS targets. The constructor installs
 * an NFS validator. The base class's copy hooks are extended so that host name, export directory
 * and target directory move between the DTO and that validator. The base class drives the whole
 * flow, and this class reports the NFS type so that wizard selections of other types are ignored.
 */
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.RepositoryModule.EventArguments;
using Zalvitec.ixleVan.Client.RepositoryModule.Validators;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Zalvitec.ixleVan.Facade.Repositories;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Presenters
{
      using ServiceDependency = Microsoft.Practices.CompositeUI.ServiceDependencyAttribute;
    using Zalvitec.ixleVan.Client.Common.UIItems;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Microsoft.Practices.EnterpriseLibrary.Validation;

    public class AddNFSRepositoryPresenter : AddRepositoryPresenter<NFSRepositoryDTO>
    {
        public AddNFSRepositoryPresenter(
            [ServiceDependency] ControlledWorkItem<AddNfsRepositoryWorkItemController> workItem)
            : base(workItem)
        {
            // Validator is the base class's shared field, and this class never replaces it
            // afterwards, so the NFSValidator cast below holds.
            Validator = new AddNFSRepositoryValidator();
        }

        /// <summary>
        /// Typed view of the shared Validator field; the cast throws if Validator has been set to
        /// another validator type.
        /// </summary>
        public AddNFSRepositoryValidator NFSValidator
        {
            get
            {
                return (AddNFSRepositoryValidator)Validator;
            }
        }

        #region Public Methods and Operators

        public override void Initialize()
        {
            base.Initialize();
            View.Initialize();
        }

        #endregion

        protected override void InitializeValidator()
        {
            // In add mode the validator keeps whatever values it already holds; only in edit mode
            // is it seeded from the repository being edited.
            if (UpdateMode == false)
                return;

            base.InitializeValidator();
            NFSValidator.HostName = RepositoryDTO.HostName;
            // Seeded from FormattedPath, while the copy back from the validator writes into
            // TargetDirectory.
            NFSValidator.TargetDirectory = RepositoryDTO.FormattedPath;
            NFSValidator.ExportDirectory = RepositoryDTO.ExportDirectory;
        }

        protected override void CreateRepositoryDTOFromValidator()
        {
            // A fresh DTO is put in place before the base call because the base copies name,
            // description and encryption into RepositoryDTO; any DTO held from input or a wizard
            // selection is discarded in add mode.
            RepositoryDTO = new NFSRepositoryDTO();
            base.CreateRepositoryDTOFromValidator();
            RepositoryDTO.HostName = NFSValidator.HostName;
            RepositoryDTO.ExportDirectory = NFSValidator.ExportDirectory;
            RepositoryDTO.TargetDirectory = NFSValidator.TargetDirectory;
        }

        protected override void UpdateRepositoryDTOFromValidator()
        {
            base.UpdateRepositoryDTOFromValidator();
            RepositoryDTO.HostName = NFSValidator.HostName;
            RepositoryDTO.ExportDirectory = NFSValidator.ExportDirectory;
            RepositoryDTO.TargetDirectory = NFSValidator.TargetDirectory;
        }

        #region Internal event handlers

        public ValidationResults ValidateRepositoryParameters(
            string repoName,
            string description,
            string dnsOrIp,
            string targetDirectory,
            string exportDirectory,
            string encryptionKey
            )
        {
            Validator.RepositoryName = repoName;
            Validator.Description = description;
            NFSValidator.HostName = dnsOrIp;
            NFSValidator.TargetDirectory = targetDirectory;
            NFSValidator.ExportDirectory = exportDirectory;
            // Encryption is switched on exactly when a key is given: a null or empty key turns it
            // off.
            Validator.UseEncryption = !string.IsNullOrEmpty(encryptionKey);
            Validator.EncryptionKey = encryptionKey;

            // Only runs validation over the values set above; nothing is saved or sent to the
            // service here.
            return NFSValidator.Validate();
        }



        #endregion

        /// <summary>
        /// The base wizard selection handler compares this with the selected repository's type and
        /// ignores selections of any other type.
        /// </summary>
        public override RepositoryTypes SupportedType
        {
            get { return RepositoryTypes.NFS; }
        }
    }
}
