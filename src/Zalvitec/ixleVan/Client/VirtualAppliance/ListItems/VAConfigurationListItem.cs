/*
 * Wraps a VirtualApplianceConfigDTO so it can be shown as one row of a list. Each property reads
 * through to the DTO on every access rather than copying values. Three properties carry
 * ColumnHeader attributes, and RootPassword and the DTO itself do not.
 */
using System.Windows.Forms;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.ListItems
{
    public class VAConfigurationListItem
    {
        private readonly VirtualApplianceConfigDTO _virtualApplianceConfigDTO;
        
		/// <summary>
		/// This returns the wrapped DTO itself, so callers can reach the full object behind a row.
		/// </summary>
		public VirtualApplianceConfigDTO VirtualApplianceConfigDTO
        {
            get { return _virtualApplianceConfigDTO; }
        }

        [ColumnHeader("Name", 0, 170)]
        public string Name
        {
            get { return _virtualApplianceConfigDTO.VAName; }
        }

        [ColumnHeader("IPAddress", 1, 80)]
        public string IPAddress
        {
            get { return _virtualApplianceConfigDTO.IPAdress; }
        }

        [ColumnHeader("HostName", 2, 180)]
        public string HostName
        {
            get { return _virtualApplianceConfigDTO.HostName; }
        }

        /// <summary>
        /// This has no ColumnHeader attribute, unlike the three properties above it.
        /// </summary>
        public string RootPassword
        {
            get { return _virtualApplianceConfigDTO.RootPassword; }
        }
  

        /// <summary>
        /// The DTO is stored without a null check. A null argument only fails later, when a
        /// property getter dereferences it.
        /// </summary>
        public VAConfigurationListItem(VirtualApplianceConfigDTO dto)
        {
            _virtualApplianceConfigDTO = dto;
        }

       
    }
}
