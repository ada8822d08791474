using System;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    /// <summary>
    /// Command to print group memberships for a specified user or
    /// the current user if none is provided.
    /// </summary>
    class ShellCommandGroups : ShellCommand
    {
        private string _UserName;

        public ShellCommandGroups()
        {
            UserName = string.Empty;
        }

        public ShellCommandGroups(string userName)
        {
            UserName = userName;
        }

        /// <summary>
        /// Gets or sets the name of the user account to lookup
        /// group account information for. A value of empty string
        /// is the current user. 
        /// </summary>
        public string UserName 
        {
            get { return _UserName; }
            set { _UserName = value == null ? string.Empty : value.Trim(); }
        }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder b = new StringBuilder(base.Build(escaper));
 
            b.Append("groups");
            
            if(UserName != string.Empty)
            {
                b.AppendFormat(" {0}", escaper.Escape(UserName));
            }

            return b.ToString();
        }

        public override object Parse(string output)
        {
            MatchCollection matches = Regex.Matches(output, @"([^\s:]+(?=\s+[^\s:]|\s*$))+");
            string[] gids = new string[matches.Count];

            for(int i = 0; i < gids.Length; i++)
            {
                gids[i] = matches[i].Value;
            }

            return gids;
        }
    }
}
