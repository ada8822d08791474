/*
 * Immutable outcome of a catalog activation, made of a success flag and an error message that the
 * constructor fixes. The two are stored independently, so Success is not derived from the message
 * and both can disagree.
 */
using System;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class CatalogActivationResultDTO
    {
        private readonly bool _success;
        private readonly string _errorMessage;

        public CatalogActivationResultDTO(bool success, string errorMessage)
        {
            _success = success;
            _errorMessage = errorMessage;
        }

        public bool Success
        {
            get { return _success; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
        }
    }
}
