/*
 * Target device for a virtual disk reached through VDDK on a host. It formats the device into
 * colon-separated specification strings: a full one with moref, snapshot and transport method for
 * VDDK commands, and a quoted short form pointing at either the stub file or the base flat file.
 * It also adds a VIX_CACHE flag to the base environment variables. Address, Port, MoRef and the
 * specification prefix come from the base class.
 */
using Zalvitec.Common.ErrorHandler.BET;
using Zalvitec.Shell;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Common.Utilities;

namespace Zalvitec.BET.TargetDevice
{
    public class VddkTargetDevice : VddkTargetDeviceBase, IVddkTargetDevice
    {

        /// <summary>
        /// Fields in order: prefix, address, port, escaped stub file, moref, snapshot name,
        /// transport method. For example, host h, port p, stub d:x.vmdk, moref m, snapshot s and
        /// transport 2 give &lt;prefix&gt;h:p:d\:x.vmdk:moref=m:s:2.
        /// </summary>
        private const string CommandParameterFormat = @"{0}{1}:{2}:{3}:moref={4}:{5}:{6}";
        /// <summary>
        /// Short form wrapped in single quotes; TargetDevicePath strips them again.
        /// </summary>
        private const string NonVddkCommandParameterFormat = @"'{0}{1}:{2}:{3}'";

        private const string EnvironmentVariableVixCache = "VIX_CACHE";

        public VddkTargetDevice(string stubFileName, string address, string username, string password, int transportMethod, string moRef, string snapshotName, string connectionVersionNumber,
            bool enableCaching, ExecutionContext context)
            : base(address, username, password, moRef)
        {
            StubFileName = stubFileName;
            TransportMethod = transportMethod;
            SnapshotName = snapshotName;
            ConnectionVersion = connectionVersionNumber;
            // Stays -1 until changed; TargetDeviceFactory overwrites it right after construction.
            VixTimeoutInSeconds = -1;
            Context = context;
            DoVixCaching = enableCaching;
        }

        public VddkTargetDevice(string stubFileName, string address, string username, string password, int transportMethod, string moRef, string snapshotName, string connectionVersionNumber,
                                 string baseFlatFileName, bool enableCaching, ExecutionContext context)
            : this(stubFileName, address, username, password, transportMethod, moRef, snapshotName, connectionVersionNumber, enableCaching, context)
        {
            // Also records the base flat file that BuildBaseVddkTarget uses.
            BaseFlatFileName = baseFlatFileName;
        }

        public VddkTargetDevice(string stubFileName, string address, string username, string password, int transportMethod, string moRef, string snapshotName, string connectionVersionNumber,
            string baseFlatFileName, string port, string vixTmpDir, ExecutionContext context, bool enableCaching)
            : this(stubFileName, address, username, password, transportMethod, moRef, snapshotName, connectionVersionNumber, enableCaching, context)
        {
            // Only this constructor sets VixTmpDir and Port; the others leave them as the base
            // class has them.
            BaseFlatFileName = baseFlatFileName;
            VixTmpDir = vixTmpDir;
            Port = port;
        }

        public string StubFileName { get; private set; }
        public string BaseFlatFileName { get; private set; }
        public string ConnectionVersion { get; private set; }
        public string SnapshotName { get; private set; }
        public int TransportMethod { get; private set; }
        public string VirtualApplianceUuid { get; set; }
        public bool DoVixCaching { get; set; }

        public override string BuildCommandParameter()
        {
            // Escapes the stored StubFileName in place, so later reads of the property see the
            // escaped value. Repeat calls do not double-escape, because EscapeCommandChars leaves
            // a string that already contains \: unchanged.
            StubFileName = StubFileName.EscapeCommandChars();
            string returnValue = string.Format(CommandParameterFormat, VddkSpecificationPrefix, Address, Port, StubFileName, MoRef, SnapshotName, TransportMethod);
            return returnValue;
        }

        public string BuildStubVddkTarget()
        {
            return BuildFlatVddkTarget(true);
        }

        public string BuildBaseVddkTarget()
        {
            return BuildFlatVddkTarget(false);
        }

        /// <summary>
        /// The stub name is escaped even when the base flat name is chosen, and the base flat name
        /// itself is used as given.
        /// </summary>
        private string BuildFlatVddkTarget(bool useStubFilename)
        {
            StubFileName = StubFileName.EscapeCommandChars();
            string targetFileName = useStubFilename ? StubFileName : BaseFlatFileName;
            return string.Format(NonVddkCommandParameterFormat, VddkSpecificationPrefix, Address, Port, targetFileName);
        }

        public override ShellEnvironmentVariables GetEnvironmentVariables()
        {
            ShellEnvironmentVariables variables = base.GetEnvironmentVariables();
            // The flag is passed as a read-only secure string, "1" when caching is on and "0"
            // otherwise, and added to the variables the base class supplies.
            var caching = new ShellEnvironmentVariables
                              {
                                  {EnvironmentVariableVixCache, StringFactory.CreateReadOnlySecureString(DoVixCaching ? "1" : "0")}
                              };
            variables.AddRange(caching);
            return variables;
        }

        public override string TargetDevicePath()
        {
            string path = BuildStubVddkTarget();
            // Drops the first and last characters, which are the quotes from
            // NonVddkCommandParameterFormat; for example, 'Ph:p:stub' becomes Ph:p:stub.
            return path.Substring(1, path.Length - 2);
        }
    }
}
