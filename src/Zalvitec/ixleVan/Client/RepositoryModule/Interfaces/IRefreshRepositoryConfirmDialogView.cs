/*
 * Declares a refresh confirm dialog view that is filled with a list of refresh save point items or
 * with a message, and is shown with ShowView.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;




namespace Zalvitec.ixleVan.Client.RepositoryModule.Interfaces
{
    public interface IRefreshRepositoryConfirmDialogView
    {
        void ShowView();
        void SetData(List<RefreshSavePointItem> list);
        void SetData(string message);
    }
}
