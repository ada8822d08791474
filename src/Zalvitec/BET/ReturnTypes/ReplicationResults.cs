/*
 * Extracts elapsed time, bytes read and bytes written from a progress line in command output.
 */
using System.Text.RegularExpressions;

namespace Zalvitec.BET.ReturnTypes
{
    public class ReplicationResults
    {
        /// <summary>
        /// Matches text such as "PROG T=12 RR=4096 WR=2048". The spaces are escaped literals, and
        /// each value is one or more digits.
        /// </summary>
        public static Regex ReplicationResultsRegex = new Regex(@"PROG\ T=(?<TIME>\d+)\ RR=(?<READ>\d+)\ WR=(?<WRITTEN>\d+)", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        public long TimeInSeconds { get; set; }
        public long BytesRead { get; set; }
        public long BytesWritten { get; set; }

        /// <summary>
        /// Only the first match is used. With no match, or with a number too large for long, the
        /// affected values stay 0. The example above gives 12, 4096 and 2048.
        /// </summary>
        public static ReplicationResults Parse(string output)
        {
            ReplicationResults results = new ReplicationResults();

            if (ReplicationResultsRegex.IsMatch(output))
            {
                long time, read, written;
                GroupCollection g = ReplicationResultsRegex.Match(output).Groups;
                long.TryParse(g["TIME"].Value, out time);
                long.TryParse(g["READ"].Value, out read);
                long.TryParse(g["WRITTEN"].Value, out written);

                results.TimeInSeconds = time;
                results.BytesRead = read;
                results.BytesWritten = written;
            }

            return results;
        }
    }
}
