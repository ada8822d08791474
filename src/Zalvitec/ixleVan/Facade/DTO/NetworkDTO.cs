using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Zalvitec.ixleVan.Facade.DTO
{
	[Serializable]
	public class NetworkDTO : VirtualizationDTO
	{
		/// <summary>
		/// Can this network be accessed from this virtual machine.
		/// </summary>
		public bool Accessible { get; set; }

        /// <summary>
        /// XmlIgnore leaves this list out of XML serialization, so it is null after an XML round
        /// trip.
        /// </summary>
        [XmlIgnore]
        /// <summary>
        /// A list of all of the host systems this network is accessible through
        /// </summary>
        public List<string> HostSystemVirtualizationObjectRefIDs { get; set; }
	}
}
