/*
 * Abstract base for option sets. Each subclass names its kind through ConfigOptionsType.
 */
using System;

using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public abstract class ConfigOptionsBaseDTO : DTOBase
    {
        public abstract ConfigOptionsTypes ConfigOptionsType { get; }

        /// <summary>
        /// Subclasses append their own fields to this prefix, for example "ConfigOptionsType:
        /// Catalog".
        /// </summary>
        public override string ToString()
        {
            return string.Format("ConfigOptionsType: {0}", ConfigOptionsType);
        }
    }
}
