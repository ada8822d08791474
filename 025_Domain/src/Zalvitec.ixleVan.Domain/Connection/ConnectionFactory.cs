using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Vmware;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Connection;

namespace Zalvitec.ixleVan.Domain.Connection
{
    /// <summary>
    /// Creates the store of the connections (vCenters, ESX hosts) that the service keeps in its database.
    /// </summary>
    internal class ConnectionFactory : IConnectionFactory
    {
        private readonly IInventorySourceDataManager _inventorySourceData;

        public ConnectionFactory(IInventorySourceDataManager inventorySourceData)
        {
            _inventorySourceData = inventorySourceData;
        }

        public IConnectionInfoRepositoryManager CreateDbRepositoryManager()
        {
            return new ConnectionInfoDbRepositoryManager(_inventorySourceData);
        }

        /// <summary>
        /// The connections as the database's inventory sources.
        /// </summary>
        private class ConnectionInfoDbRepositoryManager : IConnectionInfoRepositoryManager
        {
            private readonly IInventorySourceDataManager _data;

            public ConnectionInfoDbRepositoryManager(IInventorySourceDataManager data)
            {
                _data = data;
            }

            public void SaveBulk(params ConnectionDTO[] connectionInfoArray)
            {
                foreach (ConnectionDTO connection in connectionInfoArray)
                    _data.Save((WebServiceConnectionDTO)connection);
            }

            public void Append(params ConnectionDTO[] connectionInfoArray)
            {
                SaveBulk(connectionInfoArray);
            }

            public void Remove(ConnectionDTO connectionInfo)
            {
                connectionInfo.MarkToBeDeleted();
                _data.Save((WebServiceConnectionDTO)connectionInfo);
            }

            public ConnectionDTO[] ReadBulk()
            {
                return _data.GetInventorySources().ToArray();
            }

            public ConnectionDTO SearchForConnectionById(Guid connectionId)
            {
                return _data.GetInventorySource(connectionId);
            }

            public ConnectionDTO[] SearchForConnectionByAddress(string connectionAddress)
            {
                return _data.GetInventorySource(connectionAddress).ToArray();
            }
        }
    }
}
