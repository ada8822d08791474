namespace Zalvitec.ixleVan.Client.InventoryModule.Interfaces
{
    using System;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using Zalvitec.Windows.Forms.Interfaces;
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using System.Drawing;

    /// <summary>
    /// Provides an interface for a screen that allows a user to edit a connection
    /// or add a connection.
    /// </summary>
    public interface IAddConnectionView : IBaseView
    {
        /// <summary>
        /// Given the error results, adds an error to the connection form
        /// </summary>
        /// <param name="results">Input structure containing the results.</param>
        void SetError(ValidationResults results);

        /// <summary>
        /// Given the error message, adds an error to the connection form.
        /// </summary>
        /// <param name="message">Input structure containing the user string.</param>
        void SetError(String message);

        /// <summary>
        /// Pauses the connection form.
        /// </summary>
        void Pause();

        /// <summary>
        /// Resumes the connection form.
        /// </summary>
        void Resume();

        /// <summary>
        /// Resets the connection form.
        /// </summary>
        void Reset();

        /// <summary>
        /// Sets the connection type.
        /// </summary>
        void SetConnectionType();

        /// <summary>
        /// Updates the message.
        /// </summary>
        /// <param name="msgId">The msg id.</param>
        /// <param name="msg">The MSG.</param>
        /// <param name="image">The image.</param>
        void UpdateMessage(Guid msgId, String msg, Image image);

        /// <summary>
        /// Displays the username root credential.
        /// </summary>
        void DisplayUserNameRoot();

        /// <summary>
        /// Displays the username not root credential.
        /// </summary>
        void DisplayUserNameNotRoot();

        /// <summary>
        /// Sets the name of the user.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        void SetUserName(String userName);

        /// <summary>
        /// Sets the user password.
        /// </summary>
        /// <param name="userPassword">The user password.</param>
        void SetUserPassword(String userPassword);

        /// <summary>
        /// Sets the root password.
        /// </summary>
        /// <param name="rootPassword">The root password.</param>
        void SetRootPassword(String rootPassword);

        /// <summary>
        /// Sets the port number.
        /// </summary>
        /// <param name="portNumber">The port number.</param>
        void SetPortNumber(int portNumber);

        /// <summary>
        /// Sets the agent dir.
        /// </summary>
        /// <param name="directory">The directory.</param>
        void SetAgentDir(String directory);

        /// <summary>
        /// Sets a value indicating whether [add user].
        /// </summary>
        /// <param name="addUser">if set to <c>true</c> [add user].</param>
        void SetAddUser(bool addUser);

        /// <summary>
        /// Sets the edit connection.
        /// </summary>
        /// <param name="host">The host.</param>
        void SetEditConnection(String host);

        /// <summary>
        /// Sets the wizard edit connection.
        /// </summary>
        /// <param name="host">The host.</param>
        void SetWizardEditConnection(String host);

        /// <summary>
        /// Shows the view for add.
        /// </summary>
        void ShowViewForAdd();

        /// <summary>
        /// Resets the system to start input in wizard mode.
        /// </summary>
        void ResetInWizard();

        /// <summary>
        /// Sets the view to multi edit mode.
        /// </summary>
        void SetMultiEditConnection();

        /// <summary>
        /// Sets the agent install.
        /// </summary>
        /// <param name="installAgent">if set to <c>true</c> [install agent].</param>
        void SetAgentInstall(bool installAgent);
    }
}
