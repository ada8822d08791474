/*
 * Implements Remove-AllMount, which takes no parameters. After ShouldProcess confirmation it asks
 * FLRService.Instance.Service to remove the file level restore mounts, and it reports any failure
 * as a non-terminating error.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using ixleVan.API.PowerShell.vAPIService;

using Zalvitec.ixleVan.FLR;

namespace ixleVan.API.PowerShell.RepositoryShell
{
    /// <summary>
    /// This cmdlet should remove all mounts made for file level restore
    /// </summary>
    [Cmdlet(VerbsCommon.Remove, "AllMount", SupportsShouldProcess = true)]
    public class UnmountAll : Cmdlet
    {

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("UnmountAll::ProcessRecord");

                // -WhatIf and -Confirm show this target text. A false result skips UnmountAll
                // entirely.
                if (ShouldProcess("all file level restore mounts", "Remove"))
                {
                    FLRService.Instance.Service.UnmountAll();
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
                PSLogger.Instance.Logger.LeaveMethod("UnmountAll::ProcessRecord");
            }
        }
    }
}
