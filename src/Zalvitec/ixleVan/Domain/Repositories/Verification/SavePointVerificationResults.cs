/*
 * Collects the outcome of verifying a save point as a set of distinct missing file paths and a set
 * of distinct error messages. Success is true only while both sets are empty. Duplicates are
 * ignored under the default case-sensitive string comparison, so adding the same path twice
 * records it once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvitec.ixleVan.Domain.Repositories.Verification
{
    public class SavePointVerificationResults
    {
        private readonly HashSet<String> _missingFiles;
        private readonly HashSet<String> _errorMessages;

        public SavePointVerificationResults()
        {
            _missingFiles = new HashSet<string>();
            _errorMessages = new HashSet<string>();
        }

        public bool Success
        {
            get { return _missingFiles.Count() == 0 && _errorMessages.Count() == 0; }
        }

        public IEnumerable<string> MissingFiles
        {
            get { return _missingFiles; }
        }

        public IEnumerable<string> ErrorMessages
        {
            get { return _errorMessages; }
        }

        public void AddMissingFile(string filePath)
        {
            // Any added entry, even a null, makes Success false.
            _missingFiles.Add(filePath);
        }
        
        public void AddErrorMessage(string errorMessage)
        {
            _errorMessages.Add(errorMessage);
        }
    }
}
