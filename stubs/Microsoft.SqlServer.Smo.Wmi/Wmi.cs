// Stand-in for SQL Server SMO WMI (Microsoft.SqlServer.Management.Smo.Wmi), which no registry serves in a form that
// restores here: a plain stand-in. This machine has no SQL Server, so a ManagedComputer holds no server instances.
using System.Collections.Generic;

namespace Microsoft.SqlServer.Management.Smo.Wmi
{
    public class ManagedComputer
    {
        public ManagedComputer(string machineName)
        {
            Name = machineName;
            ServerInstances = new WmiCollection<ServerInstance>();
        }

        public string Name { get; private set; }

        public WmiCollection<ServerInstance> ServerInstances { get; private set; }
    }

    public class ServerInstance
    {
        public ServerInstance()
        {
            ServerProtocols = new WmiCollection<ServerProtocol>();
        }

        public WmiCollection<ServerProtocol> ServerProtocols { get; private set; }
    }

    public class ServerProtocol
    {
        public ServerProtocol()
        {
            IPAddresses = new List<ServerIPAddress>();
        }

        public List<ServerIPAddress> IPAddresses { get; private set; }

        public void Alter()
        {
        }
    }

    public class ServerIPAddress
    {
        public ServerIPAddress()
        {
            IPAddressProperties = new WmiCollection<IPAddressProperty>();
        }

        public WmiCollection<IPAddressProperty> IPAddressProperties { get; private set; }
    }

    public class IPAddressProperty
    {
        public object Value { get; set; }
    }

    /// <summary>A collection of named WMI objects; an unknown name gives null.</summary>
    public class WmiCollection<T> : IEnumerable<T> where T : class
    {
        private readonly Dictionary<string, T> _items = new Dictionary<string, T>();

        public T this[string name]
        {
            get
            {
                T item;
                _items.TryGetValue(name, out item);
                return item;
            }
        }

        public bool Contains(string name)
        {
            return _items.ContainsKey(name);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
