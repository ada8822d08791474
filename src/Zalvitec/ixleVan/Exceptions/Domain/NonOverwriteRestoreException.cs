/*
 * Signals that a restore without overwrite cannot go ahead, always with the same localized message
 * and optionally the inner cause.
 */
using System;
using System.Runtime.Serialization;

using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class NonOverwriteRestoreException : Exception
    {
        /// <summary>
        /// string.Format with no arguments still parses the resource, so doubled braces collapse
        /// and a placeholder in it would throw FormatException.
        /// </summary>
        private static string __BuildMessage()
        {
            return string.Format(
                ixleVanCommonStrings.ErrorNonOverwriteRestore);
        }

        public NonOverwriteRestoreException() : base(__BuildMessage())
        {
        }

        public NonOverwriteRestoreException(Exception inner) : base(__BuildMessage(), inner)
        {
        }

        protected NonOverwriteRestoreException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
