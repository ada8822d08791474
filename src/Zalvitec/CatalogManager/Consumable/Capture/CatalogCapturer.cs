/*
 * Runs one catalog command for a single disk or save point and returns its per-command results.
 * The constructor chosen sets either diskInfo or spInfo, and RunCaptureCommand builds a
 * ShellCommandCatalog from whichever one is set. It then runs that command through an adapter made
 * by the injected factory. CaptureCatalogs wraps that call and turns any exception that escapes it
 * into null, while RunCaptureCommand itself turns its own failures into a single Failure result.
 * The command is held in newcmd during a run so CancelCatalogs can cancel it; it is disposed and
 * cleared when the run ends.
 */
using System;
using System.Collections.Generic;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVanExternals.Localization.Properties;

namespace Zalvitec.CatalogManager.Consumable.Capture
{
    /// <summary>
    /// catalog capturer for a single partition.
    /// </summary>
    internal class CatalogCapturer : ICatalogCapturer
    {
        private IAdapterFactory adapterFactory;
        private VDDKDiskMountInfo diskInfo;
        private SavePointInfo spInfo;
        private string workingDirectory;
        private string pathTokenFiltersFilePath;
        /// <summary>
        /// Holds the command only from its creation in RunCaptureCommand until that method's
        /// finally block; it is null otherwise, so CancelCatalogs does nothing outside a run.
        /// </summary>
        private ShellCommandCatalog newcmd;

        /// <summary>
        /// Disk-based capturer: spInfo stays null, so RunCaptureCommand takes the disk branch.
        /// </summary>
        public CatalogCapturer(VDDKDiskMountInfo diskInfo, string workingDirectory, IAdapterFactory adapterFactory, string pathTokenFiltersFilePath)
        {
            this.diskInfo = diskInfo;
            this.workingDirectory = workingDirectory;
            this.adapterFactory = adapterFactory;
            this.pathTokenFiltersFilePath = pathTokenFiltersFilePath;
        }
        /// <summary>
        /// Save-point capturer: diskInfo stays null, so RunCaptureCommand takes the save-point
        /// branch and dereferences spInfo there.
        /// </summary>
        public CatalogCapturer(SavePointInfo spInfo, string workingDirectory, IAdapterFactory adapterFactory, string pathTokenFiltersFilePath)
        {
            this.spInfo = spInfo;
            this.workingDirectory = workingDirectory;
            this.adapterFactory = adapterFactory;
            this.pathTokenFiltersFilePath = pathTokenFiltersFilePath;
        }

        /// <summary>
        /// Returns null only when an exception escapes RunCaptureCommand, such as a thread abort or
        /// a failure in its finally block, so callers must handle null as well as Failure results.
        /// </summary>
        public List<CatalogCommandResult> CaptureCatalogs()
        {
            Logger.Get().EnterMethod("CatalogCaptured");
            try
            {
                return RunCaptureCommand();
            }
            catch(System.Threading.ThreadAbortException te)
            {
                // A ThreadAbortException is raised again automatically at the end of this catch
                // block, so returning null does not stop the abort from propagating.
                Logger.Get().WriteDebug("ThreadAbort occurred while cataloging");
                Logger.Get().WriteError(te);
                return null;
            }
            catch(Exception e)
            {
                Logger.Get().WriteError("CatC exception:{0}",e.Message); 
                Logger.Get().WriteError(e);
                return null;
            }
            finally
            {
                Logger.Get().LeaveMethod("CatalogCaptured");
            }
        }

        public void CancelCatalogs()
        {
            // newcmd is null before the first run and after each run finishes, so this only
            // cancels a command that is being built or executed.
            if (newcmd != null) newcmd.Cancel();
        }

        protected virtual List<CatalogCommandResult> RunCaptureCommand()
        {
            Logger.Get().EnterMethod("CaptureDiskToFile");
            try
            {
                using (ICommandAdapter adapter = adapterFactory.CreateInstance())
                {
                    // diskInfo takes priority; when it is null, the save-point path is used and
                    // spInfo must be non-null.
                    if (diskInfo != null)
                    {
                        {
                            // The folder name embeds DateTime.Now.ToFileTime(), a count of
                            // 100-nanosecond ticks, so repeated runs in the same working directory
                            // normally get separate folders.
                            newcmd = new ShellCommandCatalog()
                            {
                                FilterFile = this.pathTokenFiltersFilePath,
                                OutputFolder = $"{this.workingDirectory}\\CatalogData-{DateTime.Now.ToFileTime()}",
                                TargetDevicePath = diskInfo.TargetPath,
                            };
                        }
                        // Passes the mount settings built by the disk info, such as credentials,
                        // library paths and the optional scan list, to the command.
                        newcmd.EnvironmentVariables.AddRange(diskInfo.EnvironmentVariables);
                    }
                    else
                    {
                        { 
                            newcmd = new ShellCommandCatalog()
                            {
                                FilterFile=this.pathTokenFiltersFilePath,
                                OutputFolder= $"{this.workingDirectory}\\CatalogData-{DateTime.Now.ToFileTime()}",
                                RelativePath=spInfo.RelativePath,
                                RepoLocation=spInfo.RepoLocation,
                                StubFileUUID=spInfo.StubFileUUID
                            };

                        }
                        newcmd.EnvironmentVariables.AddRange(spInfo.EnvironmentVariables);
                    }
                    Logger.Get().WriteDebug("Executing CommandCatalogCapture");
                    // The as-cast yields null if Execute returns anything other than a
                    // List<CatalogCommandResult>, and that null is returned unchanged.
                    List<CatalogCommandResult> result = adapter.Execute(newcmd) as List<CatalogCommandResult>;
                    Logger.Get().WriteObject("CommandCatalogCapture returned", result, true);
                    return result;
                }
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("CatCR exception:{0}", e.Message);
                Logger.Get().WriteError(e);
                // Failure here is reported as a one-element list with a Failure status and a
                // localized message, not as null.
                return new List<CatalogCommandResult>()
                        { new CatalogCommandResult{ Status=CatalogCommandResult.StatusType.Failure,
                                                    Message=string.Format(ixleVanExternalsCommonStrings.Catalogcommandfailed0, e.Message )} };
            }
            finally
            {
                // This runs on success and failure alike, so a CancelCatalogs call after the run
                // finds null and does nothing.
                newcmd?.Dispose();
                newcmd = null;
                Logger.Get().LeaveMethod("CaptureDiskToFile");
            }
        }
    }
}
