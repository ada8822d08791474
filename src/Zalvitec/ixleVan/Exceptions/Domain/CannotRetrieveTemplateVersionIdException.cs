/*
 * Reports that a template version ID could not be retrieved, inserting the ID into a localized
 * message, with or without the inner exception that caused it.
 */
using System;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class CannotRetrieveTemplateVersionIdException : Exception
    {
        public CannotRetrieveTemplateVersionIdException(string id)
            : base(BuildMessage(id))
        { }

        public CannotRetrieveTemplateVersionIdException(string id, Exception inner)
            : base(BuildMessage(id), inner)
        { }

        /// <summary>
        /// Static so it can run inside the base constructor call, before the instance exists.
        /// </summary>
        private static string BuildMessage(string id)
        {
            return string.Format(ixleVanCommonStrings.CannotRetrieveTemplateVersionIDError, id);
        }

    }
}
