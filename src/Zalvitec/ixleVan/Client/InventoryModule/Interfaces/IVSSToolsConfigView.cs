/*
 * Declares a configuration view that sets and reads back a user name, password, VM name and
 * selected VM disks. It shows errors from Enterprise Library ValidationResults or from plain text,
 * and posts messages keyed by Guid with an image.
 */
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Zalvitec.Windows.Forms.Interfaces;
using System;

namespace Zalvitec.ixleVan.Client.InventoryModule.Interfaces
{
    public interface IVSSToolsConfigView : IBaseView
    {
        void SetError(ValidationResults results);
        void SetError(string message);
        void Pause();
        void Resume();
        void Reset();
        void UpdateMessage(Guid msgId, String msg, Image image);
        void DisplayUserNameValid();
        void DisplayUserNameInvalid();
        void SetUserName(string userName);
        void SetUserPassword(string userPassword);
        string GetUserName();
        string GetUserPassword();
        void SetVMName(string vmName);
        List<string> GetSelectedVMDisks();
        void SetVMDisks(List<string> drives);
        void SetConfigButtonText(string userName);
        void SetCancelButtonText(string text);
        /// <summary>
        /// Calling HideConfigButton or HideRemoveButton without an argument passes true for hideIt.
        /// </summary>
        void HideConfigButton(bool hideIt = true);
        void SetRemoveButtonText(string text);
        void HideRemoveButton(bool hideIt = true);
        Boolean GetApplicationTruncation();
    }
}
