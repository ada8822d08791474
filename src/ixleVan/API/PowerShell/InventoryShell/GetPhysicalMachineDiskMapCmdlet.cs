/*
 * Asks the appliance service for the disk map of one physical machine entity and writes the
 * returned PhysicalDiskMap object to the pipeline. The entity arrives through the PhysicalMachine
 * parameter, which stores it in a private field. Each ProcessRecord call creates a service client,
 * makes a single request and disposes the client in finally, and any exception becomes a
 * non-terminating error.
 */
using System;
using System.Management.Automation;
using PSAPI = ixleVan.API.PowerShell.vAPIService;


namespace ixleVan.API.PowerShell.InventoryShell
{
    /// <summary>
    /// Gets the disk mapping of a physical machine from the virtual appliance.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "PhysicalMachineDiskMap", SupportsShouldProcess = true)]
    public class GetPhysicalMachineDiskMap : Cmdlet
    {
        /// <summary>
        /// Backing field that ProcessRecord reads directly rather than through the property.
        /// </summary>
        private PSAPI.PhysicalMachineEntity _pme;

        #region ParametersDefinition

        /// <summary>
        /// The physical machine whose disk mapping is requested
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true,
            HelpMessage = "The physcial machine instance from VAR in Username ")]
        public PSAPI.PhysicalMachineEntity PhysicalMachine
        {
            get { return this._pme; }
            set { this._pme = value; }
        }
        #endregion

        #region Cmdlet Overrides

        /// <summary>
        /// Gets the disk mapping of a physical machine from the specified virtual appliance.
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetPhysical::ProcessRecord");

                // Turns a missing entity into an ArgumentException, which the catch below reports
                // as an error record, so a null never reaches the service.
                if (_pme == null)
                {
                    throw new ArgumentException("Physical machine needs to be specified");
                }

                PSAPI.IVAPIHost apiImpl = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing AddPhysicalMachine Call.");
                ixleVan.API.Types.Common.PhysicalDiskMap pdm = apiImpl.GetPhysicalMachineDiskMap(_pme);

                WriteObject(pdm);
            }
            catch (Exception e)
            {
                PSLogger.Instance.Logger.WriteDebug(e.Message);
                WriteError(new ErrorRecord(e, "0", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                // Runs on success and on failure alike, so no client is left open between pipeline
                // records.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("AddPhysicalMachine::ProcessRecord");
            }
        }

        #endregion
    }
}
