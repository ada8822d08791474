/*
 * Contract for running a catalog capture and cancelling one in progress.
 */
using System.Collections.Generic;
using Zalvitec.BET.ReturnTypes;

namespace Zalvitec.CatalogManager.Consumable
{
    public interface ICatalogCapturer
    {
        List<CatalogCommandResult> CaptureCatalogs();

        void CancelCatalogs();
    }
}
