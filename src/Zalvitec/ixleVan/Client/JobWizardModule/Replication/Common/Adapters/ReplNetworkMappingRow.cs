/*
 * Grid row pairing one source network adapter with a chosen target network. The constants repeat
 * the property names so columns can be addressed by key. The adapter name and source network come
 * from the constructor and are read-only, while IsMapped and TargetNetworkName are editable.
 * GetNetworkMapping turns the row into a NetworkMapping.
 */
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters
{
    public class ReplNetworkMappingRow
    {
        /// <summary>
        /// Each value equals the name of a property below, so a property and its constant must be
        /// renamed together.
        /// </summary>
        public const string NETWORK_IS_MAPPED = "IsMapped";
        public const string TARGET_NETWORK_NAME = "TargetNetworkName";
        public const string NETWORK_ADAPTER_NAME = "NetworkAdapterName";
        public const string SOURCE_NETWORK_NAME = "SourceNetworkAdapterNetworkName";
        
        private readonly int _networkAdapterNumber = -1;
        private string _targetNetworkName = string.Empty;
        private readonly string _sourceNetworkAdapterNetworkName = string.Empty;

        public ReplNetworkMappingRow(int networkAdapterNumber, int key, string sourceNetworkAdapterNetworkName)
        {
            SourceNetworkAdapterKey = key;
            _networkAdapterNumber = networkAdapterNumber;
            _sourceNetworkAdapterNetworkName = sourceNetworkAdapterNetworkName;
        }

        [Zalvitec.Windows.Forms.Controls.ColumnHeaderAttribute("", 1, 50, Infragistics.Win.HAlign.Left)]
        public bool IsMapped { get; set; }

        public int SourceNetworkAdapterKey
        {
            get;
            set;
        }

        [Zalvitec.Windows.Forms.Controls.ColumnHeaderAttribute("Source Adapter", 2, 150, Infragistics.Win.HAlign.Left)]
        public string NetworkAdapterName
        {
            // Adapter number 2 yields "Network Adapter 2".
            get { return string.Format("Network Adapter {0}", _networkAdapterNumber);}
        }

        [Zalvitec.Windows.Forms.Controls.ColumnHeaderAttribute("Source Network", 3, 150, Infragistics.Win.HAlign.Left)]
        public string SourceNetworkAdapterNetworkName
        {
            get { return _sourceNetworkAdapterNetworkName; }
        }

        [Zalvitec.Windows.Forms.Controls.ColumnHeaderAttribute("Target Network", 4, 200, Infragistics.Win.HAlign.Left)]
        public string TargetNetworkName
        {
            get { return _targetNetworkName; }
            set { _targetNetworkName = value; }
        }
        
        /// <summary>
        /// Only the two network names go into the result; IsMapped, the adapter number and
        /// SourceNetworkAdapterKey are left out.
        /// </summary>
        public NetworkMapping GetNetworkMapping()
        {
            return new NetworkMapping(SourceNetworkAdapterNetworkName, TargetNetworkName);
        }
    }
}
