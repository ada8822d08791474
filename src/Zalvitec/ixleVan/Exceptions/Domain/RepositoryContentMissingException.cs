/*
 * Reports missing or corrupted repository content, either from a ready message or by composing one
 * from a list of missing files and a list of verification errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class RepositoryContentMissingException : Exception
    {

        public RepositoryContentMissingException(string message) : base(message)
        {
        }

        /// <summary>
        /// Passes an empty error list, so only the files part is filled and the message ends with
        /// the newline separator.
        /// </summary>
        public RepositoryContentMissingException(IEnumerable<string> missingFiles) :
            this(missingFiles, new List<string>())
        {
        }

        /// <summary>
        /// Builds the files part, a newline, then the errors part; an empty list leaves its part
        /// blank, null or empty names are dropped before the '; ' join, and errors are joined by
        /// CRLF. Example: files [a, '', b] with no errors give the localized text holding 'a; b',
        /// then a newline.
        /// </summary>
        public RepositoryContentMissingException(IEnumerable<string> missingFiles, IEnumerable<string> errorMessages) :
            base(
                
                String.Format("{0}\n{1}", missingFiles.Count() == 0 ? String.Empty : String.Format(ixleVanCommonStrings.RepoContentIsMissingOrCorrupted, String.Join("; ", missingFiles.Where(x => !String.IsNullOrEmpty(x)).ToArray())),
                    errorMessages.Count() == 0 ? String.Empty : String.Format("Verifying repository content produced the following error(s):  {0}", String.Join("\r\n", errorMessages.ToArray()))
                    )
               )
        {
        }

        public RepositoryContentMissingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }


    }
}
