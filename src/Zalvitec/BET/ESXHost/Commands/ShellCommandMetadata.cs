using System.Text;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.BET.ESXHost.Commands
{
    /// <summary>
    /// Provides basic functionality for retrieving/saving metadata for the given repostiory without incrementing the head version. 
    /// <para>
    /// This command only supports the "ranconfig xml" metadata key/values at this time.
    /// </para>
    /// <para>
    /// Shell commands extending this one must ensure that: 
    /// </para>
    /// <para>
    /// <code>StdOut = true</code> and <code>StdIn = false</code> //for Read operations (ShellCommandMetadataRead.cs)
    /// </para>
    /// </summary>
    public abstract class ShellCommandMetadata : ShellRepositoryCommand
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="statusEnabled">If <b>true</b>, will normally retrieve status of bet tool while operation is performed. Not all Write() operations support status returns.</param>
        /// <param name="isRepositoryBlackboxed">If <b>true</b>, will expect that the repository format has "blackbox" suffix.</param>
        protected ShellCommandMetadata(bool statusEnabled, bool isRepositoryBlackboxed)
            : base(statusEnabled, isRepositoryBlackboxed) { }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder command = new StringBuilder(base.Build(escaper));
            command.Append("metadata");


            return command.ToString();
        }
    }

    /// <summary>
    /// The command indicates to read the given metadata information from the output stream. Currently, this supports only DumpRanConfig metadata.
    /// </summary>
    public class ShellCommandMetadataRead : ShellCommandMetadata
    {
        /// <summary>
        /// Default constructor for a Read operation. Sets <b>StdOut</b> = true.
        /// </summary>
        /// <param name="statusEnabled">If <b>true</b>, will normally retrieve status of bet tool while operation is performed. Not all Write() operations support status returns.</param>
        /// <param name="isRepositoryBlackboxed">If <b>true</b>, will expect that the repository format has "blackbox" suffix.</param>
        public ShellCommandMetadataRead(bool statusEnabled, bool isRepositoryBlackboxed)
            : base(statusEnabled, isRepositoryBlackboxed)
        {
            StdOut = true; //enable output stream...
        }

        /// <summary>
        /// The key (metadata category)
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// The uuid (vm backup piece) reference
        /// </summary>
        public string Uuid { get; set; }

        /// <summary>
        /// <b>true</b> if this is a global level metadata retrieval (ignore uuid reference)
        /// </summary>
        public bool IsGlobal { get; set; } // bool[false] determines whether target metadata is local metadata or global supercat metadata

        /// <summary>
        /// Metadata file in repository (not applicable for local metadata).
        /// </summary>
        /// <example>"ranconfig.xml"</example>
        public string GlobalFilename { get; set; }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder command = new StringBuilder(base.Build(escaper));

            command.Append(string.Format(" -o {0}", escaper.Escape(TargetPath)));

            command.Append(IsGlobal
                ? string.Format(" -g -r {0}", escaper.Escape(GlobalFilename))
                : string.Format(" -u {0} -r {1}", escaper.Escape(Uuid), escaper.Escape(Key)));


            return command.ToString();
        }

        public override object Parse(string output)
        {
            if (ErrorHandlerBase.IsFatal(output))
            {
                throw new MetadataReadCommandException(output);
            }

            return output;
        }

        public override bool StdOut
        {
            get
            {
                return base.StdOut;
            }
            set
            {
                if (value == true)
                    base.StdOut = value;
            }
        }
    }

    /// <summary>
    /// This command writes the given metadata (if changed) to the repository. This command only supports "ranconfig.xml" currently.
    /// </summary>
    public class ShellCommandMetadataWrite : ShellCommandMetadata
    {
        /// <summary>
        /// Create a Write operation for the given repository.
        /// <para>
        /// To set the input/output file options, you will need to use an instance of <b>ShellCommandIndiscriminateInvocation</b>
        /// </para>
        /// <para>
        /// If successful, returns OK {NUM_KEYS_WRITTEN}
        /// </para>
        /// </summary>
        /// <param name="statusEnabled"><b>false</b> - status output is not supported during Write.</param>
        /// <param name="isRepositoryBlackboxed">If true, the provide repository path is formatted in blackbox format "{directory}\{uuid}.vhd:{Position}:blackbox"</param>
        public ShellCommandMetadataWrite(bool statusEnabled, bool isRepositoryBlackboxed)
            : base(statusEnabled, isRepositoryBlackboxed)
        {
            StdIn = true; //This tells the framework to pipe the input to the command...
        }

        /// <summary>
        /// The key (metadata category)
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// The uuid (vm backup piece) reference
        /// </summary>
        public string Uuid { get; set; }

        /// <summary>
        /// <b>true</b> if this is a global level metadata write (ignore uuid reference)
        /// </summary>
        public bool IsGlobal { get; set; } // bool[false] determines whether target metadata is local metadata or global supercat metadata

        /// <summary>
        /// Metadata file in repository (not applicable for local metadata).
        /// </summary>
        /// <example>"ranconfig.xml"</example>
        public string GlobalFilename { get; set; }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder command = new StringBuilder(base.Build(escaper));


            command.Append(string.Format(" -o {0}", escaper.Escape(TargetPath)));

            if (IsGlobal)
            {
                command.Append(string.Format(" -g -w {0}", escaper.Escape(GlobalFilename)));
            }
            else
            {
                command.Append(string.Format(" -u {0} -w {1}", escaper.Escape(Uuid), escaper.Escape(Key)));
            }

            return command.ToString();
        }

        public override object Parse(string output)
        {
            if (!output.StartsWith("OK"))
            {
                throw new MetadataWriteCommandException(output);
            }

            return base.Parse(output);
        }
    }
}
