/*
 * Parses the progress and statistics text reported on a command's status channel into typed
 * properties. Each Update decodes the raw bytes as ASCII, then UpdateProps runs one regex per
 * field over that text. A field is overwritten only when its pattern matches, so values persist
 * across calls until newer ones arrive. All instances share one static set of compiled regexes,
 * and Update locks on that set, so parsing is serialized across every instance in the process.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using Zalvitec.Logging;

namespace Zalvitec.Shell
{
    [Serializable]
    public class ChannelData
    {
        #region Inner Classes

        [Serializable]
        private class RegexLibrary
        {
            /// <summary>
            /// Each pattern captures only a run of digits into a named group, which the matching
            /// ...Rep constant below pulls out through Match.Result.
            /// </summary>
            public readonly Regex Progress = new Regex("PROG PCT=(?<progress>\\d+)", RegexOptions.Compiled);
            public readonly Regex Version = new Regex("VERS *(?<version>\\d+)", RegexOptions.Compiled);
            public readonly Regex BytesRead = new Regex("RR=(?<bytesRead>\\d+)", RegexOptions.Compiled);
            public readonly Regex BytesWritten = new Regex("WR=(?<bytesWritten>\\d+)", RegexOptions.Compiled);
            /// <summary>
            /// The \b makes T= match only where T starts a word, so a longer key ending in T and
            /// followed by = is not read as the duration.
            /// </summary>
            public readonly Regex Duration = new Regex("\\bT=(?<duration>\\d+)", RegexOptions.Compiled);
            public readonly Regex BytesReadPerSecond = new Regex("RS=(?<bytesReadPerSec>\\d+)", RegexOptions.Compiled);
            public readonly Regex BytesWrittenPerSecond = new Regex("WS=(?<bytesWrittenPerSecond>\\d+)", RegexOptions.Compiled);
            public readonly Regex SampleRate = new Regex("SW=(?<sampleRate>\\d+)", RegexOptions.Compiled);
            public readonly Regex IsDone = new Regex("DONE", RegexOptions.Compiled);

            #region Regex constants

            public const string ProgRep = "${progress}";
            public const string VersRep = "${version}";
            public const string BytesReadRep = "${bytesRead}";
            public const string BytesWrittenRep = "${bytesWritten}";
            public const string DurationRep = "${duration}";
            public const string BytesReadPerSecondRep = "${bytesReadPerSec}";
            public const string BytesWrittenPerSecondRep = "${bytesWrittenPerSecond}";
            public const string SampleRateRep = "${sampleRate}";

            #endregion
        } 

        #endregion

        private string _input;
        /// <summary>
        /// Static and shared: the compiled patterns are built once, and the same object serves as
        /// the lock for every instance's Update.
        /// </summary>
        private static readonly RegexLibrary RegexHolder = new RegexLibrary();

        #region Data Variables

        public decimal Progress { get; private set; }
        public string Version { get; private set; }
        public decimal BytesRead { get; private set; }
        public decimal BytesWritten { get; private set; }
        public long Duration { get; private set; }
        public decimal BytesReadPerSecond { get; private set; }
        public decimal BytesWrittenPerSecond { get; private set; }
        public decimal SampleRate { get; private set; }
        public bool IsDone { get; set; }

        #endregion

        /// <summary>
        /// Only ArgumentNullException and NullReferenceException are caught and logged. Other
        /// parsing exceptions, such as a number too large for decimal or long, reach the caller.
        /// </summary>
        public void Update(byte[] data)
        {
            lock(RegexHolder)
            {
                try
                {
                    // A null chunk is ignored and leaves every property and _input at their last
                    // values.
                    if (data == null) return;
                    _input = Encoding.ASCII.GetString(data);
                    //"PROG PCT=9 STG=1 STS=RUNNING ETAD=0.00 ETAH=0:00:40 ETAM=0:00:40 ETAS=40 00:00:43  \r
                    //VERS 1 \r
                    //STAT RR=67143680       RS=7477374       WR=67114496       WS=16406582      T=0        EXTRA4=0       \r
                    //PROG PCT=10 STG=1 STS=RUNNING ETAD=0.00 ETAH=0:00:40 ETAM=0:00:40 ETAS=40 00:00:43            \r"
                    UpdateProps();
                }
                catch (ArgumentNullException ex)
                {
                    Logger.Get().WriteError(ex);
                }
                catch (NullReferenceException ex)
                {
                    Logger.Get().WriteError(ex);
                }
            }
            
        }

        private void UpdateProps()
        {
            // Regex.Match returns the first hit. With the sample chunk holding PCT=9 and later
            // PCT=10, Progress becomes 9, not 10.
            string progress = GetValue(RegexHolder.Progress, RegexLibrary.ProgRep);
            if (!string.IsNullOrEmpty(progress))
            {
                Progress = Convert.ToDecimal(progress);
            }

            string version = GetValue(RegexHolder.Version, RegexLibrary.VersRep);
            if (!string.IsNullOrEmpty(version))
            {
                // Version keeps the captured digits as text, for example "1" from "VERS 1"; the
                // pattern allows any number of spaces after VERS.
                Version = version;
            }

            string bytesRead = GetValue(RegexHolder.BytesRead, RegexLibrary.BytesReadRep);
            if (!string.IsNullOrEmpty(bytesRead))
            {
                BytesRead = Convert.ToDecimal(bytesRead);
            }

            string bytesWritten = GetValue(RegexHolder.BytesWritten, RegexLibrary.BytesWrittenRep);
            if (!string.IsNullOrEmpty(bytesWritten))
            {
                BytesWritten = Convert.ToDecimal(bytesWritten);
            }

            string duration = GetValue(RegexHolder.Duration, RegexLibrary.DurationRep);
            if (!string.IsNullOrEmpty(duration))
            {
                // Duration is the only field read as long; the sample's T=0 gives 0.
                Duration = Convert.ToInt64(duration);
            }

            string bytesWrittenPerSecond = GetValue(RegexHolder.BytesWrittenPerSecond, RegexLibrary.BytesWrittenPerSecondRep);
            if (!string.IsNullOrEmpty(bytesWrittenPerSecond))
            {
                BytesWrittenPerSecond = Convert.ToDecimal(bytesWrittenPerSecond);
            }

            string bytesReadPerSec = GetValue(RegexHolder.BytesReadPerSecond, RegexLibrary.BytesReadPerSecondRep);
            if (!string.IsNullOrEmpty(bytesReadPerSec))
            {
                BytesReadPerSecond = Convert.ToDecimal(bytesReadPerSec);
            }

            string sampleRate = GetValue(RegexHolder.SampleRate, RegexLibrary.SampleRateRep);
            if (!string.IsNullOrEmpty(sampleRate))
            {
                SampleRate = Convert.ToDecimal(sampleRate);
            }

            IsDone = GetValue(RegexHolder.IsDone, string.Empty) != string.Empty;
        }

        /// <summary>
        /// Returns string.Empty when the pattern does not match, which callers treat as "keep the
        /// old value". On a match, Result expands the replacement, so "${progress}" on "PROG
        /// PCT=10" gives "10".
        /// </summary>
        private string GetValue(Regex r, string replacement)
        {
            Match m = r.Match(_input);

            if (!m.Success)
            {
                return string.Empty;
            }

            return m.Result(replacement);
        }
    }
}
