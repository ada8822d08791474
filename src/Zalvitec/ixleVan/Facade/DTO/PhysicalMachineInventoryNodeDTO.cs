/*
 * Represents a physical machine as a single inventory node with no children, behind the same
 * inventory node interface as the tree nodes. Its object reference ID is always the
 * PhysicalMachine constant, and assignments to that ID are ignored. It is always drawn visible,
 * and enumerating it yields only itself. Name formatting works from ConnectionName instead of
 * Name, using the same HostResolver conversion and percent unescaping as the tree nodes. It also
 * carries a connection ID, a UUID, a local connection state and a disk dictionary keyed by
 * integer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zalvitec.Common;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using System.Linq;

using System.Text.RegularExpressions;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class PhysicalMachineInventoryNodeDTO : DTOBase, IEnumerable<PhysicalMachineInventoryNodeDTO>, IInventoryNode, IInventoryClientConnection
    {
        private Dictionary<int, DiskInformation> _disks = new Dictionary<int, DiskInformation>();
       private ClientConnectionState _clientConnectionState;
       /// <summary>
       /// Always true; assignments are ignored.
       /// </summary>
       public bool IsDrawnVisible
       {
           get { return true; }
           set{}
       }
        public string ConnectionName { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Every physical machine reports the same ID, so searches by ID cannot tell two of them
        /// apart.
        /// </summary>
        public string VirtualizationObjectRefID
        {
            get { return PhysicalMachineVirtualizationObjectRefId; }
            set { }
        }

        public const string PhysicalMachineVirtualizationObjectRefId = "PhysicalMachine";

        public Guid ConnectionId { get; set; }

        public string UUID { get; set; }

        public bool AgentCanUninstall { get; set; }

        #region IEnumerable Members

        /// <summary>
        /// Enumeration yields exactly one item, this node.
        /// </summary>
        public IEnumerator<PhysicalMachineInventoryNodeDTO> GetEnumerator()
        {
            yield return this;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        public ClientConnectionState LocalConnectionState
        {
            get { return _clientConnectionState; }
            set
            {
                if (_clientConnectionState != value)
                {
                    _clientConnectionState = value;
                }
            }
        }
        
        public string GetUnicodeHostName()
        {
            // A null connection name is converted as an empty string.
            return GetUnicodeHostName(ConnectionName ?? "");
        }

        public string GetUnicodeHostName(string hostName)
        {
            return HostResolver.ConvertToUnicode(hostName);
        }

        private string UnEscapedName(string hostName)               // private for now, no real use outside the class
        {
            string name = hostName;                                 // (ipv6) and Unicode "host" names.
            name = Regex.Replace(name, "%5c", @"\", RegexOptions.IgnoreCase);
            name = Regex.Replace(name, "%2f", "/", RegexOptions.IgnoreCase);
            name = Regex.Replace(name, "%25", "%");                 // unescape the escape character last so we don't get double unescaping
            return name;
        }

        /// <summary>
        /// Unlike GetUnicodeHostName, this passes ConnectionName through without mapping null to
        /// empty, and Regex.Replace throws ArgumentNullException on null input.
        /// </summary>
        public string UnEscapedName()
        {
            return UnEscapedName(this.ConnectionName);
        }

        public string FormattedName()
        {
            string name = ConnectionName;
            // An empty connection name, or one containing the character with code 65533, is
            // converted but not unescaped.
            if (String.IsNullOrEmpty(name) || name.ToCharArray().Any(c => c == (char)65533))
            {
                return GetUnicodeHostName(ConnectionName);
            }
            return UnEscapedName(GetUnicodeHostName(name));

        }

        /// <summary>
        /// The setter replaces the whole dictionary reference and accepts null.
        /// </summary>
        public Dictionary<int, DiskInformation> Disks
        {
            get { return _disks; }
            set
            {
                if (_disks != value) _disks = value;
            }
        }
    }
}
