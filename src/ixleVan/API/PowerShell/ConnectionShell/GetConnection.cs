/*
 * Lists known connections for the Get-Connection cmdlet, either one looked up by name or all
 * connections of a chosen type. Each record gets a client from VAPIHostClientFactory.Create,
 * queries it, writes the results to the pipeline, and calls VAPIHostClientFactory.Dispose in
 * finally. Argument problems become non-terminating errors, while any other failure stops the
 * pipeline.
 */
using System;

namespace ixleVan.API.PowerShell.ConnectionShell
{
    using System;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.vAPIService;
    using ixleVan;
    using Connection = ixleVan.API.Types.Common.Connection;

    /// <summary>
    /// Name and Type are both optional but cannot be used together; with neither given, the cmdlet
    /// returns every connection.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "Connection", SupportsShouldProcess = true)]
    public class GetConnection : Cmdlet
    {
        /// <summary>
        /// Name or IP address of the connection
        /// </summary>
        [Parameter(Position = 0, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The name or IP address of the Esx host or VirtualCenter")]
        public string Name { get; set; }

        /// <summary>
        /// Connection Type
        /// </summary>
        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Connection type: EsxHost, VirtualCenter or All")]
        public string Type { get; set; }

        /// <summary>
        /// Get-Connection [Host:string] -Type [EsxHost:string, VirtualCenter:string, All:string] 
        /// -Name can not be used together with -Type.  ArgumentException will thrown if both parameters are specified
        /// The default value of -Type parameter is 'All', which would return everything known to ixleVan
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetConnection::ProcessRecord");

                // exceptions - incompatible combinations
                if (!String.IsNullOrEmpty(Name) && !String.IsNullOrEmpty(Type))
                {
                    // This check runs before a client is created, so a call with both parameters
                    // never reaches the service; the ArgumentException lands in the first catch
                    // below.
                    throw new ArgumentException(Error.INCOMPATIBLE_PARAMETERS());
                }

                vAPIService.IVAPIHost invManager = VAPIHostClientFactory.Create();
                if (!String.IsNullOrEmpty(Name))
                {
                    // The single connection is written as one object, and Type is never consulted
                    // on this path.
                    Connection conn = invManager.GetConnectionByName(Name);
                    PSLogger.Instance.Logger.WriteDebug("Got connection for: " + Name);
                    WriteObject(conn);
                }
                else
                {
                    // Only null defaults to All; an empty string falls through to the default case
                    // below and is rejected. The default is stored back into the Type property
                    // itself.
                    if(Type == null){
                        Type = "All";
                    }

                    vAPIService.ConnectableType type;

                    // Matching ignores case through ToUpper: -Type esxhost becomes ESXHOST and
                    // maps to ConnectableType.EsxHost.
                    switch (Type.ToUpper())
                    {
                        case "ESXHOST":
                            type = vAPIService.ConnectableType.EsxHost;
                            break;
                        case "VIRTUALCENTER":
                            type = vAPIService.ConnectableType.VirtualCenter;
                            break;
                        case "ALL":
                            type = vAPIService.ConnectableType.All;
                            break;
                        default:
                            throw new ArgumentException("Specified type is not supported.  Valid types are: EsxHost, VirtualCenter or All");
                    }

                    Connection[] connArray = invManager.GetConnections(type);
                    PSLogger.Instance.Logger.WriteDebug(String.Format("Got {0} connections", connArray.Length));
                    foreach (Connection conn in connArray)
                    {
                        // The true flag makes PowerShell enumerate the item if it is itself a
                        // collection.
                        WriteObject(conn, true);
                    }
                }
            }
            catch (ArgumentException argException)
            {
                PSLogger.Instance.Logger.WriteDebug(argException.Message);
                // An ArgumentException, whether from the checks above or from the client calls, is
                // reported as InvalidArgument and does not stop later records.
                WriteError(new ErrorRecord(argException, "0", ErrorCategory.InvalidArgument, this));
            }
            catch (Exception ex)
            {
                // Any other exception is logged and rethrown as a terminating InvalidOperation
                // error; the finally block still runs as it propagates.
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                //Shell exceptions that are not handled prior are considered terminating errors
                ThrowTerminatingError(new ErrorRecord(ex, "1", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                // Runs on success, on both error paths, and after the terminating throw.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetConnection::ProcessRecord");
            }
        }
    }
}
