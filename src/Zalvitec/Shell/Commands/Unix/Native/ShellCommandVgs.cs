/*
 * Collects volume group names by running vgs with no headings and only the vg_name column, storing
 * them in VolumeGroups.
 */
using System.Collections.Generic;
using System.Text;
using System.Linq;

using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    public class ShellCommandVgs : ShellCommand
    {
        public List<string> VolumeGroups { get; private set; }

        public ShellCommandVgs()
        {
            VolumeGroups = new List<string>();
        }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder sb = new StringBuilder(base.Build(escaper));
            sb.Append("vgs --noheadings -o vg_name");

            return sb.ToString();
        }

        public override object Parse(string output)
        {
            // Each Parse replaces the previous list. Lines split on '\n' are trimmed, which also
            // strips any '\r', and blank lines are skipped. Parse always returns true, so read the
            // names from VolumeGroups.
            VolumeGroups.Clear();

            var groups = output.Split('\n');
            
            groups.ToList().ForEach(vg =>
                                        {
                                            if (!string.IsNullOrWhiteSpace(vg))
                                                VolumeGroups.Add(vg.Trim());
                                        }
                );

            return true;
        }


    }
}
