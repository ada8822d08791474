/*
 * Presenter for adding or editing a CIFS repository. It feeds the dialog's inputs into an
 * AddCIFSRepositoryValidator and maps between the validator's combined user name and location and
 * the DTO's separate domain, user, host, share and target-directory fields. Browsing first
 * authenticates the typed credentials on a worker thread and then opens the share browse dialog.
 * Connections opened by authentication or reported by the file-system tree are recorded in
 * _connections, so they are cancelled after browsing and on cleanup.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Threading;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.EnterpriseLibrary.Validation;

using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Validators;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Zalvitec.ixleVan.Client.RepositoryModule.EventArguments;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.RepositoryModule.Properties;
using Zalvitec.Win32;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.EventArguments;


namespace Zalvitec.ixleVan.Client.RepositoryModule.Presenters
{
    public class AddCifsRepositoryPresenter : AddRepositoryPresenter<CIFSRepositoryDTO>
    {
        /// <summary>
        /// Return codes from Networking.AddConnection that AuthenticateUserCredentialsAsync turns
        /// into specific error messages; any other nonzero code gets the generic unknown-error text
        /// with the number inserted.
        /// </summary>
        private const int RETURN_CODE_NO_ERROR = 0;
        private const int RETURN_CODE_ACCESS_DENIED = 5;
        private const int RETURN_CODE_BAD_NETPATH = 53;
        private const int RETURN_CODE_BAD_NET_NAME = 67;
        private const int RETURN_CODE_NO_NET_OR_BAD_PATH = 1203;
        private const int RETURN_CODE_SESSION_CREDENTIAL_CONFLICT = 1219;
        private const int RETURN_CODE_LOGON_FAILURE = 1326;

        /// <summary>
        /// Set by the authentication thread and read by OnBrowseWindowsShare after waiting; a value
        /// of true stops the browse dialog from opening.
        /// </summary>
        private bool _authenticationError;
        /// <summary>
        /// Lower-cased connection paths opened while browsing, kept without duplicates so
        /// CleanupConnections cancels each one once.
        /// </summary>
        private List<string> _connections = new List<string>();

        public AddCifsRepositoryPresenter([ServiceDependency] ControlledWorkItem<AddCifsRepositoryWorkItemController> workItem)
            : base(workItem)
        {
           Validator = new AddCIFSRepositoryValidator();
        }

        public AddCIFSRepositoryValidator CIFSValidator
        {
            get { return (AddCIFSRepositoryValidator)Validator; }
        }

        public override void Initialize()
        {
            base.Initialize();
            // Subscribes after base initialization so that connections the file-system tree adds
            // are recorded for later cancellation.
            FSNetworkNode.ConnectionAdded += FsTreeViewAddConnectionHandler;
        }

        protected override void InitializeValidator()
        {
            // The validator is pre-filled from the existing DTO only in update mode; in add mode
            // it keeps its defaults.
            if (!UpdateMode)
                return;

            base.InitializeValidator();
            // Rebuilds the combined form the user types: domain CORP and user alice give
            // CORP\alice, and an empty domain gives just alice.
            CIFSValidator.UserName = String.IsNullOrEmpty(RepositoryDTO.DomainName)
                                         ? RepositoryDTO.UserName
                                         : String.Format(CultureInfo.CurrentCulture, "{0}\\{1}", RepositoryDTO.DomainName, RepositoryDTO.UserName);
            CIFSValidator.Password = RepositoryDTO.UserPassword;
            CIFSValidator.Location = RepositoryDTO.FormattedPath;
        }

        protected override void CreateRepositoryDTOFromValidator()
        {
            // Starts from a fresh DTO, discarding whatever RepositoryDTO held, before the base
            // copies the common fields.
            RepositoryDTO = new CIFSRepositoryDTO();
            base.CreateRepositoryDTOFromValidator();

            // A user name like CORP\alice splits into domain CORP and user alice. With no
            // backslash the domain becomes localhost, and any parts after a second backslash are
            // dropped.
            var splitUser = CIFSValidator.UserName.Split('\\');
            // Location must parse as a URI with a path segment after the host, or the constructor
            // or Segments[1] throws.
            var uri = new Uri(CIFSValidator.Location);

            RepositoryDTO.DomainName = (splitUser.Length > 1) ? splitUser[0] : "localhost";
            RepositoryDTO.UserName = (splitUser.Length > 1) ? splitUser[1] : splitUser[0];
            RepositoryDTO.UserPassword = CIFSValidator.Password;

            RepositoryDTO.HostName = Uri.UnescapeDataString(uri.Host);
            RepositoryDTO.ShareName = Uri.UnescapeDataString(uri.Segments[1]);
            // For \\server\share\dir, Segments is "/", "share/", "dir", and removing the second
            // segment from PathAndQuery "/share/dir" leaves TargetDirectory "/dir"; a bare
            // \\server\share leaves "/".
            RepositoryDTO.TargetDirectory = Uri.UnescapeDataString(uri.PathAndQuery.Remove(uri.Segments[0].Length, uri.Segments[1].Length));

        }

        protected override void UpdateRepositoryDTOFromValidator()
        {
            // Same mapping as CreateRepositoryDTOFromValidator, but applied to the existing DTO
            // after the base updates the common fields, without replacing the DTO object.
            base.UpdateRepositoryDTOFromValidator();

            var splitUser = CIFSValidator.UserName.Split('\\');
            var uri = new Uri(CIFSValidator.Location);

            RepositoryDTO.DomainName = (splitUser.Length > 1) ? splitUser[0] : "localhost";
            RepositoryDTO.UserName = (splitUser.Length > 1) ? splitUser[1] : splitUser[0];
            RepositoryDTO.UserPassword = CIFSValidator.Password;

            RepositoryDTO.HostName = Uri.UnescapeDataString(uri.Host);
            RepositoryDTO.ShareName = Uri.UnescapeDataString(uri.Segments[1]);
            RepositoryDTO.TargetDirectory = Uri.UnescapeDataString(uri.PathAndQuery.Remove(uri.Segments[0].Length, uri.Segments[1].Length));
        }

        protected override void Cleanup()
        {
            base.Cleanup();
            CleanupConnections();
        }

        #region interface implementation
        public override RepositoryTypes SupportedType
        {
            get { return RepositoryTypes.CIFS; }
        }

        /// <summary>
        /// Copies every field into the validator before validating; encryption is switched on
        /// exactly when encryptionKey is non-empty, so null or "" turns it off.
        /// </summary>
        public ValidationResults ValidateRepositoryParameters(string repoName, string description, string userName, string pwd,
            string location, string freeSpace, string encryptionKey)
        {
            Validator.RepositoryName = repoName;
            Validator.Description = description;
            CIFSValidator.UserName = userName;
            CIFSValidator.Password = pwd;
            CIFSValidator.Location = location;
            CIFSValidator.FreeSpace = freeSpace;
            Validator.UseEncryption = !string.IsNullOrEmpty(encryptionKey);
            Validator.EncryptionKey = encryptionKey;
            return CIFSValidator.Validate();
        }

        public void OnBrowseWindowsShare(string location, string username)
        {
            //If the username and location is empty then just run the thin client
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(location))
            {
                // Without both a user name and a location there is nothing to authenticate, so the
                // browse dialog opens directly between the wait-state calls.
                View.SetWaitForProcess(true);
                RunBrowseDialog();
                View.SetWaitForProcess(false);
                return;
            }

            View.SetWaitForProcess(true);
            // Cleared before the thread starts, so a failure from an earlier attempt cannot block
            // this one.
            _authenticationError = false;
            var thread = new Thread(AuthenticateUserCredentialsAsync);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(location);
            // The error flag is read only after this wait for the authenticating-user action
            // returns.
            View.WaitForAction(AddRepositoryViewActionType.AuthenticatingUser);

            if (!_authenticationError)
            {
                RunBrowseDialog();
            }

            View.SetWaitForProcess(false);
        }

        private void AuthenticateUserCredentialsAsync(object obj)
        {
            // Gives the worker thread a UI culture matching its current culture, so localized
            // status and error strings follow it.
            Thread.CurrentThread.CurrentUICulture =
                new CultureInfo(Thread.CurrentThread.CurrentCulture.Name, false);
            var input = (string)obj;

            View.UpdateMessage(Guid.NewGuid(),
                               string.Format(CultureInfo.CurrentCulture, ixleVanCommonStrings.AuthenticatingUser,
                                             CIFSValidator.UserName),
                               Properties.Resources.ConnectingAnimation16x16);

            //Cancel any existing connections to server\share
            Networking.CancelConnection(input, false);

            //Strip off trailing slash
            const char SLASH = '\\';
            // Trailing backslashes are removed after the cancel call, so \\server\share\ connects
            // as \\server\share, while the cancel uses the path as typed.
            if (input.EndsWith("\\", StringComparison.CurrentCulture))
            {
                input = input.TrimEnd(new[]{SLASH});
            }

            //Authenticate user
            var error = Networking.AddConnection(input, CIFSValidator.Password, CIFSValidator.UserName, 0);

            //User is authenticated
            if (error == RETURN_CODE_NO_ERROR)
            {
                //Close status box
                View.CloseStatusBox();

                // Recorded lower-cased and only once, so \\SRV\Share and \\srv\share count as one
                // connection for cleanup.
                if (_connections.IndexOf(input.ToLower(CultureInfo.CurrentCulture)) == -1)
                {
                    _connections.Add(input.ToLower(CultureInfo.CurrentCulture));
                }

                _authenticationError = false;
                return;
            }

            //Unable to authenticate user
            _authenticationError = true;
            // Each known code maps to its own localized message shown in the view; bad net name
            // and bad netpath share the invalid-location text.
            switch (error)
            {
                case RETURN_CODE_LOGON_FAILURE:
                    View.SetError(ixleVanCommonStrings.ErrorLogonFailure);
                    break;

                case RETURN_CODE_BAD_NET_NAME:
                case RETURN_CODE_BAD_NETPATH:
                    View.SetError(ixleVanCommonStrings.ErrorInvalidLocation);
                    break;

                case RETURN_CODE_ACCESS_DENIED:
                    View.SetError(ixleVanCommonStrings.ErrorAccessDenied);
                    break;

                case RETURN_CODE_SESSION_CREDENTIAL_CONFLICT:
                    View.SetError(ixleVanCommonStrings.ErrorSessionCredentialConflict);
                    break;

                case RETURN_CODE_NO_NET_OR_BAD_PATH:
                    View.SetError(ixleVanCommonStrings.ErrorNoNetOrBadPath);
                    break;

                default:
                    View.SetError(String.Format(CultureInfo.CurrentCulture,
                        ixleVanCommonStrings.ErrorUnknown, error));
                    break;
            }
        }

        public void RunBrowseDialog()
        {
            // The browse work item is created as a child and disposed as soon as its dialog
            // returns; the returned DialogResult is not used.
            using (var item =
                WorkItem.WorkItems.AddNew<ControlledWorkItem<BrowseWindowsShareWorkItemController>>())
            {
                item.Controller.RunDialog(
                    CIFSValidator.Location,
                    CIFSValidator.UserName,
                    CIFSValidator.Password);
            }

            // Connections made for browsing are cancelled once the dialog closes, whichever path
            // opened it.
            CleanupConnections();
        }

        private void CleanupConnections()
        {
            foreach (var conn in _connections)
            {
                Networking.CancelConnection(conn, false);
            }

            _connections.Clear();
        }

        #endregion



        [EventSubscription(Constants.LocalWorkItemEvents.BrowseWindowsShareEvent, ThreadOption.UserInterface)]
        public void BrowseWindowsShareEventHandler(object sender, BrowseWindowsShareEventArgs e)
        {
            // The share picked in the browse dialog replaces the location shown in this
            // presenter's view.
            View.SetLocation(e.SelectedLocation);
        }

        public void FsTreeViewAddConnectionHandler(object sender, FsTreeViewAddConnectionEventArgs e)
        {
            if (_connections.IndexOf(e.ConnectionName.ToLower(CultureInfo.CurrentCulture)) == -1)
            {
                _connections.Add(e.ConnectionName.ToLower(CultureInfo.CurrentCulture));
            }
        }

        public bool CompareRepositoryDtoFromValidator(CIFSRepositoryDTO dto)
        {
            // Rebuilds RepositoryDTO from the validator, replacing the presenter's current DTO,
            // then compares it with the given one using its Equals.
            CreateRepositoryDTOFromValidator();
            return RepositoryDTO.Equals(dto);
        }
    }
}
