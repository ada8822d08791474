/*
 * Builds and runs the "abm" command, which writes a block filter for a target device to a file
 * used for incremental backup. The constructor validates its inputs and prepares environment
 * variables. Build assembles the command line from the device parameter, the output path and an
 * optional block size. Parse rejects output that the shared error handler treats as fatal.
 */
using System;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.Utilities;
using Zalvitec.Shell;
using System.Text;

namespace Zalvitec.BET.ESXHost.Commands
{
    /// <summary>
    /// Shell command to make a block filter for xBDM incremental backup page finding
    /// Calls abm
    /// </summary>
    public class ShellCommandActiveBlockTracking : ShellCommandBET
    {
        /// <summary>
        /// Set once in the constructor and read through the protected properties below, so
        /// subclasses can see the inputs but not replace them.
        /// </summary>
        private readonly ITargetDevice _targetDevice;
        private readonly String _outputPath;
        private readonly long _blockSizeInBytes;

        // properties
        protected string OutputPath { get { return _outputPath; } }
        protected ITargetDevice TargetDevice { get { return _targetDevice; } }
        protected long BlockSizeInBytes { get { return _blockSizeInBytes; } }

        /// <summary>
        /// Create the shell command to make the incremental backup filter with specified output directory
        /// </summary>
        public ShellCommandActiveBlockTracking( ITargetDevice targetDevice, string outputFilterFilePath, long blockSizeinBytes, string scanList)
        {
            // An empty path is rejected as well as a null one, and it still throws
            // ArgumentNullException.
            if (String.IsNullOrEmpty(outputFilterFilePath)) throw new ArgumentNullException("outputFilterFilePath");
            if (targetDevice == null) throw new ArgumentNullException("targetDevice");

            _targetDevice = targetDevice;
            _outputPath = outputFilterFilePath;
            _blockSizeInBytes = blockSizeinBytes;

            // Only VDDK devices add their own environment variables. Other device types rely on
            // the -b parameter alone.
            if (_targetDevice is VddkTargetDevice)
                _environmentVariables.AddRange(TargetDevice.GetEnvironmentVariables());

            // The scan list is handed over as a read-only secure string in an environment variable
            // rather than as a command-line argument.
            _environmentVariables.Add( "DISK_SCAN_LIST", StringFactory.CreateReadOnlySecureString( scanList ) );
        }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder options = new StringBuilder(base.Build(escaper));
            options.Append("abm");

            StringBuilder filterapp_options = new StringBuilder();
            // Each argument goes through the escaper. The output path gets a "phys:" prefix before
            // escaping, so "/tmp/f.abf" is passed as the escaped form of "phys:/tmp/f.abf".
            filterapp_options.Append(String.Format(" -b {0}", escaper.Escape(TargetDevice.BuildCommandParameter())));
            filterapp_options.Append( String.Format( " -o {0}", escaper.Escape( String.Format( "phys:{0}", OutputPath ) ) ) );
            // Zero or a negative value omits -k and leaves the block size to the tool. For
            // example, 65536 appends " -k 65536".
            if (BlockSizeInBytes > 0)
            {
                filterapp_options.Append(String.Format(" -k {0}", BlockSizeInBytes));
            }

            StringBuilder command = new StringBuilder(String.Format("{0} {1}", options, filterapp_options));
            return command.ToString();
        }

        public override object Parse(string output)
        {
            base.Parse(output);
            // The shared base parsing runs first. Fatal output is then rethrown with the raw
            // output as the message, and any other output is returned unchanged.
            if (ErrorHandlerBase.IsFatal(output))
            {
                throw new Exception(output);
            }
            return output;
        }

        ~ShellCommandActiveBlockTracking()
        {
            // Runs only when Dispose was not called, passing false so only unmanaged cleanup is
            // done.
            Dispose(false);
        }
    }
}
