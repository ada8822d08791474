/*
 * Gives the service layer datastore search, file read, file write and datastore listing by
 * forwarding each call to a static VimDatastoreManager method together with the inherited
 * ConnectionDTO. The class holds no state of its own.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public class DatastoreVao : VaoBase, IDatastoreVao
    {
        public DatastoreVao(WebServiceConnectionDTO info) : base(info) { }

        public IProgressMonitor SearchDatastore(string hostDatastoreBrowserRefId, string datastorePath, HostDatastoreBrowserSearchSpec searchSpec)
        {
            // The connection goes last here, first in GetFile and second in PutFile, so keep each
            // manager method's own argument order when changing these calls.
            return VimDatastoreManager.SearchDatastore(hostDatastoreBrowserRefId, datastorePath, searchSpec, ConnectionDTO);                
        }

        public byte[] GetFile(string dataCenter, string dataStore, string path)
        {
            return VimDatastoreManager.GetFile(ConnectionDTO, dataCenter, dataStore, path);
        }

        public void WriteFile(string dataCenter, string dataStore, string path, byte[] contents)
        {
            // PutFile takes the contents before the connection, so the contents argument moves
            // from last to first here.
            VimDatastoreManager.PutFile(contents, ConnectionDTO, dataCenter, dataStore, path);
        }

        public List<DatastoreDTO> GetAllDatastores()
        {
            return VimDatastoreManager.GetAllDatastores(ConnectionDTO);
        }
    }
}
