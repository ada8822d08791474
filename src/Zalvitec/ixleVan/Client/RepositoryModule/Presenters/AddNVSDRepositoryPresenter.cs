/*
 * Backs the add/edit dialog for an NVSD repository and talks to the NVSD server directly through
 * NvsdServer. Host, credentials, port, timeout and target directory move between an
 * AddNVSDRepositoryValidator and an NVSDRepositoryDTO, with port 37453 and timeout 300 as defaults
 * for new entries. Before the repository operation, PreRepositoryOperations connects with the
 * validator's values and rejects servers whose reported version is below MINIMUM_NVSD_VERSION.
 * GetRepositories lists the server's top-level folders for browsing, and GetDedupRatio formats the
 * service's deduplication ratio for display.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.NVSD;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.EventArguments;
using Zalvitec.ixleVan.Client.RepositoryModule.Validators;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Presenters
{
    public class AddNVSDRepositoryPresenter : AddRepositoryPresenter<NVSDRepositoryDTO>
    {
        #region Members

        /// <summary>
        /// Compared as a plain integer against the server's Version stat; GetDottedDecimalVersion
        /// turns it into the text shown in the error.
        /// </summary>
        private const int MINIMUM_NVSD_VERSION = 10501;

        #endregion

        #region Constructors

        public AddNVSDRepositoryPresenter([ServiceDependency] ControlledWorkItem<AddNVSDRepositoryWorkItemController> workItem)
            : base(workItem)
        {
            Validator = new AddNVSDRepositoryValidator();

            // Defaults apply only when creating; in update mode the stored values arrive through
            // InitializeValidator.
            if (UpdateMode)
                return;

            NVSDValidator.Port = 37453;
            NVSDValidator.Timeout = 300;
        }

        #endregion

        #region Properties

        public AddNVSDRepositoryValidator NVSDValidator { get { return (AddNVSDRepositoryValidator)Validator; } }

        #endregion

        #region GenericPresenterBase Overrides

        public override RepositoryTypes SupportedType
        {
            get { return RepositoryTypes.NVSD; }
        }

        #endregion

        #region PresenterBase Overrides

        public override void Initialize()
        {
            base.Initialize();

            View.Initialize();
        }

        protected override void InitializeValidator()
        {
            if (!UpdateMode) return;

            base.InitializeValidator();

            NVSDValidator.HostName = RepositoryDTO.HostName;
            NVSDValidator.UserName = RepositoryDTO.UserName;
            NVSDValidator.Password = RepositoryDTO.UserPassword;
            // A stored DTO without a port gets 37453, the same default a new repository starts
            // with.
            NVSDValidator.Port = RepositoryDTO.Port ?? 37453;
            NVSDValidator.Timeout = RepositoryDTO.Timeout;
        }

        protected override void CreateRepositoryDTOFromValidator()
        {
            // The DTO is created before the base call so the shared fields land on the new
            // instance.
            RepositoryDTO = new NVSDRepositoryDTO();

            base.CreateRepositoryDTOFromValidator();

            RepositoryDTO.HostName = NVSDValidator.HostName;
            RepositoryDTO.TargetDirectory = NVSDValidator.TargetDirectory;
            RepositoryDTO.UserName = NVSDValidator.UserName;
            RepositoryDTO.UserPassword = NVSDValidator.Password;
            RepositoryDTO.Timeout = NVSDValidator.Timeout;
            RepositoryDTO.Port = NVSDValidator.Port;
        }

        protected override void UpdateRepositoryDTOFromValidator()
        {
            base.UpdateRepositoryDTOFromValidator();

            RepositoryDTO.HostName = NVSDValidator.HostName;
            RepositoryDTO.TargetDirectory = NVSDValidator.TargetDirectory;
            RepositoryDTO.UserName = NVSDValidator.UserName;
            RepositoryDTO.UserPassword = NVSDValidator.Password;
            RepositoryDTO.Port = NVSDValidator.Port;
            RepositoryDTO.Timeout = NVSDValidator.Timeout;
        }

        /// <summary>
        /// Connects with the validator's current values, not the DTO, so the check sees what the
        /// user just entered; a thrown exception stops the operation with its message.
        /// </summary>
        protected override bool PreRepositoryOperations()
        {
            NvsdServer server = new NvsdServer(NVSDValidator.HostName, NVSDValidator.Port, NVSDValidator.UserName, NVSDValidator.Password);

            string innerVersion = server.GetStatsValue("SmartDisk:RAS Controller", "Version");
            // An empty Version stat is treated as a failure to read the server stats.
            if (string.IsNullOrEmpty(innerVersion))
            {
                throw new Exception(ixleVanCommonStrings.FailedReadingNVSDStats);
            }

            // Convert.ToInt32 throws a FormatException for non-numeric text. For example "10400"
            // is below 10501, so the operation is refused.
            if (Convert.ToInt32(innerVersion) < MINIMUM_NVSD_VERSION)
            {
                throw new Exception(string.Format(ixleVanCommonStrings.InvalidNVSDVersion, NvsdServer.GetDottedDecimalVersion(MINIMUM_NVSD_VERSION)));
            }
            return base.PreRepositoryOperations();
        }

        #endregion

        #region  Custom Validator

        public Microsoft.Practices.EnterpriseLibrary.Validation.ValidationResults ValidateRepositoryParameters(string repoName, string description, string hostName,
                                                                                                               string username, string pwd, string targetDirectory, int port, short timeout)
        {
            Validator.RepositoryName = repoName; 
            Validator.Description = description;
            NVSDValidator.HostName = hostName;
            NVSDValidator.UserName = username;
            NVSDValidator.Password = pwd;
            NVSDValidator.TargetDirectory = targetDirectory;
            NVSDValidator.Port = port;
            NVSDValidator.Timeout = timeout;

            return NVSDValidator.Validate();
        }

        /// <summary>
        /// Returns the full names of folders directly under the root and skips other entries; any
        /// exception yields an empty list with no message.
        /// </summary>
        public List<String> GetRepositories()
        {
            List<string> lst = new List<string>();
            try
            {
                NvsdServer server = new NvsdServer(NVSDValidator.HostName, NVSDValidator.Port, NVSDValidator.UserName, NVSDValidator.Password);
                List<NvsdFileSystemEntity> children = server.GetChildren("/", false);

                foreach (NvsdFileSystemEntity item in children)
                {
                    if (item is NvsdFolder)
                    {
                        lst.Add(item.FullName);
                    }
                }
            }
            catch (Exception)
            {
                //No output message, if repositories was not found or any other exception was catch  
            }
            return lst;
        }

        protected internal string GetDedupRatio(RepositoryDTO dto)
        {
            try
            {
                decimal reductionRatio = RepositoryService.GetDedupRatioforNVSD(dto);
               
                // A ratio of 0 shows NA; otherwise one decimal place is kept, so 3.46 becomes "3.5
                // : 1".
                return reductionRatio == 0 ? ixleVanCommonStrings.NA : string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", string.Format("{0:0.0} : 1", reductionRatio));
            }
            catch (Exception)
            {
                // Any failure in the service call returns the base presenter's UnknownFreeSpace
                // text instead of throwing.
                return UnknownFreeSpace;
            }
        }

        #endregion

        #region EventSubscription

        /// <summary>
        /// Runs on the UI thread and hands the folder chosen in the browse dialog to the view.
        /// </summary>
        [EventSubscription(EventTopicNames.BrowseNvsdServer, ThreadOption.UserInterface)]
        public void BrowseNvsdServerEventHandler(object sender, BrowseNvsdServerEventArgs e)
        {
            View.SetLocation(e.SelectedLocation);
        }
          
        #endregion
    }
}
