/*
 * Turns "No such file or directory" text from command output into an exception. It captures the
 * operation and the file name when the text has a recognised shape. Both values travel through
 * serialization under the keys Operation and File.
 */
using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Zalvitec.Common.Exceptions.Shell
{
    [Serializable]
    public class NoSuchFileOrDirectoryException : Exception
    {
        private string operation;
        private string file;

        /// <summary>
        /// The first alternative is anchored at the start of the text. Tracing "stat: /x: No such
        /// file or directory" through it yields o = "stat" and f = "/x". The second alternative
        /// matches "OSError: [Errno 2] No such file or directory: '/tmp/a'" and yields o =
        /// "OSError" and f = "/tmp/a".
        /// </summary>
        private static readonly string Pattern =
            @"(?:" +
              @"(?:^\s*" +
                @"(?<m>" + // whole-message match (capture label "m")
                  @"(?<o>.+):\s*" + // operation on file that couldn't be found (captured label is "o")
                  @"(?:.*[`'](?<f>[^:]+)[`'].*|(?<f>[^:]+))" + // full filename (captured label is "f")
                  @": No such file or directory" +
                @")" +
              @")" +
              @"|" +
              @"(?<m>" + // whole-message match (capture label "m")
                @"(?<o>OSError): \[Errno \d+\] No such file or directory: " +
                @"'(?<f>.+)'" +
              @")" +
            @")";


        public NoSuchFileOrDirectoryException() { }

        public NoSuchFileOrDirectoryException(string message, Exception inner) : base(message, inner) { }

        public NoSuchFileOrDirectoryException(string message) : base(message) { }

        /// <summary>
        /// Reads back the two extra values under the same keys that GetObjectData writes, so the
        /// key names must stay identical in both places.
        /// </summary>
        protected NoSuchFileOrDirectoryException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.operation = info.GetString("Operation");
            this.file = info.GetString("File");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Operation", operation);
            info.AddValue("File", file);
        }

        public string Operation
        {
            get { return operation; }
            set { operation = value; }
        }

        public string File
        {
            get { return file; }
            set { file = value; }
        }

        /// <summary>
        /// Returns normally when the phrase is absent. When the pattern matches, the message is the
        /// matched part and Operation and File are set. Otherwise the whole text becomes the
        /// message and both stay null.
        /// </summary>
        public static void ThrowIfMatches(string text)
        {
            if (text.IndexOf("No such file or directory") > -1)
            {
                Match match = Regex.Match(text, Pattern, RegexOptions.Compiled);

                if (match.Success)
                {
                    throw new NoSuchFileOrDirectoryException(match.Groups["m"].Value)
                              {
                                  Operation = match.Groups["o"].Value,
                                  File = match.Groups["f"].Value
                              };
                }
                else
                {
                    throw new NoSuchFileOrDirectoryException(text);
                }
            }
        }
    }
}
