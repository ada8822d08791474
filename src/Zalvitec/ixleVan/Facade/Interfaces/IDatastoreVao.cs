/*
 * Datastore access: a search returning an IProgressMonitor, whole-file reads and writes as byte
 * arrays addressed by data center, datastore and path, and a full datastore listing.
 */
using System.Collections.Generic;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IDatastoreVao
    {
        IProgressMonitor SearchDatastore(string hostDatastoreBrowserRefId, string datastorePath, HostDatastoreBrowserSearchSpec searchSpec);
        byte[] GetFile(string dataCenter, string dataStore, string path);
        void WriteFile(string dataCenter, string datastore, string path, byte[] contents);
        List<DatastoreDTO> GetAllDatastores();
    }
}
