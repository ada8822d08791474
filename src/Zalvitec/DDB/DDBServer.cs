using Renci.SshNet;

namespace Zalvitec.DDB
{
    /// <summary>
    /// A Data Domain system, reached over SSH with its administrator's credentials: creates and deletes the
    /// DD Boost storage units that DD Boost repositories write to. Returns what the system answers.
    /// </summary>
    public class DDBServer
    {
        private readonly string _server;
        private readonly string _user;
        private readonly string _password;

        public DDBServer(string server, string user, string password)
        {
            _server = server;
            _user = user;
            _password = password;
        }

        public string CreateStorageUnit(string storageUnitName)
        {
            return Run(string.Format("ddboost storage-unit create {0} user {1}", storageUnitName, _user));
        }

        public string DeleteStorageUnit(string storageUnitName)
        {
            return Run(string.Format("ddboost storage-unit delete {0}", storageUnitName));
        }

        private string Run(string command)
        {
            using (var client = new SshClient(_server, _user, _password))
            {
                client.Connect();
                SshCommand result = client.RunCommand(command);
                client.Disconnect();
                return result.Result + result.Error;
            }
        }
    }
}
