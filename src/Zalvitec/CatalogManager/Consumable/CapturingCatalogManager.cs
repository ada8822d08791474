/*
 * Wraps a generated remote catalog service proxy behind ICatalogManager, adding local catalog
 * capture and a shared availability flag. A save first asks the capturer factory for a capturer on
 * a disk mount or save point and runs the capture. It then sends each successful partition's
 * output file to the service and collects one SaveResult per partition. Every public operation
 * runs through SafeProxyCallWrapper, which returns the caller's error result instead of throwing
 * and returns at once while RemoteServiceAvailable is false. That flag is cleared by an
 * EndpointNotFoundException and, when a watchdog is given, set and cleared by its ConnectionAlive
 * and ConnectionLost events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.CatalogManager.Consumable.Capture;
using Zalvitec.CatalogManager.Consumable.Results;
using Zalvitec.Logging;
using Zalvitec.ixleVanExternals.Localization.Properties;

namespace Zalvitec.CatalogManager.Consumable
{
    class CapturingCatalogManager : ICatalogManager, IDisposable
    {
        #region Fields

        /// <summary>
        /// Returned as the only element when a capture run yields no list at all; -1 sits in the
        /// partition slot, as in the other error results built in this class.
        /// </summary>
        public static SaveResult CompleteSaveFailureResult = 
            new SaveResult(-1, "Capturing catalogs failed;  see logs for more information");

        /// <summary>
        /// Generated proxy; every remote call in this class goes through it inside
        /// SafeProxyCallWrapper.
        /// </summary>
        private readonly Zalvitec.CatalogManager.Consumable.Generated.ICatalogManager serviceProxy;
        private readonly ICatalogCapturerFactory capturerFactory;
        /// <summary>
        /// Null when built with the two-argument constructor; Dispose checks for this before
        /// stopping it.
        /// </summary>
        private IServiceWatchdog watchdog;

        /// <summary>
        /// Lock to synchronize access to the catalog service availability
        /// </summary>
        private readonly object serviceAvailableLock;

        /// <summary>
        /// Flag signalling to requesters wether or not the remote service is actually available
        /// </summary>
        private bool serviceAvailable;

        #endregion

        #region Properties

        /// <summary>
        /// Flag to signalling the availability of the remote service
        /// </summary>
        public bool RemoteServiceAvailable
        {
            get
            {
                return this.serviceAvailable;
            }
            protected set
            {
                lock (this.serviceAvailableLock)
                {
                    this.serviceAvailable = value;
                }
            }
        }

        #endregion

        #region Construction
        public CapturingCatalogManager(Zalvitec.CatalogManager.Consumable.Generated.ICatalogManager serviceProxy, ICatalogCapturerFactory captureFactory)
        {
            this.serviceProxy = serviceProxy;
            this.capturerFactory = captureFactory;
            // The lock must exist before the next line, because the RemoteServiceAvailable setter
            // locks on it.
            this.serviceAvailableLock = new object();
            // Starts as available, so calls are attempted until a failure or a watchdog event
            // clears the flag.
            this.RemoteServiceAvailable = true;
        }

        /// <summary>
        /// The chained constructor has already created the lock and set the flag, so the handlers
        /// attached here can run as soon as the watchdog starts.
        /// </summary>
        public CapturingCatalogManager(Zalvitec.CatalogManager.Consumable.Generated.ICatalogManager serviceProxy, ICatalogCapturerFactory captureFactory, IServiceWatchdog watchdog)
            :this(serviceProxy, captureFactory)
        {
            this.watchdog = watchdog;

            this.watchdog.ConnectionLost += (sender, e) => { this.RemoteServiceAvailable = false; };
            this.watchdog.ConnectionAlive += (sender, e) => { this.RemoteServiceAvailable = true; };

            // Started only after both handlers are attached, so no ConnectionLost or
            // ConnectionAlive event is raised before anyone listens.
            this.watchdog.Start();
        }
        #endregion

        /// <summary>
        /// Returns one result per captured partition, or a single result with partition -1 when the
        /// capture yields null or the wrapped call fails.
        /// </summary>
        public IEnumerable<SaveResult> SaveCatalog(IEnumerable<CatalogDescriptor> descriptor, VDDKDiskMountInfo diskInfo)
        {
            // The name ties log lines to the disk's target path; EnterThread and LeaveThread must
            // be paired, which is why LeaveThread sits in the finally block.
            string catalogThreadId = string.Format("Save catalog - {0}", diskInfo.TargetPath);

            Logger.Get().EnterThread(catalogThreadId);
            Logger.Get().EnterMethod("SaveCatalog");
            
            try
            {
                // The wrapper returns a fully built List, so the finally block logs the exit only
                // after capture and upload are done.
                return this.SafeProxyCallWrapper(
                    () =>
                    {
                        var catCommandResult = CaptureCatalogs(diskInfo);
                        
                        // A null list is a failure of the whole capture, unlike a failure of one
                        // partition, which shows up as a non-success entry in the list.
                        if (catCommandResult == null) 
                            return new List<SaveResult> { CompleteSaveFailureResult };
                        
                        return this.SendCatalogsToRemoteService(descriptor, catCommandResult);
                    }, 
                    (errorMessage) =>
                    {
                        return new List<SaveResult> { new SaveResult(-1, errorMessage) };
                    });
            }
            finally
            {
                Logger.Get().LeaveMethod("SaveCatalog");
                Logger.Get().LeaveThread(catalogThreadId);
            }
        }

        /// <summary>
        /// Same flow as the disk overload, but the capturer is created from a save point and the
        /// log thread is named by its relative path.
        /// </summary>
        public IEnumerable<SaveResult> SaveCatalog(IEnumerable<CatalogDescriptor> descriptor, SavePointInfo spInfo)
        {
            string catalogThreadId = string.Format("Save Physical catalog - {0}", spInfo.RelativePath);

            Logger.Get().EnterThread(catalogThreadId);
            Logger.Get().EnterMethod("SaveCatalog");

            try
            {
                return this.SafeProxyCallWrapper(
                    () =>
                    {
                        var catCommandResult = CaptureCatalogs(spInfo);

                        if (catCommandResult == null) 
                            return new List<SaveResult> { CompleteSaveFailureResult };
                        
                        return this.SendCatalogsToRemoteService(descriptor, catCommandResult);
                    }, 
                    errorMessage =>
                    {
                        return new List<SaveResult> { new SaveResult(-1, errorMessage) };
                    });
            }
            finally
            {
                Logger.Get().LeaveMethod("SaveCatalog");
                Logger.Get().LeaveThread(catalogThreadId);
            }
        }

        /// <summary>
        /// The service's boolean only reports whether activation was queued: true gives the
        /// parameterless ActivateResult, false gives one carrying a message.
        /// </summary>
        public ActivateResult ActivateCatalog(IEnumerable<Guid> catalogCabinetIDs)
        {
            return this.SafeProxyCallWrapper(

                () => 
                    this.serviceProxy.ActivateCatalog(catalogCabinetIDs.ToArray()) ? 
                        new ActivateResult() : 
                        new ActivateResult("Catalog activation queueing failed;  see log for more information"),
                errorMessage => 
                    new ActivateResult(errorMessage)
            );
        }

        /// <summary>
        /// Same pattern as ActivateCatalog: false from the proxy means the deletion was not queued.
        /// </summary>
        public DeleteResult DeleteCatalog(IEnumerable<Guid> catalogCabinetIDs)
        {
            return this.SafeProxyCallWrapper(

                () =>
                    this.serviceProxy.DeleteCatalog(catalogCabinetIDs.ToArray()) ?
                        new DeleteResult() :
                        new DeleteResult("Catalog deletion queueing failed;  see log for more information"),
                errorString =>
                    new DeleteResult(errorString)
            );
        }

        /// <summary>
        /// If any of the three lists in criteria is null, ToArray throws ArgumentNullException and
        /// the wrapper turns its message into an error SearchResult.
        /// </summary>
        public SearchResult Search(SearchCriteria criteria)
        {
            return this.SafeProxyCallWrapper(

                () =>
                {
                    var searchCriteria = new Zalvitec.CatalogManager.Consumable.Generated.SearchCriteria
                    {
                        SearchText = criteria.SearchText,
                        EntityCabinetNames = criteria.RepositoryNames.ToArray(),
                        EntityCabinetItemNames = criteria.MachineNames.ToArray(),
                        CatalogCabinetIds = criteria.CatalogIds.ToArray()
                    };

                    var searchResults = this.serviceProxy.Search(searchCriteria);
                    // A null array from the service is a failure; an empty array gives a
                    // successful result with no items.
                    if (searchResults == null)
                    {
                        return new SearchResult("Catalog search failed;  see log for more information");   
                    }

                    var result = new SearchResult();

                    foreach (var searchResult in searchResults)
                        result.AddSearchResult(
                            new SearchResultItem(
                                searchResult.CatalogID,
                                searchResult.IsDir,
                                searchResult.DataSize,
                                searchResult.LastWriteTime,
                                searchResult.EntityCabinetName,
                                searchResult.EntityCabinetItemName,
                                searchResult.FileFolderName,
                                searchResult.FileFolderPath
                            )
                        );

                    return result;
                },
                errorString =>
                    new SearchResult(errorString)
            );
        }

        public StatusResult GetCatalogStatus(IEnumerable<Guid> catalogCabinetIDs)
        {
            return this.SafeProxyCallWrapper(

                () =>
                {
                    var catalogStatus = this.serviceProxy.GetCatlogStatus(catalogCabinetIDs.ToArray());
                    
                    // Null from the service is a failure; an empty dictionary gives a successful
                    // result with no entries.
                    if (catalogStatus == null)
                    {
                        return new StatusResult(("Catalog status check failed;  see the log for more information"));
                    }

                    var result = new StatusResult();
                    // Keys come from a dictionary, so each cabinet ID is added at most once.
                    foreach (Guid cabinetId in catalogStatus.Keys)
                    {
                        result.Status.Add(cabinetId, catalogStatus[cabinetId]);
                    }

                    return result;
                        
                },
                errorMessage =>
                    new StatusResult(errorMessage)
            );
        }

        public QueueContentResult QueueContent()
        {
            return this.SafeProxyCallWrapper(

                () =>
                {
                    // Unlike Search and GetCatalogStatus, there is no null check: the service's
                    // return value is handed to the result as is.
                    return new QueueContentResult(this.serviceProxy.GetServiceQueueContent());
                },
                errorMessage =>
                {
                    return new QueueContentResult(errorMessage);
                }
            );
        }

        /// <summary>
        /// Asks the factory for an existing capturer for the path rather than creating one, and
        /// null means nothing to cancel. Because this runs inside the wrapper, the cancel is
        /// skipped while RemoteServiceAvailable is false, and any exception is logged and not
        /// rethrown.
        /// </summary>
        public void CancelCatalog(string targetPath)
        {
            this.SafeProxyCallWrapper(

                () =>
                {
                    var capturer = this.capturerFactory.GetCatalogCapture(targetPath);
                    if (capturer != null)
                    {
                        ((CatalogCapturer)capturer).CancelCatalogs();
                    }
                    // The wrapper needs a result type; both branches return null because the
                    // caller ignores the result.
                    return (IEnumerable<SaveResult>)null;
                },
                errorMessage =>
                {
                    return (IEnumerable<SaveResult>)null;
                }
            );
        }

        /// <summary>
        /// Only the watchdog is released here; with no watchdog this method does nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.watchdog == null)
            {
                return;
            }

            this.watchdog.Stop();
            this.watchdog.Dispose();
        }

        /// <summary>
        /// Copies only the cabinet IDs; CatalogID, file name and volume letter keep their default
        /// values.
        /// </summary>
        protected virtual Zalvitec.CatalogManager.Consumable.Generated.CatalogDescriptor TranslateToProxyObject(CatalogDescriptor descriptor)
        {
            return new Zalvitec.CatalogManager.Consumable.Generated.CatalogDescriptor
            {
                CatalogCabinetIDs = descriptor.CatalogCabinetIds
            };
        }

        #region Utility Methods

        /// <summary>
        /// Runs a proxy call and turns any exception into the caller's error result. For example,
        /// an EndpointNotFoundException is logged, sets RemoteServiceAvailable to false and returns
        /// the not-available message. Every later call then returns that message at once, without
        /// touching the proxy, until something sets the flag back to true.
        /// </summary>
        protected virtual TResult SafeProxyCallWrapper<TResult>(Func<TResult> proxyCall, Func<string, TResult> errorResult)
        {
            if (!this.RemoteServiceAvailable)
            {
                Logger.Get().WriteWarning("Safe proxy call wrapper returning immediately because the remote service is not available");
                return errorResult.Invoke(ixleVanExternalsCommonStrings.CatalogServiceNotAvailable);
            }
            
            try
            {
                return proxyCall.Invoke();
            }
            catch (System.ServiceModel.EndpointNotFoundException endpointNotFoundException)
            {
                Logger.Get().WriteError(endpointNotFoundException);
                // Only this exception type marks the service down; any other exception leaves the
                // flag unchanged and returns its own message.
                this.RemoteServiceAvailable = false;
                return errorResult.Invoke(ixleVanExternalsCommonStrings.CatalogServiceNotAvailable);
            }
            catch(Exception e)
            {
                Logger.Get().WriteError(e);
                return errorResult.Invoke(e.Message);
            }
        }

        /// <summary>
        /// Calls to the underlying CatalogCapturer
        /// </summary>
        private List<CatalogCommandResult> CaptureCatalogs(VDDKDiskMountInfo diskInfo)
        {
            // A new capturer is made for each call; the list it returns, possibly null, is passed
            // back unchanged.
            var catalogCapturer = this.capturerFactory.CreateCatalogCapturer(diskInfo);

            var result = catalogCapturer.CaptureCatalogs();
            
            return result;
        }

        private List<CatalogCommandResult> CaptureCatalogs(SavePointInfo spInfo)
        {
            var catalogCapturer = this.capturerFactory.CreateCatalogCapturer(spInfo);

            var result = catalogCapturer.CaptureCatalogs();

            return result;
        }

        /// <summary>
        /// Calls out to the Catalog service, writing each of the captures out as structured data for printing and searching
        /// </summary>
        private IEnumerable<SaveResult> SendCatalogsToRemoteService(IEnumerable<CatalogDescriptor> descriptors, List<CatalogCommandResult> captures)
        {
            var saveResults = new List<SaveResult>();

            foreach (var catCommandResult in captures)
            {
                // SingleOrDefault gives null when no descriptor has this partition index and
                // throws when two do. That exception is raised outside the inner try, so it ends
                // the whole save through the wrapper with one error result.
                var descriptor = descriptors.Where(x => x.PartitionIndex == catCommandResult.Partition).SingleOrDefault();

                // A partition whose capture failed is reported with the capturer's message and is
                // not sent to the service.
                if (catCommandResult.Status != CatalogCommandResult.StatusType.Success)
                {
                    saveResults.Add(new SaveResult(catCommandResult.Partition, catCommandResult.Message));
                }
                else
                {
                    // A new CatalogID is generated locally for each successful partition and
                    // returned in its SaveResult; the service response is only logged. Example:
                    // captures for partitions 0 and 1, with a descriptor only for 1, send two
                    // saves, and the save for 0 carries no cabinet IDs.
                    var serviceDescriptor = new Zalvitec.CatalogManager.Consumable.Generated.CatalogDescriptor { CatalogID = Guid.NewGuid() };

                    if (descriptor != null)
                    {
                        serviceDescriptor.CatalogCabinetIDs = descriptor.CatalogCabinetIds;
                    }

                    // Catching here records a failed upload for this partition while the remaining
                    // partitions are still sent.
                    try
                    {
                        var inputFile = catCommandResult.OutputFile;
                        Logger.Get().WriteDebug("Calling catalog service");
                        var response = this.serviceProxy.SaveCatalog(serviceDescriptor, inputFile);
                        Logger.Get().WatchObject("ProxyResponse", response);

                        saveResults.Add(new SaveResult(catCommandResult.Partition, serviceDescriptor.CatalogID));
                    }
                    catch (Exception e)
                    {
                        saveResults.Add(new SaveResult(catCommandResult.Partition, e.Message));
                    }
                }
            }

            return saveResults;
        }

        #endregion
    }
}
