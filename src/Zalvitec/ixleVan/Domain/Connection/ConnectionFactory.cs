using System;
using System.Linq;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Vmware;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Connection;
using VmwareConnection = Zalvitec.Core.Domain.Vmware.Connection;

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
                {
                    // a connection the service has just made is saved as new, one read back as changed
                    connection.MarkChanged();
                    _data.Save(Encrypt((WebServiceConnectionDTO)connection));
                }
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
                return _data.GetInventorySources().Select(Decrypt).ToArray();
            }

            public ConnectionDTO SearchForConnectionById(Guid connectionId)
            {
                return Decrypt(_data.GetInventorySource(connectionId));
            }

            public ConnectionDTO[] SearchForConnectionByAddress(string connectionAddress)
            {
                return _data.GetInventorySource(connectionAddress).Select(Decrypt).ToArray();
            }

            // The database keeps the passwords encrypted (with the Vmware Connection's key); the connections carry them in clear.
            private static WebServiceConnectionDTO Encrypt(WebServiceConnectionDTO connection)
            {
                CredentialsDTO web = connection.WebServiceCredentials;
                if (!string.IsNullOrEmpty(web.Password))
                    web.EncryptedPassword = VmwareConnection.EncryptPassword(web.Password);
                var host = connection as HostConnectionDTO;
                if (host != null && !string.IsNullOrEmpty(host.SshCredentials.Password))
                    host.SshCredentials.EncryptedPassword = VmwareConnection.EncryptPassword(host.SshCredentials.Password);
                if (host != null && !string.IsNullOrEmpty(host.SshCredentials.RootPassword))
                    host.SshCredentials.EncryptedRootPassword = VmwareConnection.EncryptPassword(host.SshCredentials.RootPassword);
                return connection;
            }

            private static ConnectionDTO Decrypt(ConnectionDTO inventorySource)
            {
                var connection = inventorySource as WebServiceConnectionDTO;
                if (connection == null)
                    return inventorySource;
                if (connection.WebServiceCredentials.EncryptedPassword != null)
                    connection.WebServiceCredentials.Password = VmwareConnection.DecryptPassword(connection.WebServiceCredentials.EncryptedPassword);
                var host = connection as HostConnectionDTO;
                if (host != null && host.SshCredentials.EncryptedPassword != null)
                    host.SshCredentials.Password = VmwareConnection.DecryptPassword(host.SshCredentials.EncryptedPassword);
                if (host != null && host.SshCredentials.EncryptedRootPassword != null)
                    host.SshCredentials.RootPassword = VmwareConnection.DecryptPassword(host.SshCredentials.EncryptedRootPassword);
                return connection;
            }
        }
    }
}
