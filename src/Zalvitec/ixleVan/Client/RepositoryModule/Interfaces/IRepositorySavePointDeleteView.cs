/*
 * Declares a view for deleting save points of one repository, whose id it exposes. It is
 * initialized with delete arguments and reports status text and progress. It marks a save point's
 * row with an error or removes that save point from the list.
 */
using System;
using Zalvitec.Windows.Forms.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using SavePointDTO = Zalvitec.ixleVan.Facade.DTO.SavePointDTO;



namespace Zalvitec.ixleVan.Client.RepositoryModule.Interfaces
{
    public interface IRepositorySavePointDeleteView : IBaseView
    {
        Guid RepositoryID
        {
            get;
        }

        void SetStatusMessage(string msg);
        void SetProgressBarValue(int value);
        void SetErrorRow(SavePointDTO dto, string errorMsg);
        void Initialize(DeleteSavePointArgs args);
        void RemoveSavePointFromList(SavePointDTO dto);
    }
}
