/*
 * Implements Get-VMDKVolume, which mounts a save-point VMDK through the FLR service and writes the
 * volumes found on it. It first finds the disk's folder in the supplied manifest, then gets the
 * repository path and an environment string from the vAPI host. Any DDB_LIBDIR entry in that
 * string is moved onto this process's PATH, and the optional password is checked against the
 * remaining string. Only when the host confirms the save point is reachable does it call Mount,
 * then GetVolumes with the same VMDK ID. NVSD repositories are refused before any of this with an
 * InvalidType error.
 */
namespace ixleVan.API.PowerShell.RepositoryShell
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.Properties;
    using ixleVan.API.PowerShell.vAPIService;
    using Zalvitec.ixleVan.FLR;
    using FileMapEntryLine = ixleVan.API.Services.RepositoryService.FileMapEntryLine;
    using ManifestFile = ixleVan.API.Services.RepositoryService.ManifestFile;
    using RepositoryType = ixleVan.API.Types.Storage.RepositoryType;

    /// <summary>
    /// Get the Volumes from VMDK file.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "VMDKVolume", SupportsShouldProcess = true)]
    public class GetVolume : Cmdlet
    {
        /// <summary>
        /// Gets or sets VmdkID.
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The savepoint VMDK ID")]
        [ValidateNotNullOrEmpty]
        public string VmdkID { get; set; }

        /// <summary>
        /// Gets or sets Repository.
        /// </summary>
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The repository that contains the savepoint")]
        [ValidateNotNullOrEmpty]
        public Repository Repository { get; set; }

        /// <summary>
        /// Gets or sets RepositoryPassword.
        /// </summary>
        [Parameter(Position = 2, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The password to the repository")]
        [ValidateNotNullOrEmpty]
        public string RepositoryPassword { get; set; }

        /// <summary>
        /// Gets or sets SavepointManifest.
        /// </summary>
        [Parameter(Position = 3, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The savepoint manifest")]
        [ValidateNotNullOrEmpty]
        public ManifestFile SavepointManifest { get; set; }

        /// <summary>
        ///  Process commandlet
        /// </summary>         
        /// <remarks>
        ///  ProcessRecord is called once for each input record that is received by the cmdlet.
        /// </remarks>    
        protected override void ProcessRecord()
        {
            // Check for NVSD repository
            if (this.Repository.RepositoryType != RepositoryType.NVSD)
            {
                // Only non-NVSD repositories reach this block. Any exception here, including one
                // from the manifest lookup, becomes an InvalidResult error record.
                try
                {
                    PSLogger.Instance.Logger.EnterMethod("GetVolume::ProcessRecord");
                    PSLogger.Instance.Logger.WriteDebug("UUID = " + this.VmdkID);

                    // Takes the first manifest entry whose DestinationFileUUID equals VmdkID. If
                    // nothing matches, file is null, the next line throws NullReferenceException,
                    // and the catch reports it.
                    FileMapEntryLine file = this.SavepointManifest.FileMaps.Where(mapentry => mapentry.DestinationFileUUID == this.VmdkID).ElementAtOrDefault(0);
                    // Keeps the folder part of the relative path: "vm01/disk-1.vmdk" gives "vm01".
                    // A path with no '/' makes LastIndexOf return -1, and Substring then throws.
                    string vmpath = file.RelativeFilePath.Substring(0, file.RelativeFilePath.LastIndexOf('/'));

                    PSLogger.Instance.Logger.WriteDebug("File path = " + vmpath);

                    // API calls
                    var rep = VAPIHostClientFactory.Create();
                    var repoString = rep.GetRepositoryRelativePath(this.Repository);

                    string environmentVariables = rep.GetRepositoryEnvironmentVariables(this.Repository);

                    /* Handle soon to be renamed DDB libdir parameter. */
                    string[] token = environmentVariables.Split(' ');
                    // Rebuilt from the space-separated tokens with every DDB_LIBDIR token left
                    // out.
                    string cleanEnv = string.Empty;

                    for (int i = 0; i < token.Length; i++)
                    {
                        // For a token such as DDB_LIBDIR=C:\ddb, the text after the first '=' is
                        // put in front of PATH for this process only, giving "C:\ddb;" followed by
                        // the expanded old PATH.
                        if (token[i].StartsWith("DDB_LIBDIR"))
                        {
                            // Set ddb_plugin library to PATH.
                            System.Environment.SetEnvironmentVariable(
                                    "PATH",
                                    System.Environment.ExpandEnvironmentVariables(
                                        token[i].Substring(token[i].IndexOf("=") + 1) + ";%PATH%"),
                                    System.EnvironmentVariableTarget.Process);
                        }
                        else
                        {
                            // Every other token is kept and followed by a space, so the rebuilt
                            // string ends in a space.
                            cleanEnv += token[i] + " ";
                        }
                    }

                    // Remove the DDB library from the environment, since ddb.dll is incapable of lookup here.
                    environmentVariables = cleanEnv;

                    PSLogger.Instance.Logger.WriteDebug(string.Format("repoString = {0}", repoString));
                    PSLogger.Instance.Logger.WriteDebug("environmentVariables retrieved");

                    // validate repository password
                    if (!(string.IsNullOrEmpty(this.RepositoryPassword) || environmentVariables.IndexOf(this.RepositoryPassword, System.StringComparison.Ordinal) >= 0))
                    {
                        string message = "Repository password is not valid";
                        PSLogger.Instance.Logger.WriteDebug(message);
                        this.WriteError(
                            new System.Management.Automation.ErrorRecord(
                                new System.Exception(message), "1", ErrorCategory.SecurityError, this));
                        // Returning here still runs the finally block, so Dispose is called and
                        // the method exit is logged.
                        return;
                    }

                    // Asks the host whether this repository's save point for the VMDK at vmpath
                    // can be reached before mounting. Both the repository Id and VmdkID must be
                    // valid GUID strings.
                    if (rep.CheckSavePoint(new System.Guid(this.Repository.Id), new System.Guid(this.VmdkID), vmpath))
                    {
                        // Mount receives the cleaned environment string, so the DDB library
                        // directory reaches it only through PATH.
                        FLRService.Instance.Service.Mount(this.VmdkID, environmentVariables, repoString, vmpath, new System.Guid(this.Repository.Id));
                        PSLogger.Instance.Logger.WriteDebug("Mount returned in powershell");

                        // Volumes are looked up by the same VmdkID the disk was mounted under.
                        List<Volume> volumeList = FLRService.Instance.Service.GetVolumes(this.VmdkID);
                        PSLogger.Instance.Logger.WriteDebug("Volumes returned in powershell");
                       
                        // publish the result values
                        foreach (Volume volume in volumeList)
                        {
                            this.WriteObject(volume, true);
                        }
                    }
                    else
                    {
                        string error = "Cannot connect to SavePoint. The savepoint directory might be archieved, moved or deleted manually or the user may not have access to it.";

                        PSLogger.Instance.Logger.WriteError(error);
                        this.WriteError(
                        new System.Management.Automation.ErrorRecord(
                            new System.Exception(error), 
                            "1", 
                            ErrorCategory.ObjectNotFound, 
                            this));
                    }
                }
                catch (System.Exception exception)
                {
                    PSLogger.Instance.Logger.WriteDebug(exception.Message);
                    this.WriteError(
                        new System.Management.Automation.ErrorRecord(
                            exception, "1", ErrorCategory.InvalidResult, this));
                }
                finally
                {
                    VAPIHostClientFactory.Dispose();
                    PSLogger.Instance.Logger.LeaveMethod("GetVolume::ProcessRecord");
                }
            }
            else
            {
                // Log the error, and set the associated message.
                string message = string.Empty;
                if (this.Repository.RepositoryType == RepositoryType.NVSD)
                {
                    message = "NVSD repository type is not supported for this operation.";
                }

                // NVSD repositories never enter the try block, so no client is created or disposed
                // on this path.
                PSLogger.Instance.Logger.WriteError(message);
                this.WriteError(
                    new System.Management.Automation.ErrorRecord(
                        new System.Exception(message), "1", ErrorCategory.InvalidType, this));
                return;
            }
        }
    }
}
