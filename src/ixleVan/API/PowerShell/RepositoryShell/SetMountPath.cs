/*
 * Assigns a filesystem path to a file level restore volume through FLRService.Instance.Service,
 * after ShouldProcess confirmation. The Volume comes from a bound parameter or from a pipeline
 * object's Volume property, so it can be piped from an earlier cmdlet's output. Errors are logged
 * and reported as non-terminating errors.
 */
using System;
using System.IO;
using System.Management.Automation;

using ixleVan.API.PowerShell.vAPIService;

using Zalvitec.ixleVan.FLR;

namespace ixleVan.API.PowerShell.RepositoryShell
{
    /// <summary>
    /// This cmdlet should set a mount path to an object returned by the cmdlet "Export-SavepointToFLR", to support the cmdlet "Export-SavepointDisk"
    /// </summary>
    [Cmdlet(VerbsCommon.Set, "MountPath", SupportsShouldProcess = true)]
    public class SetMountPath : Cmdlet
    {
        /// <summary>The volume to mount</summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The volume to mount")]
        [ValidateNotNullOrEmpty]
        public Volume Volume
        {
            // Volume is not a string or collection, so ValidateNotNullOrEmpty only rejects a null
            // value here.
            get;
            set;
        }

        /// <summary>The path to mount the volume</summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The path to mount the volume")]
        public string Path
        {
            get;
            set;
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("SetMountPath::ProcessRecord");

                // The target shown by -WhatIf and -Confirm is the path, not the volume, and
                // declining skips the service call.
                if (ShouldProcess(Path, "Set mount path"))
                {
                    FLRService.Instance.Service.SetMountPath(Volume, Path, 1);
                }
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "1", ErrorCategory.NotSpecified, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("SetMountPath::ProcessRecord");
            }
        }
    }
}
