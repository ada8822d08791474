/*
 * Carries a capture outcome: either the produced output file, or an error message with OutputFile
 * left null.
 */
using System.IO;
using Zalvitec.CatalogManager.Consumable.Results;

namespace Zalvitec.CatalogManager.Consumable.Capture
{
    public class CaptureResult : Result
    {
        public CaptureResult(FileInfo outputFile)
        {
            OutputFile = outputFile;
        }

        public CaptureResult(string errorMessage) :
            base (errorMessage)
        {
        }

        public FileInfo OutputFile { get; private set; }
    }
}
