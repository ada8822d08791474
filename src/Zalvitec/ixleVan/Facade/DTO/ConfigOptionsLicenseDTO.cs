/*
 * Carries license counts for the config options view, tagged License. Unlike the other config
 * option records here, it has no validator, so its counts are taken as given. Equals compares all
 * three counts, and ToString appends them to the base text.
 */
using System;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
    /// <summary>
    /// License info to display in the config options view.
    /// </summary>
    [Serializable]
    public class ConfigOptionsLicenseDTO : ConfigOptionsBaseDTO
    {
        public ConfigOptionsLicenseDTO() { }

        /// <summary>
        /// Argument order is purchased licenses, CPU sockets, then available licenses. All three
        /// are ints, so swapped arguments still compile.
        /// </summary>
        public ConfigOptionsLicenseDTO(int licenses, int sockets, int availableLicenses)
        {
            NumberLicenses = licenses;
            NumberCPUSockets = sockets;
            NumberLicensesAvailable = availableLicenses;
        }

        // number of licenses purchased
        public int NumberLicenses { get; set; }

        // number of CPU sockets
        public int NumberCPUSockets { get; set; }

        // number of licensed objects which are not being used
        public int NumberLicensesAvailable { get; set; }

        public override ConfigOptionsTypes ConfigOptionsType
        {
            get { return ConfigOptionsTypes.License; }
        }

        public bool Equals(ConfigOptionsLicenseDTO other)
        {
            if (other == null)
            {
                return false;
            }

            // Reference equality short-circuits; otherwise all three counts must match.
            return ReferenceEquals(this, other) 
                   || 
                   (NumberLicenses == other.NumberLicenses 
                    && NumberCPUSockets == other.NumberCPUSockets 
                    && NumberLicensesAvailable == other.NumberLicensesAvailable);
        }

        public override string ToString()
        {
            return base.ToString() +
                   string.Format(" NumberLicenses: {0} NumberCPUSockets: {1} NumberLicensesAvailable: {2}",
                                 NumberLicenses, NumberCPUSockets, NumberLicensesAvailable);
        }
    }
}
