/*
 * Builds a TransportConfiguration object locally from cmdlet parameters and writes it to the
 * pipeline without contacting the appliance. Each parameter property reads and writes straight
 * through to one TransportConfiguration instance created in the constructor, so binding fills the
 * object and ProcessRecord only emits it. Two parameter sets keep the automatic choice apart from
 * the custom flags: a call binds either AutoSelectTransport alone, or RunLocal,
 * UseAdvancedTransport and UseLanTransport with UseSsLforLan as an option.
 */
using System;
using System.Management.Automation;
using PSAPI = ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.API.PowerShell.JobShell
{
    [Cmdlet("New", "TransportConfiguration", SupportsShouldProcess = true)]
    public class GetTransportConfiguration : Cmdlet
    {
        #region Members

        // define parameter sets
        private const string PARAMETER_SET_AUTO = "AutoParameters";
        /// <summary>
        /// PowerShell rejects a call that mixes parameters from the two sets, so
        /// AutoSelectTransport never binds together with the custom flags.
        /// </summary>
        private const string PARAMETER_SET_CUSTOM = "CustomParameters";

        #endregion

        #region Properties

        [Parameter(
            Position = 0,
            Mandatory = true,
            ParameterSetName = PARAMETER_SET_AUTO,
            ValueFromPipelineByPropertyName = true,
            HelpMessage = "The service will determine which transport type to use at run-time."
        )]
        public bool AutoSelectTransport
        {
            // Has no backing field of its own; the value lands on the shared configuration object.
            get { return this._transportConfig.AutoSelectTransport; }
            set { this._transportConfig.AutoSelectTransport = value; }
        }

        [Parameter(
            Position = 0,
            Mandatory = true,
            ParameterSetName = PARAMETER_SET_CUSTOM,
            ValueFromPipelineByPropertyName = true,
            HelpMessage = "Whether to run the job on the local machine vs the VA."
        )]
        public bool RunLocal
        {
            get { return this._transportConfig.RunLocal; }
            set { this._transportConfig.RunLocal = value; }
        }

        [Parameter(
            Position = 1,
            Mandatory = true,
            ParameterSetName = PARAMETER_SET_CUSTOM,
            ValueFromPipelineByPropertyName = true,
            HelpMessage = "Whether the job should attempt to use an advanced transport (SAN/HotAdd) first."
        )]
        public bool UseAdvancedTransport
        {
            get { return this._transportConfig.UseAdvancedTransport; }
            set { this._transportConfig.UseAdvancedTransport = value; }
        }

        [Parameter(
            Position = 2,
            Mandatory = true,
            ParameterSetName = PARAMETER_SET_CUSTOM,
            ValueFromPipelineByPropertyName = true,
            HelpMessage = "Whether the job should attempt to use a network transport."
        )]
        public bool UseLanTransport
        {
            get { return this._transportConfig.UseLanTransport; }
            set { this._transportConfig.UseLanTransport = value; }
        }

        /// <summary>
        /// Not mandatory, so when it is omitted the configuration keeps whatever value its own
        /// constructor gives this flag.
        /// </summary>
        [Parameter(
            Position = 3,
            Mandatory = false,
            ParameterSetName = PARAMETER_SET_CUSTOM,
            ValueFromPipelineByPropertyName = true,
            HelpMessage = "Whether the job should use an encrypted connection when attempting a network transport."
        )]
        public bool UseSsLforLan
        {
            get { return this._transportConfig.UseSsLforLan; }
            set { this._transportConfig.UseSsLforLan = value; }
        }

        #endregion

        #region Construction

        public GetTransportConfiguration()
        {
            // Must run before parameter binding, because every property setter dereferences this
            // field and would otherwise throw a NullReferenceException.
            this._transportConfig = new PSAPI.TransportConfiguration();
        }

        #endregion

        #region Cmdlet Overrides

        /// <summary>
        /// Writes the transport configuration built from the specified parameters.
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetTransportConfiguration::ProcessRecord");

                // return the transport configuration to the pipeline
                WriteObject(this._transportConfig);
            }
            catch (Exception e)
            {
                PSLogger.Instance.Logger.WriteDebug(e.Message);
                // Unlike the other cmdlets here, a failure stops the whole pipeline rather than
                // writing a non-terminating error.
                ThrowTerminatingError(new ErrorRecord(e, "1", ErrorCategory.InvalidOperation, null));
            }
            finally
            {
                PSLogger.Instance.Logger.LeaveMethod("GetTransportConfiguration::ProcessRecord");
            }
        }
        #endregion

        #region Members

        /// <summary>
        /// Readonly and created once per cmdlet instance, so with pipeline input every record
        /// rebinds onto the same object and WriteObject emits the same reference each time.
        /// </summary>
        private readonly PSAPI.TransportConfiguration _transportConfig;

        #endregion
    }
}
