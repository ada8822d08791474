/*
 * Reads one group of configuration options from the service host. ProcessRecord maps the Type text
 * to a ConfigOptionsTypes value without regard to case, then fetches that group through the proxy
 * and writes the returned object. An unknown name throws before any proxy is created. The catch
 * still reports it as a non-terminating error, and the finally still calls
 * VAPIHostClientFactory.Dispose.
 */
using System;
using System.Management.Automation;
using Zalvitec.ixleVan.Facade.Enumerations;
using ixleVan.API.PowerShell.vAPIService;
using ConfigOptionsTypes = Zalvitec.ixleVan.Facade.Enumerations.ConfigOptionsTypes;

namespace ixleVan.API.PowerShell.ConfigOptionsShell
{
    [Cmdlet("Get", "ConfigOption", SupportsShouldProcess = true)]
    public class GetConfigOptions : Cmdlet
    {
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Config Options type: Database, Email,Resources, Timeout, General, LinuxFLR or Cataloging")]
        public string Type { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetConfigOption::ProcessRecord");
                ConfigOptionsTypes type;
                // ToUpper makes matching case-insensitive: "linuxflr", "LinuxFLR" and "LINUXFLR"
                // all reach the LINUXFLR case.
                switch (Type.ToUpper())
                {
                    case "DATABASE": type = ConfigOptionsTypes.Database; break;
                    case "EMAIL": type = ConfigOptionsTypes.Email; break;
                    case "RESOURCES": type = ConfigOptionsTypes.Resources; break;
                    case "TIMEOUT": type = ConfigOptionsTypes.Timeout; break;
                    case "GENERAL": type = ConfigOptionsTypes.General; break;
                    case "CATALOGING": type = ConfigOptionsTypes.Cataloging; break;
                    case "LINUXFLR": type = ConfigOptionsTypes.LinuxFLR; break;
                    // Thrown inside the try, so it becomes an ErrorRecord rather than stopping the
                    // pipeline.
                    default: throw new System.ArgumentException("Specified type is not supported.  Valid types are Database, Email,Resources, Timeout, General, LinuxFLR or Cataloging");
                }
                IVAPIHost proxy = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing GetConfigOption Call.");
                // The result is typed as the base class and its concrete type depends on type;
                // SetResources relies on this when it casts a Resources result to
                // ConfigOptionsResources.
                ConfigOptionsBase result = proxy.GetConfigOptions(type);
                WriteObject(result, true);
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.NotSpecified, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetConfigOption::ProcessRecord");
            }
        }
    }
}
