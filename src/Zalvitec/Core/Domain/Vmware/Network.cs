using System.Collections.Generic;

namespace Zalvitec.Core.Domain.Vmware
{
    /// <summary>
    /// Domain class to describe a VmWare Network
    /// </summary>
    public class Network
    {
        public string MoRefId { get; set; }
        /// <summary>
        /// Gets or sets the name of this Network
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        
        /// <summary>
        /// Gets or sets a value indicating whether this network is a distributed virtual switch.
        /// </summary>
        /// <value><c>true</c> if this network is DVS; otherwise, <c>false</c>.</value>
        public bool IsDvs { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this network is a distributed virtual switch port group.
        /// </summary>
        /// <value><c>true</c> if this network is DVS port group; otherwise, <c>false</c>.</value>
        public bool IsDvsPortGroup { get; set; }

        /// <summary>
        /// Gets or sets the name of the DVS switch.
        /// </summary>
        /// <value>The name of the DVS switch.</value>
        public string DvsSwitchName { get; set; }

        /// <summary>
        /// Gets or sets the uuid of the DVS switch.
        /// </summary>
        /// <value>The uuid of the DVS switch.</value>
        public string DvsSwitchUuid { get; set; }

        /// <summary>
        /// Gets or sets the key of the DVS switch.
        /// </summary>
        /// <value>The key of the DVS switch.</value>
        public string DvsSwitchKey { get; set; }
        /// <summary>
        /// Not initialised here, so these lists are null until assigned.
        /// </summary>
        public List<string> VirtualMachineMoRefIds { get; set; }
        public List<string> HostSystemMoRefIds { get; set; }

        /// <summary>
        /// DVS fields are printed even when IsDvs is false. Null values format as empty text.
        /// </summary>
        public override string ToString()
        {
            return
                string.Format(
                    "[Network: {0} IsDvs:{1}, IsDvsPortGroup:{2} DvsSwitchName:{3}, DvsSwitchUuid:{4}, DvsSwitchKey:{5}, MoRefId:{6}]",
                    Name,
                    IsDvs, IsDvsPortGroup, DvsSwitchName, DvsSwitchUuid, DvsSwitchKey, MoRefId);
        }
    }
}
