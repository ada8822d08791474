/*
 * Event data wrapping a read-only collection of save-point DTOs. The collection reference is
 * stored as passed, so handlers read the same instance.
 */
using System;
using System.Collections.ObjectModel;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.RepositoryModule.EventArguments
{
    public class SavePointEventArgs : EventArgs
    {
        private ReadOnlyCollection<SavePointDTO> _data;

        public SavePointEventArgs(ReadOnlyCollection<SavePointDTO> data)
        {
            _data = data;
        }

        public ReadOnlyCollection<SavePointDTO> Data
        {
            get { return this._data; }
        }
    }
}
