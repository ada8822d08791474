/*
 * Holds one configuration options DTO per ConfigOptionsTypes key. Callers can read it, overwrite
 * it, or empty it with Reset.
 */
using System;
using System.Collections.Generic;

using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.Licensing;

using Zalvitec.ixleVan.Facade.Utilities;


namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class ConfigOptionsDTO: DTOBase
    {
        readonly Dictionary<ConfigOptionsTypes, ConfigOptionsBaseDTO> _optionsDTOs = new Dictionary<ConfigOptionsTypes, ConfigOptionsBaseDTO>();

        /// <summary>
        /// Returns null when the key is absent, which looks the same as a null stored through
        /// SetDTO.
        /// </summary>
        public ConfigOptionsBaseDTO GetDTO(ConfigOptionsTypes key)
        {
            if (_optionsDTOs.ContainsKey(key))
            {
                return _optionsDTOs[key];
            }

            return null;
        }

        /// <summary>
        /// Adds a new key or replaces the existing value, so a key never ends up stored twice.
        /// </summary>
        public void SetDTO(ConfigOptionsTypes key, ConfigOptionsBaseDTO dto)
        {
            if (_optionsDTOs.ContainsKey(key))
            {
                _optionsDTOs[key] = dto;
            }
            else
            {
                _optionsDTOs.Add(key, dto);
            }
        }

        public void Reset()
        {
            _optionsDTOs.Clear();
        }
    }
}
