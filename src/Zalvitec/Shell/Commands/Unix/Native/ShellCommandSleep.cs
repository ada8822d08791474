/*
 * Builds a `sleep` command from a `TimeSpan`, choosing one unit suffix, and ignores its output.
 */
using System;
using System.Globalization;
using System.Text;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
	class ShellCommandSleep : ShellCommand
	{
        public ShellCommandSleep(TimeSpan time)
		{
			Time = time;
		}

        public TimeSpan Time { get; set; }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder builder = new StringBuilder(base.Build(escaper));
            builder.Append("sleep");
            // Picks the largest unit whose component is non-zero but writes the total in that
            // unit, so 1h30m becomes "1.5h", 90 seconds becomes "1.5m" and zero becomes "0s".
            // `InvariantCulture` keeps the decimal point a dot.
            if (Time.Days > 0) builder.AppendFormat(CultureInfo.InvariantCulture, " {0}d", Time.TotalDays);
            else if (Time.Hours > 0) builder.AppendFormat(CultureInfo.InvariantCulture, " {0}h", Time.TotalHours);
            else if (Time.Minutes > 0) builder.AppendFormat(CultureInfo.InvariantCulture, " {0}m", Time.TotalMinutes);
            else builder.AppendFormat(CultureInfo.InvariantCulture, " {0}s", Time.TotalSeconds);

            return builder.ToString();
        }

        public override object Parse(string output)
        {
            // Output is ignored and an empty string is always returned.
            return string.Empty;
        }
    }
}
