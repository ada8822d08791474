using System;
using Zalvitec.Windows.Forms.Interfaces;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;
using System.Drawing;


namespace Zalvitec.ixleVan.Client.RepositoryModule.Interfaces
{
    /// <summary>
    /// WaitForAction takes one of these two values to say which step the view waits on.
    /// </summary>
    public enum AddRepositoryViewActionType { AddingRepository, AuthenticatingUser }

    /// <summary>
    /// The contract includes IDisposable, so implementers must also provide Dispose.
    /// </summary>
    public interface IAddRepositoryView : IBaseView, IDisposable
    {
        void SetError(string message);
        void UpdateControlForEditMode();
        void Reset();
        void Update(RepositoryDTO dto);
        void SetLocation(string location);
        void UpdateMessage(System.Guid msgId, string msg, Image image);

        void CloseStatusBox();
        void CancelAdd(string reason);
        bool ValidateParameters();

        /// <summary>
        /// The meaning of the returned bool is left to the implementing view.
        /// </summary>
        bool WaitForAction(AddRepositoryViewActionType action);

        /// <summary>
        /// Use when you want to know if we are waiting for the something to happen. 
        /// For example, a progress bar.
        /// </summary>
        void SetWaitForProcess(bool isWaiting);

        /// <summary>
        /// For status box
        /// </summary>
        void EnableStatusBox(bool enable);
    }
}
