/*
 * Runs uname -a and splits its output line into kernel name, node name, release, version, machine,
 * processor, hardware platform and operating system. The values are stored on the command object
 * itself. Parse returns this, so callers read the properties from the returned instance. Each
 * Parse overwrites the previous values.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.Common.FileSystem;


namespace Zalvitec.Shell.Commands.Unix.Native
{
    public class ShellCommandUname : ShellCommand
    {
        public enum ProcessorType
        {
            i686 = 0,
            x86_64 = 1
        }

        public String KernelName { get; private set; }
        public String NodeName { get; private set; }
        public String KernelRelease { get; private set; }
        public String KernelVersion { get; private set; }
        public String Machine { get; private set; }
        public ProcessorType Processor { get; private set; }
        public String HardwarePlatform { get; private set; }
        public String OperatingSystem { get; private set; }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder sb = new StringBuilder(base.Build(escaper));
            sb.Append("uname -a");

            return sb.ToString();
        }

        public override object Parse(string output)
        {
            // The kernelversion group expects '#' and a build number, then two free-form words, a
            // one- or two-digit day, an h:m:s time, three uppercase letters and four digits. If
            // the line does not match, every group Value is empty.
            Regex parser = new Regex(@"(?<kernelname>\w*)\s(?<nodename>.+)\s(?<kernelrelease>\S*)\s(?<kernelversion>\#[0-9]{1,}\s(.+)\s(.+)\s[0-9]{1,2}\s[0-9]{1,2}:[0-9]{1,2}:[0-9]{1,2}\s[A-Z]{3}\s[0-9]{4})\s(?<machine>\S*)\s(?<processor>\S*)\s(?<hardwareplatform>\S*)\s(?<operatingsystem>\S*)$");
            Match m = parser.Match(output);

            KernelName = m.Groups["kernelname"].Value;
            NodeName = m.Groups["nodename"].Value;
            KernelRelease = m.Groups["kernelrelease"].Value;
            KernelVersion = m.Groups["kernelversion"].Value;
            Machine = m.Groups["machine"].Value;
            // Anything other than "i686" or "x86_64", including the empty value from a failed
            // match, is recorded as i686.
            switch (m.Groups["processor"].Value)
            {
                case "i686":
                    Processor = ProcessorType.i686;
                    break;
                case "x86_64":
                    Processor = ProcessorType.x86_64;
                    break;
                default:
                    Processor = ProcessorType.i686;
                    break;
            }
            HardwarePlatform = m.Groups["hardwareplatform"].Value;
            OperatingSystem = m.Groups["operatingsystem"].Value;

            return this;
        }
    }
}
