/*
 * Option set that turns the catalog on or off. It reports its kind as ConfigOptionsTypes.Catalog.
 */
using System;

using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class ConfigOptionsCatalogDTO : ConfigOptionsBaseDTO
    {
        #region Properties

        public bool CatalogEnabled { get; set; }

        #endregion
        #region Constructors

        /// <summary>
        /// Leaves CatalogEnabled at false, the bool default. The one-argument constructor chains
        /// here before it assigns the flag.
        /// </summary>
        public ConfigOptionsCatalogDTO()
        {
        }

        public ConfigOptionsCatalogDTO(bool enabled)
            : this()
        {
            CatalogEnabled = enabled;
        }

        #endregion

        #region overrides

        public override ConfigOptionsTypes ConfigOptionsType
        {
            get { return ConfigOptionsTypes.Catalog; }
        }


        public override string ToString()
        {
            // Yields, for example, "ConfigOptionsType: Catalog CatalogEnabled: True", because a
            // bool formats as True or False.
            return base.ToString() + " CatalogEnabled: " + CatalogEnabled;
        }

        #endregion
    }
}
