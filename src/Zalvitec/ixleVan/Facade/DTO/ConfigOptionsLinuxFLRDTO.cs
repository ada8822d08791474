/*
 * Option set storing one virtual appliance UUID string. It reports its kind as
 * ConfigOptionsTypes.LinuxFileLevelRestore.
 */
using System;

using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class ConfigOptionsLinuxFLRDTO : ConfigOptionsBaseDTO
    {
        #region Properties
        
        public string VirtualApplianceUUID { get; set; }

        #endregion

        #region Constructors
        
        /// <summary>
        /// Leaves VirtualApplianceUUID null until it is set. The one-argument constructor chains
        /// here before it assigns the UUID.
        /// </summary>
        public ConfigOptionsLinuxFLRDTO()
        {
        }

        public ConfigOptionsLinuxFLRDTO(string virtualApplianceUUID)
            : this()
        {
            VirtualApplianceUUID = virtualApplianceUUID;
        }

        #endregion

        #region overrides

        public override ConfigOptionsTypes ConfigOptionsType
        {
            get { return ConfigOptionsTypes.LinuxFileLevelRestore; }
        }

        public override string ToString()
        {
            // A null UUID formats as empty text, giving "ConfigOptionsType: LinuxFileLevelRestore
            // VirtualApplianceUUID: ".
            return base.ToString() + string.Format(" VirtualApplianceUUID: {0}", VirtualApplianceUUID);
        }

        #endregion
    }
}
