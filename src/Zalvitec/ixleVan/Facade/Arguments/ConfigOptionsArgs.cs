/*
 * Wraps a configuration options DTO in identifier event args; the constructor sets no ID, so ID
 * stays Guid.Empty until something assigns it.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class ConfigOptionsArgs : IdentifierEventArgs
    {
        private readonly ConfigOptionsBaseDTO _optionsdto;

        public ConfigOptionsArgs(ConfigOptionsBaseDTO dto)
        {
            _optionsdto = dto;
        }

        public ConfigOptionsBaseDTO ConfigOptionsDTO
        {
            get { return _optionsdto; }
        }
    }
}
