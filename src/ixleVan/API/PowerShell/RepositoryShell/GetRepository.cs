/*
 * Implements Get-Repository. It writes either one repository looked up by GUID, or every
 * repository of a chosen type fetched from the vAPI host client. Each input record creates a
 * client through VAPIHostClientFactory and calls Dispose in the finally block, so no client is
 * kept between records. Argument problems become InvalidArgument error records and any other
 * failure becomes an InvalidResult record. Errors are written instead of thrown, so the pipeline
 * keeps going.
 */
namespace ixleVan.API.PowerShell.RepositoryShell
{
    using System;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.Properties;
    using ixleVan.API.PowerShell.vAPIService;
    using RepositoryType = ixleVan.API.Types.Storage.RepositoryType;

    /// <summary>
    /// Get repositories from vAPIHost.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "Repository", SupportsShouldProcess = true)]
    public class GetRepository : Cmdlet
    {
        /// <summary>
        /// Backing field for Id. Null means no Id was bound, which selects the type-filtered
        /// listing path below.
        /// </summary>
        private string id;

        /// <summary>
        /// Gets or sets Repository Type.
        /// </summary>
        [Parameter(Position = 0, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Repository type: CIFS, SFTP,FTP, NFS, NVSD, DDB or All")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets Repository Id.
        /// </summary>
        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The Repository Id to Retrieve information for.")]
        public string Id
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

        /// <summary>
        ///  Process commandlet
        /// </summary>
        /// <remarks>
        ///  ProcessRecord is called once for each input record that is received by the cmdlet.
        /// </remarks>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetRepository::ProcessRecord");

                // Id and Type select different lookups, so giving both is rejected before any
                // client is created. An empty Type counts as not given, so an Id with Type ""
                // still takes the Id path.
                if (this.Id != null && !string.IsNullOrEmpty(this.Type))
                {
                    throw new ArgumentException(Error.INCOMPATIBLE_PARAMETERS());
                }

                IVAPIHost client = VAPIHostClientFactory.Create();

                if (this.Id != null)
                {
                    // The Id string must parse as a GUID. A malformed value throws
                    // FormatException, which is not an ArgumentException, so the general catch
                    // reports it as InvalidResult.
                    Repository repository = client.GetRepositoryById(new System.Guid(this.Id));

                    // Publish the result
                    this.WriteObject(repository);
                }
                else
                {
                    RepositoryType repTypeEnum = RepositoryType.ALL;
                    // An omitted Type means all types. Assigning "ALL" here also means ToUpper is
                    // never called on null.
                    if (this.Type == null)
                    {
                        this.Type = "ALL";
                    }

                    // Upper-casing makes the match case-insensitive: "nfs" becomes "NFS" and maps
                    // to RepositoryType.NFS. An empty string or an unknown name such as "S3"
                    // reaches the default branch and is reported as InvalidArgument.
                    switch (this.Type.ToUpper())
                    {
                        case "CIFS":
                            {
                                repTypeEnum = RepositoryType.CIFS;
                                break;
                            }

                        case "SFTP":
                            {
                                repTypeEnum = RepositoryType.SFTP;
                                break;
                            }

                        case "FTP":
                            {
                                repTypeEnum = RepositoryType.FTP;
                                break;
                            }

                        case "NFS":
                            {
                                repTypeEnum = RepositoryType.NFS;
                                break;
                            }

                        case "NVSD":
                            {
                                repTypeEnum = RepositoryType.NVSD;
                                break;
                            }

                        case "DDB":
                            {
                                repTypeEnum = RepositoryType.DDB;
                                break;
                            }

                        case "ALL":
                            {
                                repTypeEnum = RepositoryType.ALL;
                                break;
                            }

                        default:
                            {
                                throw new ArgumentException(
                                    "Specified type is not supported.  Valid types are CIFS, SFTP, FTP, NFS, NVSD, DDB or ALL");
                            }
                    }

                    PSLogger.Instance.Logger.WriteDebug("Issuing GetRepositories Call.");
                    // The type filter is applied by the host call. Each returned repository is
                    // then written as a separate pipeline object so downstream commands receive
                    // them one at a time.
                    Repository[] repositoryList = client.GetRepositories(repTypeEnum);

                    // publish the result values
                    foreach (Repository repository in repositoryList)
                    {
                        this.WriteObject(repository, true);
                    }                    
                }
            }
            catch (ArgumentException argumentException)
            {
                PSLogger.Instance.Logger.WriteDebug(argumentException.Message);
                this.WriteError(
                    new System.Management.Automation.ErrorRecord(
                        argumentException, "0", ErrorCategory.InvalidArgument, this));
            }
            catch (Exception exception)
            {
                PSLogger.Instance.Logger.WriteDebug(exception.Message);
                this.WriteError(
                    new System.Management.Automation.ErrorRecord(
                        exception, "1", ErrorCategory.InvalidResult, this));
            }
            finally
            {
                // Dispose runs on every exit path, including when the Id/Type check throws before
                // Create has been called.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetRepository::ProcessRecord");
            }
        }
    }
}
