/*
 * Builds one iptables command line, either to change a rule or to list or select a table. Build
 * checks Insert, Append and Delete in that order and returns as soon as one is non-empty, so only
 * one of them is ever emitted. Otherwise it produces a list or table command from List and
 * TableName.
 */
using System;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    /// <summary>
    /// Command to administrator iptable firewall rules on UNIX/Linux
    /// machines..
    /// </summary>
    class ShellCommandIptables : ShellCommand
    {
        /// <summary>
        /// Every string starts empty because Build treats an empty string as not set.
        /// </summary>
        public ShellCommandIptables()
        {
            List = false;
            Append = string.Empty;
            Insert = string.Empty;
            Delete = string.Empty;
            TableName = string.Empty;
        }

        public bool List
        {
            get;
            set;
        }

        public string Append
        {
            // The getter is private, so only Build reads the rule text.
            private get;
            set;
        }

        public string Insert
        {
            private get;
            set;
        }

        public string Delete
        {
            private get;
            set;
        }

        public string TableName
        {
            get;
            set;
        }

        public override string Build(IShellEscaper escaper)
        {
            string prefix = base.Build(escaper) + "iptables";
            string output;

            if (Insert != string.Empty)
            {
                output = prefix + " -I " + EscapeArguments(Insert, escaper);
                return output;

            }
            if (Append != string.Empty)
            {
                output = prefix + " -A " + EscapeArguments(Append, escaper);
                return output;
            }
            if (Delete != string.Empty)
            {
                output = prefix + " -D " + EscapeArguments(Delete, escaper);
                return output;
            }

            // With List set, the name follows -L directly, e.g. TableName "INPUT" gives "iptables
            // -L INPUT"; without List it becomes "-t INPUT".
            output = List == true ? prefix + " -L " : prefix;
            if (TableName != string.Empty)
                output += (List == true ? string.Empty : " -t ") + escaper.Escape(TableName);
            return output;

        }

        private static string EscapeArguments(string arguments, IShellEscaper escaper)
        {
            // The rule is split on spaces and tabs and each word is escaped separately, so "INPUT
            // -p tcp" becomes three escaped tokens joined by single spaces.
            string[] parts = arguments.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = escaper.Escape(parts[i]);
            }
            return string.Join(" ", parts);
        }
    }
}
