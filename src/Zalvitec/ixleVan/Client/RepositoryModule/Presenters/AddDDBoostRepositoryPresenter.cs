/*
 * Backs the add/edit dialog for a DDBoost repository. It moves the host, storage unit, user name
 * and password between an AddDDBoostRepositoryValidator and a DDBoostRepositoryDTO in both
 * directions, validates view input, and asks the repository service which storage units exist on
 * the server. In update mode InitializeValidator loads the existing DTO into the validator;
 * otherwise the validator starts empty. GetStorageUnits and CompareRepositoryDtoFromValidator both
 * rebuild RepositoryDTO from the validator first, so they replace whatever DTO the presenter held.
 * The target directory never passes through the validator: it is kept in a field set through
 * TargetDirectory and copied into the DTO on every rebuild.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.EventArguments;
using Zalvitec.ixleVan.Client.RepositoryModule.Validators;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Zalvitec.ixleVan.Facade.Repositories;
using System.Windows.Forms;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Presenters
{
    public class AddDDBoostRepositoryPresenter : AddRepositoryPresenter<DDBoostRepositoryDTO>
    {
        #region Members
        private string _targetdir;
        /// <summary>
        /// Built once per presenter from STORAGE_REGEX; GetStorageUnits reads the captures of its
        /// named group from the match.
        /// </summary>
        private Regex StorageUnitQuery = new Regex(STORAGE_REGEX); 
        #endregion

        #region Constructors

        public AddDDBoostRepositoryPresenter([ServiceDependency] ControlledWorkItem<AddDDBoostRepositoryWorkItemController> workItem)
            : base(workItem)
        {
            // DDBoostValidator casts this instance, so Validator must stay an
            // AddDDBoostRepositoryValidator.
            Validator = new AddDDBoostRepositoryValidator();
        }
        #endregion

        #region Properties

        public AddDDBoostRepositoryValidator DDBoostValidator { get { return (AddDDBoostRepositoryValidator)Validator; } }


        #endregion

        #region PresenterBase Overrides

        public override void Initialize()
        {
            base.Initialize();

            View.Initialize();
        }

        protected override void InitializeValidator()
        {
            // A new repository has no DTO to copy from, so the validator keeps its empty values.
            if (!UpdateMode) return;

            base.InitializeValidator();

            DDBoostValidator.Server = RepositoryDTO.HostName;
            DDBoostValidator.StorageUnit = RepositoryDTO.StorageUnit;
            DDBoostValidator.UserName = RepositoryDTO.UserName;
            DDBoostValidator.Password = RepositoryDTO.UserPassword;
        }

        protected override void CreateRepositoryDTOFromValidator()
        {
            // The DTO is created before the base call so that the base fills the shared fields on
            // this new instance.
            RepositoryDTO = new DDBoostRepositoryDTO();

            base.CreateRepositoryDTOFromValidator();

            RepositoryDTO.HostName = DDBoostValidator.Server;
            RepositoryDTO.StorageUnit = DDBoostValidator.StorageUnit;
            RepositoryDTO.UserName = DDBoostValidator.UserName;
            RepositoryDTO.UserPassword = DDBoostValidator.Password;
            // _targetdir is not held by the validator, so TargetDirectory must be set before this
            // runs, or the DTO gets null.
            RepositoryDTO.TargetDirectory = this._targetdir;
            
        }

        protected override void UpdateRepositoryDTOFromValidator()
        {
            base.UpdateRepositoryDTOFromValidator();

            RepositoryDTO.HostName = DDBoostValidator.Server;
            RepositoryDTO.StorageUnit = DDBoostValidator.StorageUnit;
            RepositoryDTO.UserName = DDBoostValidator.UserName;
            RepositoryDTO.UserPassword = DDBoostValidator.Password;
            RepositoryDTO.TargetDirectory = this._targetdir;
        }
        #endregion
        public override RepositoryTypes SupportedType
        {
            get { return RepositoryTypes.DataDomainBoost; }
        }


        public string TargetDirectory
        {
            get { return this._targetdir; }
            set { this._targetdir = value; }
        }


        #region  Custom Validator

        /// <summary>
        /// Loads the view's values into the validator and returns its results; the DTO rebuild
        /// methods later read this same validator state.
        /// </summary>
        public Microsoft.Practices.EnterpriseLibrary.Validation.ValidationResults ValidateRepositoryParameters(string repoName, string description, string hostName,  string storageUnit, string username, string pwd)
        {
            Validator.RepositoryName = repoName;
            Validator.Description = description;
            DDBoostValidator.StorageUnit = storageUnit;
            DDBoostValidator.UserName = username;
            DDBoostValidator.Password = pwd;
            DDBoostValidator.Server = hostName;

            return DDBoostValidator.Validate();
        }

        private const string STORAGE_UNIT_GROUP = "storageunit";

        /// <summary>
        /// The repeated group records one capture per quoted name, so DDB_STORAGE_UNITS "su2" "su1"
        /// yields the captures su2 and su1.
        /// </summary>
        private static string STORAGE_REGEX = string.Format(@"DDB_STORAGE_UNITS(:? ""(?<{0}>[^""]+)""){{1,}}", STORAGE_UNIT_GROUP);

        /// <summary>
        /// Returns the list of storage units currently existing on the DDBoost repository
        /// </summary>
        /// <returns></returns>
        public List<string> GetStorageUnits()
        {
            List<string> lst = new List<string>();
            // Rebuilding the DTO here makes the service query use the credentials now in the
            // validator, not the ones last saved.
            if (UpdateMode)
            {
                UpdateRepositoryDTOFromValidator();
            }
            else
            {
                CreateRepositoryDTOFromValidator();
            }

            // Without a host, user name and password the service is not called and an empty list
            // is returned.
            if (!String.IsNullOrEmpty(RepositoryDTO.HostName) && !string.IsNullOrEmpty(RepositoryDTO.UserName) && !string.IsNullOrEmpty(RepositoryDTO.UserPassword))
            {
                    string message = RepositoryService.GetDdbStorageUnits(RepositoryDTO);
                    // The two fixed replies show an error box and leave the list empty; any other
                    // reply is parsed for quoted names.
                    switch (message.Trim())
                    {
                        case "DDB_STORAGE_UNITS FAILED":
                            //ixleVan error
                            MessageBox.Show(String.Format(ixleVanCommonStrings.DDBStorageUnitFailed, RepositoryDTO.StorageUnit), ixleVanCommonStrings.DDBStorageUnitFailedShort, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        case "DDB_STORAGE_UNITS NONE":
                            //dd error
                            MessageBox.Show(ixleVanCommonStrings.DDBStorageUnitNone, ixleVanCommonStrings.DDBStorageUnitNoneShort, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        default:
                            // A reply that does not match gives no captures and so an empty list;
                            // otherwise the names are sorted, so the example reply becomes su1,
                            // su2.
                            var r = StorageUnitQuery.Match(message);
                            var captures = r.Groups[STORAGE_UNIT_GROUP].Captures;
                            var captureArray = new Capture[captures.Count];
                            captures.CopyTo(captureArray, 0);

                            var unitnames = Array.ConvertAll<Capture, string>(captureArray, captureToString);
                            lst = new List<string>(unitnames);
                            lst.Sort();
                            break;
                    }
            }
            return lst;
        }

        #endregion
        #region EventSubscription

        /// <summary>
        /// Runs on the UI thread and passes the location picked in the browse dialog to the view.
        /// </summary>
        [EventSubscription(EventTopicNames.BrowseDDBServer, ThreadOption.UserInterface)]
        public void BrowseDDBoostServerEventHandler(object sender, BrowseDDBoostServerEventArgs e)
        {
            View.SetLocation(e.SelectedLocation);
        }

        #endregion

        /// <summary>
        /// Compares a repository dto passed into the method with the dto created as a result of the UI validation. 
        /// This will be used to determine if we should prompt the user to save data changes as a result of returning to the wizard screen.
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool CompareRepositoryDtoFromValidator(DDBoostRepositoryDTO dto)
        {
            // This replaces RepositoryDTO with a new instance even in update mode, so the
            // comparison sees only what is now in the validator and TargetDirectory.
            CreateRepositoryDTOFromValidator();
            return this.RepositoryDTO.Equals(dto);
        }

        Converter<Capture, string> captureToString = new Converter<Capture, string>(c=>c.ToString());

    }
}
