/*
 * Turns the text printed by the SCSI cleanup command into two lists of names: those after a CLEAN:
 * marker and those after an UNCLEAN: marker. Parse logs the raw output and throws
 * CleanScsiCommandException when the error handler judges it fatal. It then splits the text with
 * the shared regex and files each token by the marker seen last.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Logging;

namespace Zalvitec.BET.ReturnTypes
{
    public class CleanScsiResults
    {
        /// <summary>
        /// Regex to parse output
        /// </summary>
        public static Regex CleanScsiResultsRegex = new Regex(
            @"([^""^\s]+)\s*|""([^""]+)""\s*",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        #region Result Types

        public List<string> Clean { get; private set; }

        public List<string> Unclean { get; private set; }

        #endregion

        /// <summary>
        /// Parse scsi results from Clean_Scsi command
        /// </summary>
        /// <param name="output">Output of command</param>
        /// <returns>CleanScsiResults object</returns>
        public static CleanScsiResults Parse(string output)
        {
            Logger.Get().WriteDebug("Zalvitec.BET::CleanScsiResults-> Output: " + output);

            if (ErrorHandlerBase.IsFatal(output))
            {
                throw new CleanScsiCommandException(output);
            }

            // Both lists start empty, so output that lacks either marker still returns a result,
            // with two empty lists rather than nulls.
            var result = new CleanScsiResults
                             {
                                 Clean = new List<string>(),
                                 Unclean = new List<string>()
                             };

            if (output.ToUpper().Contains("CLEAN:") &&
                output.ToUpper().Contains("UNCLEAN:") &&
                CleanScsiResultsRegex.IsMatch(output))
            {
                var match = CleanScsiResultsRegex.Match(output);
                // A token is a run of non-space, non-quote characters or a quoted string. isClean
                // starts true, so names before any marker count as clean. For example, CLEAN: sda
                // UNCLEAN: "disk c" gives Clean [sda] and Unclean [disk c].
                bool isClean = true;
                while (match.Success)
                {
                    if (match.Value.Contains("UNCLEAN:"))
                    {
                        // Once UNCLEAN: is seen, every later token goes to Unclean; no later token
                        // sets isClean back to true.
                        isClean = false;
                    }

                    if (!(match.Value.Contains("CLEAN:") || match.Value.Contains("UNCLEAN:")))
                    {
                        // match.Value keeps trailing whitespace and quotes, so the name comes from
                        // whichever group matched; group 2 holds the quoted text without its
                        // quotes.
                        var name = match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value;
                        if (isClean)
                        {
                            Logger.Get().WriteDebug("Zalvitec.BET::CleanScsiResults::Clean-> " + match.Value);
                            result.Clean.Add(name);
                        }
                        else
                        {
                            Logger.Get().WriteDebug("Zalvitec.BET::CleanScsiResults::Unclean-> " + match.Value);
                            result.Unclean.Add(name);
                        }
                    }

                    match = match.NextMatch();
                }
            }

            return result;
        }
    }
}
