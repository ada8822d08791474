/*
 * Runs blkid with its cache file set to /dev/null, optionally limited by a device filter, and
 * parses each "/dev/NAME: KEY="VALUE" ..." line into a BlockDevice added to VzBlockDevices. Parse
 * clears the list first, so it holds only the devices from the latest parse, and lines without a
 * TYPE tag are skipped. The return value is the output string itself when it is exactly
 * "Segmentation fault", and true otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    public class ShellCommandBlkid : ShellCommand
    {
        /// <summary>
        /// Filled by Parse; it starts empty from the constructor and is never null.
        /// </summary>
        public List<BlockDevice> VzBlockDevices { get; private set; }

        public class BlockDevice
        {
            public string Name { get; set; }
            public string FullName { get; set; }
            public string Uuid { get; set; }
            public string Type { get; set; }
        }

        private readonly string _deviceFilter;

        public ShellCommandBlkid()
            : base()
        {
            this.VzBlockDevices = new List<BlockDevice>();
        }

        public ShellCommandBlkid(string devicefilter)
            : this()
        {
            this._deviceFilter = devicefilter;
        }

        public override string Build(IShellEscaper escaper)
        {
            var cmdLineBuilder = new StringBuilder(base.Build(escaper));

            cmdLineBuilder.Append("blkid -c /dev/null");
            if (!String.IsNullOrEmpty(_deviceFilter))
            {
                // The filter is appended verbatim after a space.
                cmdLineBuilder.Append(" " + _deviceFilter);
            }
            return cmdLineBuilder.ToString();
        }

        public override object Parse(string output)
        {
            this.VzBlockDevices.Clear();
            // Only an exact match counts; the list stays empty in that case.
            if (output == "Segmentation fault")
            {
                return output;
            }
            var sr = new StringReader(output);

            while (true)
            {
                var line = sr.ReadLine();
                if (line == null)
                {
                    break;
                }

                line = line.Trim();

                // The greedy dev group extends to the last ": " in the line, and everything after
                // it becomes attrs.
                var reParseLine = new Regex("/dev/(?<dev>.+): (?<attrs>.*)");
                var match = reParseLine.Match(line);

                if (match.Success)
                {
                    var dictData = new Dictionary<string, string>();
                    // Attributes are split on single spaces and each token on '='. Tokens without
                    // '=' are skipped, a repeated key keeps its last value, and surrounding double
                    // quotes are trimmed. For example, /dev/sda1: UUID="ab-12" TYPE="ext4" gives
                    // dev "sda1", UUID "ab-12" and TYPE "ext4".
                    var tagValues = match.Groups["attrs"].Value.Split(' ');
                    foreach (var tag in tagValues)
                    {
                        var aTag = tag.Split('=');
                        if (aTag.Length < 2)
                            continue;
                        dictData[aTag[0]] = aTag[1].Trim('\"');
                    }

                    if (dictData.ContainsKey("TYPE")) //in RedHat, it was found to have fstab devices that didn't have a type
                    {
                        // Slashes become underscores: "mapper/vg-root" gives Name "mapper_vg-root"
                        // and FullName "/dev/mapper/vg-root". Uuid is empty when no UUID tag was
                        // present.
                        var portableName = match.Groups["dev"].Value.Replace("/", "_");
                        var blockDevice = new BlockDevice()
                                            {
                                                Name = portableName,
                                                FullName = String.Format(CultureInfo.InvariantCulture, "/dev/{0}", match.Groups["dev"].Value),
                                                Uuid = (dictData.ContainsKey("UUID"))?dictData["UUID"]:String.Empty,
                                                Type = dictData["TYPE"]
                                            };
                        this.VzBlockDevices.Add(blockDevice);
                    }
                }
            }
            return true;
        }

    }
}
