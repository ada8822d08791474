using System;
using System.Text;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell.Commands.Unix.Native
{
    /// <summary>
    /// A UNIX command to recursively search for files within a specified directory. This command returns a 
    /// string of all files found.
    /// </summary>
	class ShellCommandFind : ShellCommand
    {
        /// <summary>
        /// For MinDepth and MaxDepth, any negative value leaves the option off, not only -1. For
        /// Type, Printf and Name, the empty string leaves the option off.
        /// </summary>
        private string _File;
        private int _MinDepth = -1;
        private int _MaxDepth = -1;
        private string _Type = string.Empty;
        private string _Printf = string.Empty;
        private string _Name = string.Empty;
        /// <summary>
        /// StdOut is forced on here, and the override below keeps it on.
        /// </summary>
        public ShellCommandFind(string file)
        {
            StdOut = true;
            _File = file;
        }
        
        /// <summary>
        /// Always redirect stdout.
        /// </summary>
        public override bool StdOut
        {
        	get
        	{
        		return base.StdOut;
        	}
        	// The assigned value is ignored, so StdOut can never be switched off for this command.
        	set
        	{
        		base.StdOut = true;
        	}
        }

        /// <summary>
        /// Gets or sets the file to look for.
        /// </summary>
        public string File 
        { 
            get { return _File; }
            set { _File = value; }
        }

        /// <summary>
        /// Gets or sets the minimum depth to start the search. A value of
        /// -1 negates this option i.e. search beginning from the root of the
        /// subtree.
        /// </summary>
        public int MinDepth 
        { 
            get { return _MinDepth; }
            set { _MinDepth = value; }
        }

        /// <summary>
        /// Gets or sets the maximum recursion depth by which to search. A value
        /// of -1 negates this option i.e. search to an infinite depth.
        /// </summary>
        public int MaxDepth
        {
            get { return _MaxDepth; }
            set { _MaxDepth = value; }
        }

        /// <summary>
        /// Gets or sets the type of entity to look for.
        /// </summary>
        public string Type 
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// Gets or sets the output format for the matching entry.
        /// </summary>
        /// <example>
        /// (%p\n) prints each entry's path
        /// </example>
        public string Printf 
        {
            get { return _Printf; }
            set { _Printf = value; }
        }

        /// <summary>
        /// Gets or sets the file name to match.
        /// </summary>
        public string Name 
        { 
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Options are appended in a fixed order after the start path. For example, with File
        /// "/tmp", MaxDepth 1 and Type "f", the result is the prefix plus "find", the prepared
        /// path, " -maxdepth 1" and " -type" with the escaped "f".
        /// </summary>
        public override string Build(IShellEscaper escaper)
        {
            StringBuilder b = new StringBuilder(base.Build(escaper));

            b.Append("find");


            // The start path goes through UnixPath.Prepare, while the option values below only go
            // through the escaper.
            b.AppendFormat(" {0}", UnixPath.Prepare(_File, escaper));


            // A value of 0 is emitted as " -mindepth 0", since only negatives are skipped.
            if (_MinDepth > -1)
                b.AppendFormat(" -mindepth {0}", _MinDepth);


            if (_MaxDepth > -1)
                b.AppendFormat(" -maxdepth {0}", _MaxDepth);


            if (_Type != string.Empty)
                b.AppendFormat(" -type {0}", escaper.Escape(_Type));


            if (_Printf != string.Empty)
                b.AppendFormat(" -printf {0}", escaper.Escape(_Printf));


            if (_Name != string.Empty)
                b.AppendFormat(" -name {0}", escaper.Escape(_Name));

            return b.ToString();
        }

		/// <summary>
		/// The output is returned unchanged, as one string holding every entry found.
		/// </summary>
		public override object Parse(string output)
		{
			return output;
		}
	}
}
