/*
 * Routes VMware VIM SOAP calls to one of four generated service proxies (Vim20, Vim25, Vim40,
 * Vim50), reached through a VimConnector's Service, Service25, Service40 and Service50 members and
 * their matching content and property-collector objects. Routing depends on the overload picked by
 * the argument types, on checks of the connector's Version string, or, for the datastore-file and
 * cancel calls, on a temporary 2.5 connector that is disposed afterwards. Managed object
 * references cross versions by copying only their type and Value fields, and most results go back
 * to callers as Vim20 references. Most wrappers log a failure with a versioned prefix and rethrow
 * it unchanged, and version-guarded overloads throw ApplicationException with the
 * ServiceVersionXX_Only messages when the connector is of another version.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Exceptions;
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim25 = Zalvitec.Vmware.Vim25;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;
using Zalvitec.Logging;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    /// <summary>
    /// This class is a facade for all Vim api calls, it will route the calls to the appropriate 
    /// underlying Api depending on the initialization of the connector object
    /// </summary>
    public class VimServiceFacade
    {
        public const string IncompatibleServiceVersionUsed = "An attempt to use Vim Version 4 on a non-version 4 host was made";
        /// <summary>
        /// These four messages are the text of the ApplicationException thrown by the
        /// version-guarded overloads below when c.Version is not the exact string they need, so
        /// callers can tell a version mismatch apart from a SOAP failure by its message.
        /// </summary>
        public const string ServiceVersion50_Only = "Used only with Vim Version 50";
        public const string ServiceVersion40_Only = "Used only with Vim Version 40";
        public const string ServiceVersion25_Only = "Used only with Vim Version 25";
        public const string ServiceVersion20_Only = "Used only with Vim Version 20";
        /// <summary>
        /// Leading text of every log line built by ServiceMethod and its versioned variants, so all
        /// failures logged by this facade share a searchable prefix.
        /// </summary>
        public const string VimServiceMethod = "Vim Service Method";

        /// <summary>
        /// Casts the supplied objectRef to a Vim20 object
        /// </summary>
        /// <param name="objRefIn"></param>
        /// <returns></returns>
        public static Vim20.ManagedObjectReference ToObjectRef20(Vim25.ManagedObjectReference objRefIn)
        {
            // Builds a fresh Vim20 reference rather than casting: the two generated types are
            // unrelated classes, so only type and Value are copied across, and a null input throws
            // NullReferenceException when objRefIn.type is read.
            Vim20.ManagedObjectReference objRefOut = new Zalvitec.Vmware.Vim20.ManagedObjectReference();
            objRefOut.type = objRefIn.type;
            objRefOut.Value = objRefIn.Value;

            return objRefOut;
        }

        /// <summary>
        /// Same field-by-field copy as the Vim25 overload, used to hand 4.0 task references back to
        /// callers that work in Vim20 types.
        /// </summary>
        public static Vim20.ManagedObjectReference ToObjectRef20(Vim40.ManagedObjectReference objRefIn)
        {
            Vim20.ManagedObjectReference objRefOut = new Zalvitec.Vmware.Vim20.ManagedObjectReference();
            objRefOut.type = objRefIn.type;
            objRefOut.Value = objRefIn.Value;

            return objRefOut;
        }

        /// <summary>
        /// Same copy for 5.0 references, which lets the 5.0 CreateVm, ReconfigVm and UpgradeVm
        /// paths return a Vim20 reference like the other versions.
        /// </summary>
        public static Vim20.ManagedObjectReference ToObjectRef20(Vim50.ManagedObjectReference objRefIn)
        {
            Vim20.ManagedObjectReference objRefOut = new Zalvitec.Vmware.Vim20.ManagedObjectReference();
            objRefOut.type = objRefIn.type;
            objRefOut.Value = objRefIn.Value;

            return objRefOut;
        }

        /// <summary>
        /// Builds a reference straight from its two strings with no validation; RegisterVm_Task and
        /// the firewall methods use it to address fixed server objects by name.
        /// </summary>
        public static Vim20.ManagedObjectReference GetObjectRef20(string type, string value)
        {

            Vim20.ManagedObjectReference objRefOut = new Vim20.ManagedObjectReference();

            objRefOut.type = type;
            objRefOut.Value = value;

            return objRefOut;
        }

        /// <summary>
        /// 2.5 counterpart of GetObjectRef20; GetVersionedObjectRef selects it when the connector
        /// reports "2.5".
        /// </summary>
        public static Vim25.ManagedObjectReference GetObjectRef25(string type, string value)
        {

            Vim25.ManagedObjectReference objRefOut = new Zalvitec.Vmware.Vim25.ManagedObjectReference();

            objRefOut.type = type;
            objRefOut.Value = value;

            return objRefOut;
        }

        /// <summary>
        /// 4.0 counterpart of GetObjectRef20, selected by GetVersionedObjectRef for a "4.0"
        /// connector.
        /// </summary>
        public static Vim40.ManagedObjectReference GetObjectRef40(string type, string value)
        {
            Vim40.ManagedObjectReference objRefOut = new Zalvitec.Vmware.Vim40.ManagedObjectReference();

            objRefOut.type = type;
            objRefOut.Value = value;

            return objRefOut;
        }

        /// <summary>
        /// 5.0 counterpart of GetObjectRef20, selected by GetVersionedObjectRef for a "5.0"
        /// connector.
        /// </summary>
        public static Vim50.ManagedObjectReference GetObjectRef50(string type, string value)
        {
            Vim50.ManagedObjectReference objRefOut = new Zalvitec.Vmware.Vim50.ManagedObjectReference();

            objRefOut.type = type;
            objRefOut.Value = value;

            return objRefOut;
        }

        /// <summary>
        /// Turns a Vim20 reference into the 2.5 type expected by Service25 calls; the
        /// datastore-file, CancelTask, CreateVm, ReconfigVm and UpgradeVm paths use it before
        /// calling a 2.5 proxy.
        /// </summary>
        public static Vim25.ManagedObjectReference ToObjectRef25(Vim20.ManagedObjectReference objRefIn)
        {
            Vim25.ManagedObjectReference objRefOut;

            objRefOut = new Zalvitec.Vmware.Vim25.ManagedObjectReference();

            objRefOut.type = objRefIn.type;
            objRefOut.Value = objRefIn.Value;

            return objRefOut;
        }

        /// <summary>
        /// Turns a Vim20 reference into the 4.0 type before a Service40 call, for callers that keep
        /// their references as Vim20.
        /// </summary>
        public static Vim40.ManagedObjectReference ToObjectRef40(Vim20.ManagedObjectReference objRefIn)
        {
            Vim40.ManagedObjectReference objRefOut;

            objRefOut = new Vim40.ManagedObjectReference();

            objRefOut.type = objRefIn.type;
            objRefOut.Value = objRefIn.Value;

            return objRefOut;
        }

        /// <summary>
        /// Turns a Vim20 reference into the 5.0 type for Service50 calls; as with the other
        /// converters, a null argument throws NullReferenceException rather than returning null.
        /// </summary>
        public static Vim50.ManagedObjectReference ToObjectRef50(Vim20.ManagedObjectReference objRefIn)
        {
            Vim50.ManagedObjectReference objRefOut;

            objRefOut = new Zalvitec.Vmware.Vim50.ManagedObjectReference();

            objRefOut.type = objRefIn.type;
            objRefOut.Value = objRefIn.Value;

            return objRefOut;
        }

        /// <summary>
        /// Casts the supplied ManagedObjectReference to a Vim20, Vim25, Vim40 or Vim50 object
        /// </summary>
        /// <param name="objRef"></param>
        /// <returns></returns>
        public static object ToVersionedObjectRef(VimConnector c, Vim20.ManagedObjectReference objRef)
        {
            // retVal stays null when c.Version matches none of the four exact strings, so a
            // version such as "4.1" gives null and callers must check before casting the object to
            // a versioned type.
            object retVal = null;
            switch (c.Version)
            {
                case "5.0":
                    retVal = ToObjectRef50(objRef);
                    break;

                case "4.0":
                    retVal = ToObjectRef40(objRef);
                    break;

                case "2.5":
                    retVal = ToObjectRef25(objRef);
                    break;

                case "2.0":
                    // For a 2.0 connector the same instance is returned rather than a copy, so
                    // changes to the result also change the caller's objRef.
                    retVal = objRef;
                    break;
            }

            return retVal;
        }

        public static object GetVersionedObjectRef(VimConnector c, string type, string value)
        {
            // Same switch as ToVersionedObjectRef but built from raw strings; for example
            // c.Version "4.0" with ("VirtualMachine", "vm-12") gives a Vim40 reference, and an
            // unrecognised version gives null.
            object retVal = null;
            switch (c.Version)
            {
                case "5.0":
                    retVal = GetObjectRef50(type, value);
                    break;

                case "4.0":
                    retVal = GetObjectRef40(type, value);
                    break;

                case "2.5":
                    retVal = GetObjectRef25(type, value);
                    break;

                case "2.0":
                    retVal = GetObjectRef20(type, value);
                    break;
            }

            return retVal;
        }

        private static string ServiceMethod50(string methodName)
        {
            // For example ServiceMethod50("CreateFilter") gives "Vim Service Method 5.0
            // CreateFilter ", and callers append the exception text after the trailing space.
            return ServiceMethod("5.0 " + methodName);
        }

        private static string ServiceMethod40(string methodName)
        {
            return ServiceMethod("4.0 " + methodName);
        }

        private static string ServiceMethod25(string methodName)
        {
            return ServiceMethod("2.5 " + methodName);
        }

        private static string ServiceMethod20(string methodName)
        {
            return ServiceMethod("2.0 " + methodName);
        }

        private static string ServiceMethod(string methodName)
        {
            // Every prefix ends with a space so that the exception text appended by callers is
            // separated from the method name.
            return VimServiceMethod + " " + methodName + " ";
        }

        /// <summary>
        /// Moves or rename a file or directory on the datastore.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="srcName">Specifies the datastore path of the existing file or directory.eg [vmx-11] vm/
        /// or [vmx-15] vm/84f2f5f73cca4fe498d4bff49603bcfe.vmdk</param>
        /// <param name="srcDatacenter">Specifies the datacenter that contains src file or directory to be moved.
        /// This will be hostdevDc for 'ServerType.LinuxHost'</param>
        /// <param name="dstName">Specifies the new name for the existing file or directory. eg [vmx-06] vm/</param>
        /// <param name="dstDatacenter">Specifies the datacenter where the moved file or directory will be present in datastore. 
        /// This will be hostdevDc for 'ServerType.LinuxHost'</param>
        /// <param name="force">Overwrite the already existing files on the source datastore onto destination datastore.</param>
        /// <returns></returns>
        public static Vim20.ManagedObjectReference MoveDatastoreFile_Task(VimConnector c,
                                                                          string srcName,
                                                                          Vim20.ManagedObjectReference srcDatacenter,
                                                                          string dstName,
                                                                          Vim20.ManagedObjectReference dstDatacenter,
                                                                          bool force)
        {
            // mor is never given an initial value; the compiler accepts this because the try block
            // either assigns it or the catch rethrows, so the return is only reached after a
            // successful call.
            Vim20.ManagedObjectReference mor;
            bool cleanVimConnector = false;

            VimConnector fileManagerConnector;

            Vim25.ManagedObjectReference dcMor25 = null;

            // The file-manager call is always made through the 2.5 proxy; c is reused only when it
            // is already a 2.5 connector, otherwise a second connector is opened from the same
            // ConnectionInfo and marked for disposal.
            if (c.Version == "2.5")
            {
                fileManagerConnector = c;
            }
            else
            {
                fileManagerConnector = new VimConnector(c.ConnectionInfo, "2.5");
                cleanVimConnector = true;
            }

            try
            {
                Vim25.ManagedObjectReference srcDcMOR25;

                // A missing source datacenter is replaced by a Datacenter reference with the value
                // "ha-datacenter", so callers may pass null for the source.
                if (srcDatacenter != null)
                {
                    srcDcMOR25 = ToObjectRef25(srcDatacenter);
                }
                else
                {
                    srcDcMOR25 = new Vim25.ManagedObjectReference();

                    srcDcMOR25.type = "Datacenter";
                    srcDcMOR25.Value = "ha-datacenter";
                }

                // The destination datacenter has no default: when dstDatacenter is null, dcMor25
                // stays null and is sent as null.
                if (dstDatacenter != null)
                {
                    dcMor25 = ToObjectRef25(dstDatacenter);
                }

                // The file manager comes from the 2.5 connector's content, not from c, so it
                // matches the proxy used for the call; the final argument is always true whatever
                // value force has.
                Vim25.ManagedObjectReference task = fileManagerConnector.Service25.MoveDatastoreFile_Task(
                    fileManagerConnector.Content25.fileManager,
                                                                                   srcName,
                                                                                   srcDcMOR25,
                                                                                   dstName,
                                                                                   dcMor25,
                                                                                   force,
                                                                                   true);

                // The 2.5 task reference is copied back into the Vim20 type, so callers always get
                // a Vim20 reference whatever version c has.
                mor = ToObjectRef20(task);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(ServiceMethod40("MoveDatastoreFile_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
            finally
            {
                // Only a connector opened by this method is disposed; the caller's c is never
                // disposed. Because this is in finally, the temporary connector is released on
                // both the success path and the rethrow path.
                if (cleanVimConnector && fileManagerConnector != null)
                {
                    fileManagerConnector.Dispose();
                }
            }
            return mor;
        }

        public static void MakeDirectory(VimConnector c,
                                                                     string name,
                                                                     Vim40.ManagedObjectReference datacenter,
                                                                     bool createParentDirectories)
        {
            try
            {
                // Goes directly to the 4.0 proxy and the 4.0 file manager without checking
                // c.Version, so c must already expose a working Service40 and Content40; the final
                // true is passed unconditionally.
                c.Service40.MakeDirectory(c.Content40.fileManager, name, datacenter, createParentDirectories, true);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(ServiceMethod("MakeDirectory") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        /// <summary>
        /// Copies a file on the datastore
        /// </summary>
        /// <param name="c"></param>
        /// <param name="srcName">Specifies the datastore path of the source file that should be copied.eg[vmx-07] vm/vm-persistent.prop </param>
        /// <param name="srcDatacenter">Specifies the datacenter that contains the src file to be copied.
        /// This will be hostdevDc for 'ServerType.LinuxHost'</param>
        /// <param name="dstName">Specifies the datastore path of the destination file that is being copied to.eg[vmx-11] vm/vm-persistent.prop</param>
        /// <param name="dstDatacenter">Specifies the datacenter that the file is being copied 
        /// to. This will be hostdevDc for 'ServerType.LinuxHost'</param>
        /// <param name="force">Overwrite the already existing file on the destination datastore.</param>
        /// <returns></returns>
        public static Vim20.ManagedObjectReference CopyDatastoreFile_Task(VimConnector c,
                                                                          string srcName,
                                                                          Vim20.ManagedObjectReference srcDatacenter,
                                                                          string dstName,
                                                                          Vim20.ManagedObjectReference dstDatacenter,
                                                                          bool force)
        {
            Vim20.ManagedObjectReference mor = null;
            VimConnector fileManagerConnector = null;
            bool cleanVimConnector = false;
            Vim25.ManagedObjectReference srcDcMOR25 = null;
            Vim25.ManagedObjectReference dstDcMOR25 = null;

            // Same choice as in MoveDatastoreFile_Task, except that the version is read from
            // c.IService.Version; any other value causes a temporary 2.5 connector to be opened.
            if (c.IService.Version == "2.5")
            {
                fileManagerConnector = c;
            }
            else
            {
                fileManagerConnector = new VimConnector(c.ConnectionInfo, "2.5");
                cleanVimConnector = true;
            }

            try
            {
                // As with moves, a null source datacenter becomes the "ha-datacenter" Datacenter
                // reference, while a null destination datacenter is left null.
                if (srcDatacenter != null)
                {
                    srcDcMOR25 = ToObjectRef25(srcDatacenter);
                }
                else
                {
                    srcDcMOR25 = new Vim25.ManagedObjectReference();
                    srcDcMOR25.type = "Datacenter";
                    srcDcMOR25.Value = "ha-datacenter";
                }

                if (dstDatacenter != null)
                {
                    dstDcMOR25 = ToObjectRef25(dstDatacenter);
                }

                // Copy runs on the 2.5 proxy with the 2.5 file manager; the trailing true is
                // always sent alongside force.
                Vim25.ManagedObjectReference task = fileManagerConnector.Service25.CopyDatastoreFile_Task(
                     fileManagerConnector.Content25.fileManager,
                                                                                    srcName,
                                                                                    srcDcMOR25,
                                                                                    dstName,
                                                                                    dstDcMOR25,
                                                                                    force,
                                                                                    true);

                mor = ToObjectRef20(task);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(ServiceMethod40("CopyDatastoreFile_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
            finally
            {
                // Disposes the temporary 2.5 connector in finally, so a failed copy does not leave
                // the extra connection open after the exception is rethrown.
                if (cleanVimConnector && fileManagerConnector != null)
                {
                    fileManagerConnector.Dispose();
                }
            }
            return mor;
        }

        /// <summary>
        /// Deletes a file on the datastore
        /// </summary>
        /// <param name="c"></param>
        /// <param name="name">Specifies the datastore path of the file to be deleted.eg,[vmx-11] vm-persistent.prop</param>
        /// <param name="datacenter">Specifies the datacenter that contains the file path  
        ///  specified.This will be hostdevDc for 'ServerType.LinuxHost'</param>
        /// <returns></returns>
        public static Vim20.ManagedObjectReference DeleteDatastoreFile_Task(VimConnector c,
                                                                            string name,
                                                                            Vim20.ManagedObjectReference datacenter)
        {
            Vim20.ManagedObjectReference mor = null;
            VimConnector fileManagerConnector = null;
            bool cleanVimConnector = false;
            Vim25.ManagedObjectReference dcMOR25 = null;

            // Deleting also uses a 2.5 connector, either c itself or a temporary one opened from
            // c.ConnectionInfo when c.IService.Version is not "2.5".
            if (c.IService.Version == "2.5")
            {
                fileManagerConnector = c;
            }
            else
            {
                fileManagerConnector = new VimConnector(c.ConnectionInfo, "2.5");
                cleanVimConnector = true;
            }

            try
            {
                // Unlike moves and copies there is only one datacenter; null falls back to the
                // "ha-datacenter" Datacenter reference.
                if (datacenter != null)
                {
                    dcMOR25 = ToObjectRef25(datacenter);
                }
                else
                {
                    dcMOR25 = new Vim25.ManagedObjectReference();
                    dcMOR25.type = "Datacenter";
                    dcMOR25.Value = "ha-datacenter";
                }

                // The result is a 2.5 task reference for the delete, converted to Vim20 before the
                // method returns it.
                Vim25.ManagedObjectReference task = fileManagerConnector.Service25.DeleteDatastoreFile_Task(
                    fileManagerConnector.Content25.fileManager,
                                                                                    name,
                                                                                    dcMOR25);

                mor = ToObjectRef20(task);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(ServiceMethod40("DeleteDatastoreFile_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
            finally
            {
                // The temporary connector is released whether the delete call succeeds or throws.
                if (cleanVimConnector && fileManagerConnector != null)
                {
                    fileManagerConnector.Dispose();
                }
            }
            return mor;
        }

        /// <summary>
        /// Returns the files in the datastorePath that match the search criteria, found in the searchSpec.
        /// Only search in subdirectories of the datstorePath.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="hostDatastoreBrowserMor">The StorageMor to HostDatastoreBrowser object. </param>
        /// <param name="datastorePath">The datastore path of the top-level directory to search within.</param>
        /// <param name="searchSpec">The search criteria to match. Not specifying a search spec means to search
        /// for all files.</param>
        /// <returns></returns>
        public static Vim20.ManagedObjectReference SearchDatastoreSubFolders_Task(VimConnector c,
                                                                                  Vim20.ManagedObjectReference hostDatastoreBrowserMor,
                                                                                  string datastorePath,
                                                                                  Vim20.HostDatastoreBrowserSearchSpec searchSpec)
        {
            // A direct pass-through on the 2.0 proxy with no try/catch, so any SOAP failure
            // reaches the caller without being logged here; the returned task reference is not
            // converted.
            Vim20.ManagedObjectReference mor = c.Service.SearchDatastoreSubFolders_Task(hostDatastoreBrowserMor,
                                                                                  datastorePath,
                                                                                  searchSpec
                                                                                  );
            return mor;
        }

        /// <summary>
        /// Cancel the specified task. If the task has completed, the state associated 
        /// with the task is restored to it's original state. The task is marked as 'error'.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="taskMor"></param>
        public static void CancelTask(VimConnector c, Vim20.ManagedObjectReference taskMor)
        {
            // Cancelling always goes through a 2.5 proxy, so a task reference obtained on any
            // connection is passed by its type and Value.
            VimConnector cancelTaskDiskManagerConnector = null;
            bool cleanVimConnector = false;

            // Reuses c only for a 2.5 connector; otherwise a temporary 2.5 connector is opened and
            // flagged so that finally disposes it.
            if (c.IService.Version == "2.5")
            {
                cancelTaskDiskManagerConnector = c;
            }
            else
            {
                cancelTaskDiskManagerConnector = new VimConnector(c.ConnectionInfo, "2.5");
                cleanVimConnector = true;
            }

            try
            {
                // ToObjectRef25 copies the task's type and Value, so a Vim20 task reference
                // returned by the other wrappers can be cancelled through the 2.5 proxy.
                cancelTaskDiskManagerConnector.Service25.CancelTask(ToObjectRef25(taskMor));
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(ServiceMethod40("CancelTask") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
            finally
            {
                if (cleanVimConnector && cancelTaskDiskManagerConnector != null)
                {
                    cancelTaskDiskManagerConnector.Dispose();
                }
            }
        }

        /// <summary>
        /// Destroy a VimObject
        /// </summary>
        /// <param name="c"></param>
        /// <param name="mobRef"></param>
        /// <returns></returns>
        public static Vim20.ManagedObjectReference Destroy_Task(VimConnector c, Vim20.ManagedObjectReference mobRef)
        {
            // Destroy is sent through the 2.0 proxy with no version check; the task reference is
            // returned unchanged so callers can wait on it.
            Vim20.ManagedObjectReference mor = null;

            try
            {
                Vim20.ManagedObjectReference task = c.Service.Destroy_Task(mobRef);

                mor = task;
            }
            catch (Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("DestroyTask") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }

            return mor;
        }

        /// <summary>
        /// Creates a VIM filter object for retrieving the specified data from datacenter
        /// </summary>
        /// <param name="c">pass _connector object</param>
        /// <param name="spec">PropertyFilterSpec objects to be used when creating new PropertyFilter</param>
        /// <param name="partialUpdates">indicating whether Server reports only full sets of
        /// properties specified in the FilterSpec or whether it's allowed to send a partial set in an update.</param>
        /// <returns>Returns a reference to the new PropertyFilter object</returns>
        public static Vim20.ManagedObjectReference CreateFilter(VimConnector c,
                                                                Vim20.PropertyFilterSpec spec,
                                                                bool partialUpdates)
        {
            Vim20.ManagedObjectReference mor = null;
            try
            {
                // Uses the connector's 2.0 property collector; the Vim40 and Vim50 overloads use
                // their own collectors, so the filter spec type decides which collector owns the
                // new filter.
                mor = c.Service.CreateFilter(c.PropertyCollector, spec, partialUpdates);
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("CreateFilter") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
            return mor;
        }

        /// <summary>
        /// Creates a VIM filter object for retrieving the specified data from datacenter
        /// </summary>
        /// <param name="c">pass _connector object</param>
        /// <param name="spec">PropertyFilterSpec objects to be used when creating new PropertyFilter</param>
        /// <param name="partialUpdates">indicating whether Server reports only full sets of
        /// properties specified in the FilterSpec or whether it's allowed to send a partial set in an update.</param>
        /// <returns>Returns a reference to the new PropertyFilter object</returns>
        public static Vim40.ManagedObjectReference CreateFilter(VimConnector c,
                                                                Vim40.PropertyFilterSpec spec,
                                                                bool partialUpdates)
        {
            Vim40.ManagedObjectReference mor = null;
            try
            {
                // No version check: c must already provide Service40 and PropertyCollector40. The
                // returned filter reference is a Vim40 type and must be passed to the Vim40
                // DestroyPropertyFilter overload.
                mor = c.Service40.CreateFilter(c.PropertyCollector40, spec, partialUpdates);
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("CreateFilter") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
            return mor;
        }

        /// <summary>
        /// Creates a VIM filter object for retrieving the specified data from datacenter
        /// </summary>
        /// <param name="c">pass _connector object</param>
        /// <param name="spec">PropertyFilterSpec objects to be used when creating new PropertyFilter</param>
        /// <param name="partialUpdates">indicating whether Server reports only full sets of
        /// properties specified in the FilterSpec or whether it's allowed to send a partial set in an update.</param>
        /// <returns>Returns a reference to the new PropertyFilter object</returns>
        public static Vim50.ManagedObjectReference CreateFilter(VimConnector c,
                                                                Vim50.PropertyFilterSpec spec,
                                                                bool partialUpdates)
        {
            Vim50.ManagedObjectReference mor = null;
            try
            {
                // 5.0 variant; the returned Vim50 filter reference pairs with the Vim50
                // DestroyPropertyFilter overload.
                mor = c.Service50.CreateFilter(c.PropertyCollector50, spec, partialUpdates);
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod50("CreateFilter") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
            return mor;
        }

        /// <summary>
        /// Check for updates of properties collected in PropertyCollector.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="version">This is updated after each invocation of WaitForUpdates. We can pass
        /// empty value for first time. Otherwise pass updated version number which is received in last
        /// invocation.</param>
        /// <returns> Returns updated changes in object contents since last call to WaitForUpdates.
        /// This call blocks until changes are possible, such as a result of and explicit invokation
        /// of PropertyCollector.CancelWaitForUpdates() </returns>
        public static Vim20.UpdateSet WaitForUpdates(VimConnector c, string version)
        {
            Vim20.UpdateSet changes = null;

            try
            {
                // The version check sits inside the try here, so a mismatch is itself logged with
                // the WaitForUpdates prefix before the ApplicationException is rethrown.
                if (c.Version == "2.0")
                {
                    changes = c.Service.WaitForUpdates(c.PropertyCollector, version);
                }
                else
                {
                    throw new System.ApplicationException(ServiceVersion20_Only);
                }
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("WaitForUpdates") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
            return changes;
        }

        /// <summary>
        /// Check for updates of properties collected in PropertyCollector.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="version">This is updated after each invocation of WaitForUpdates. We can pass
        /// empty value for first time. Otherwise pass updated version number which is received in last
        /// invocation.</param>
        /// <returns> Returns updated changes in object contents since last call to WaitForUpdates.
        /// This call blocks until changes are possible, such as a result of and explicit invokation
        /// of PropertyCollector.CancelWaitForUpdates() </returns>
        public static void WaitForUpdates(VimConnector c, string version, out Vim25.UpdateSet updateSet)
        {
            // The out parameter is cleared first, so a caller that catches the exception from a
            // failed or mismatched call sees null rather than an older value.
            updateSet = null;
            // Here the version check is outside the try, so a mismatch throws ApplicationException
            // without being logged, unlike the 2.0 overload.
            if(c.Version == "2.5")
            {
                try
                {
                    // Blocks on the 2.5 property collector; the version string passed in is
                    // forwarded unchanged, so callers must feed back the version from the previous
                    // UpdateSet to get only newer changes.
                    updateSet = c.Service25.WaitForUpdates(c.PropertyCollector25, version);
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError(ServiceMethod25("WaitForUpdates") + ex);
                    Logger.Get().WriteError(ex);
                    throw;
                }
            }
            else
            {
                throw new ApplicationException(ServiceVersion25_Only);
            }
        }

        /// <summary>
        /// Check for updates of properties collected in PropertyCollector.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="version">This is updated after each invocation of WaitForUpdates. We can pass
        /// empty value for first time. Otherwise pass updated version number which is received in last
        /// invocation.</param>
        /// <returns> Returns updated changes in object contents since last call to WaitForUpdates.
        /// This call blocks until changes are possible, such as a result of and explicit invokation
        /// of PropertyCollector.CancelWaitForUpdates() </returns>
        public static void WaitForUpdates(VimConnector c, string version, out Vim40.UpdateSet updateSet)
        {
            updateSet = null;
            // Only a connector reporting exactly "4.0" reaches the 4.0 collector; any other
            // version throws ApplicationException with the 4.0-only message without logging.
            if (c.Version == "4.0")
            {
                try
                {
                    updateSet = c.Service40.WaitForUpdates(c.PropertyCollector40, version);
                }
                catch (System.Exception ex)
                {
                    Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("WaitForUpdates") + ex);
                    Zalvitec.Logging.Logger.Get().WriteError(ex);
                    throw;
                }
            }
            else
            {
                throw new System.ApplicationException(ServiceVersion40_Only);
            }
        }

        /// <summary>
        /// Check for updates of properties collected in PropertyCollector.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="version">This is updated after each invocation of WaitForUpdates. We can pass
        /// empty value for first time. Otherwise pass updated version number which is received in last
        /// invocation.</param>
        /// <returns> Returns updated changes in object contents since last call to WaitForUpdates.
        /// This call blocks until changes are possible, such as a result of and explicit invokation
        /// of PropertyCollector.CancelWaitForUpdates() </returns>
        public static void WaitForUpdates(VimConnector c, string version, out Vim50.UpdateSet updateSet)
        {
            updateSet = null;
            // Only a "5.0" connector may wait on the 5.0 collector; others throw
            // ApplicationException with ServiceVersion50_Only.
            if (c.Version == "5.0")
            {
                try
                {
                    updateSet = c.Service50.WaitForUpdates(c.PropertyCollector50, version);
                }
                catch (System.Exception ex)
                {
                    Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("WaitForUpdates") + ex);
                    Zalvitec.Logging.Logger.Get().WriteError(ex);
                    throw;
                }
            }
            else
            {
                throw new System.ApplicationException(ServiceVersion50_Only);
            }
        }

        /// <summary>
        /// Destroy the instance of the PropertyFilter. Once destroyed, the filter will no longer collect and
        /// send updates.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="mobRef">reference to the PropertyFilter to be destroyed.</param>
        public static void DestroyPropertyFilter(VimConnector c, Vim20.ManagedObjectReference mobRef)
        {
            // The filter must have been created on the same version of connector: a 2.0 filter
            // reference is only accepted when c.Version is "2.0".
            if (c.Version == "2.0")
            {
                try
                {
                    c.Service.DestroyPropertyFilter(mobRef);
                }
                catch (System.Exception ex)
                {
                    Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("DestroyPropertyFilter") + ex);
                    Zalvitec.Logging.Logger.Get().WriteError(ex);
                    throw;
                }
            }
            else
            {
                throw new System.ApplicationException(ServiceVersion20_Only);
            }
        }

        /// <summary>
        /// Destroy the instance of the PropertyFilter. Once destroyed, the filter will no longer collect and
        /// send updates.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="mobRef">reference to the PropertyFilter to be destroyed.</param>
        public static void DestroyPropertyFilter(VimConnector c, Vim40.ManagedObjectReference mobRef)
        {
            // Pairs with the Vim40 CreateFilter overload; a connector of any other version throws
            // before the server is contacted.
            if (c.Version == "4.0")
            {
                try
                {
                    c.Service40.DestroyPropertyFilter(mobRef);
                }
                catch (System.Exception ex)
                {
                    Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("DestroyPropertyFilter") + ex);
                    Zalvitec.Logging.Logger.Get().WriteError(ex);
                    throw;
                }
            }
            else
            {
                throw new System.ApplicationException(ServiceVersion40_Only);
            }
        }

        /// <summary>
        /// Destroy the instance of the PropertyFilter. Once destroyed, the filter will no longer collect and
        /// send updates.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="mobRef">reference to the PropertyFilter to be destroyed.</param>
        public static void DestroyPropertyFilter(VimConnector c, Vim50.ManagedObjectReference mobRef)
        {
            // Pairs with the Vim50 CreateFilter overload; a mismatch throws ApplicationException
            // without a log entry.
            if (c.Version == "5.0")
            {
                try
                {
                    c.Service50.DestroyPropertyFilter(mobRef);
                }
                catch (System.Exception ex)
                {
                    Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("DestroyPropertyFilter") + ex);
                    Zalvitec.Logging.Logger.Get().WriteError(ex);
                    throw;
                }
            }
            else
            {
                throw new System.ApplicationException(VimServiceFacade.ServiceVersion50_Only);
            }
        }

        #region Virtual Machine Services

        /// <summary>
        /// Marks a VM as a template
        /// </summary>
        /// <param name="mobRef"></param>
        public static void MarkAsTemplate(VimConnector c, Vim20.ManagedObjectReference mobRef)
        {
            // Uses the 2.0 proxy whatever the connector version; the outcome depends on which
            // catch clause handles a failure.
            try
            {
                c.Service.MarkAsTemplate(mobRef);
            }
            catch (System.Web.Services.Protocols.SoapException se)
            {
                // A SOAP fault with exactly this message is treated as non-fatal: a warning is
                // logged and the method returns normally, so the caller cannot tell the VM was not
                // marked as a template.
                if (se.Message == "The operation is not supported on the object.")
                {
                    Logger.Get().WriteWarning("Vmware does not support template creation on hosts." +
                        "Please check that your host belongs to a VirtualCenter.");
                }
                else
                {
                    // This rethrow leaves the try statement directly; sibling catch clauses do not
                    // catch exceptions thrown from another catch, so other SOAP faults reach the
                    // caller without the error log below.
                    throw;
                }
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod("MarkAsTemplate") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
        }

        /// <summary>
        /// Logs an eventText into the VMWare task for the VM specified by the mobRef
        /// </summary>
        /// <param name="mobRef"></param>
        /// <param name="eventText"></param>
        public static void LogUserEvent(VimConnector c, Vim20.ManagedObjectReference mobRef, string eventText)
        {
            try
            {
                // The text is prefixed before being sent, so eventText "Backup done" is logged on
                // the object as "vzEvent: Backup done"; the event manager comes from the 2.0
                // content.
                c.Service.LogUserEvent(c.Content.eventManager, mobRef, String.Format("vzEvent: {0}", eventText));
            }
            catch (Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod("LogUserEvent") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static Vim20.ManagedObjectReference PowerOnVm_Task(VimConnector c, Vim20.ManagedObjectReference vmRef, Vim20.ManagedObjectReference hostRef)
        {
            Vim20.ManagedObjectReference retVal = null;
            try
            {
                // Starts power-on through the 2.0 proxy; hostRef is forwarded as given and the
                // task reference is returned so callers can wait on it.
                retVal = c.Service.PowerOnVM_Task(vmRef, hostRef);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod("PowerOnVm_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }

            return retVal;
        }

        public static Vim20.ManagedObjectReference PowerOffVm_Task(VimConnector c, Vim20.ManagedObjectReference vmRef)
        {
            Vim20.ManagedObjectReference retVal = null;
            try
            {
                // Returns the power-off task reference from the 2.0 proxy without waiting for
                // completion.
                retVal = c.Service.PowerOffVM_Task(vmRef);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod("PowerOffVm_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }

            return retVal;
        }

        /// <summary>
        /// Marks a VM as a Virtual Machine
        /// </summary>
        public static void MarkAsVirtualMachine(VimConnector c, Vim20.ManagedObjectReference virtualMachineMORef, Vim20.ManagedObjectReference resourcePoolMORef, Vim20.ManagedObjectReference hostMORef)
        {
            try
            {
                // Arguments are forwarded in the order virtual machine, resource pool, host,
                // matching the parameter order of this method.
                c.Service.MarkAsVirtualMachine(virtualMachineMORef, resourcePoolMORef, hostMORef);
            }
            catch (Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod("MarkAsVirtualMachine") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static Vim20.ManagedObjectReference RegisterVm_Task(VimConnector c, Zalvitec.Vmware.Vim.DatastorePath vmConfigPath)
        {
            Vim20.ManagedObjectReference retVal = null;
            try
            {
                // Registers into fixed references, the "ha-folder-vm" folder and the
                // "ha-root-pool" resource pool, rather than into objects looked up on the server;
                // the path is rendered in the Datastore display format, and the two nulls and
                // false fill the remaining arguments.
                retVal = c.Service.RegisterVM_Task(GetObjectRef20("Folder", "ha-folder-vm"),
                                                                 vmConfigPath.ToString(Zalvitec.Vmware.Vim.DatastorePath.DisplayFormats.Datastore),
                                                                 null,
                                                                 false,
                                                                 GetObjectRef20("ResourcePool", "ha-root-pool"),
                                                                 null);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod("RegisterVm_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }

            return retVal;
        }

        public static void UnregisterVm(VimConnector c, Vim20.ManagedObjectReference vmRef)
        {
            try
            {
                // Unregistering is a synchronous call that returns nothing, so failures only
                // appear as an exception.
                c.Service.UnregisterVM(vmRef);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod("UnregisterVm_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static void Reload(VimConnector c, Vim20.ManagedObjectReference vmRef)
        {
            try
            {
                // Asks the server to reload the given object through the 2.0 proxy; nothing is
                // returned.
                c.Service.Reload(vmRef);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod("UnregisterVm_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static Vim20.ManagedObjectReference Rename_Task(VimConnector c, Vim20.ManagedObjectReference moRef, string newName)
        {
            Vim20.ManagedObjectReference retVal = null;
            try
            {
                // Works on any managed object reference, not only VMs, and returns the rename task
                // reference unchanged.
                retVal = c.Service.Rename_Task(moRef, newName);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod("RenameVm_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }

            return retVal;
        }

        /// <summary>
        /// Relocates a VM
        /// </summary>
        /// <param name="moRef"></param>
        /// <param name="spec"></param>
        /// <returns></returns>
        public static Vim20.ManagedObjectReference RelocateVm_Task(VimConnector c, Vim20.ManagedObjectReference moRef, Vim20.VirtualMachineRelocateSpec spec)
        {
            Vim20.ManagedObjectReference retVal = null;
            try
            {
                // Relocation goes through the 2.0 proxy with a Vim20 spec whatever the connector
                // version.
                retVal = c.Service.RelocateVM_Task(moRef, spec);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod("RelocateVm_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }

            return retVal;
        }

        public static Vim20.ManagedObjectReference CreateVm_Task(VimConnector c,
                                                                 Vim20.ManagedObjectReference vmFolderMORef,
                                                                 Vim20.VirtualMachineConfigSpec vmConfigSpec,
                                                                 Vim20.ManagedObjectReference hostMORef,
                                                                 Vim20.ManagedObjectReference resourcePoolMORef)
        {
            // The overload is chosen at compile time by the type of vmConfigSpec, and each one
            // then requires the matching c.Version; here a Vim20 spec needs "2.0", otherwise
            // ApplicationException is thrown before any call.
            if (c.Version != "2.0")
            {
                throw new System.ApplicationException(ServiceVersion20_Only);
            }

            Vim20.ManagedObjectReference task = null;

            try
            {
                // The facade takes the host before the resource pool, but the proxy receives the
                // resource pool before the host, so callers must keep this method's parameter
                // order.
                task = c.Service.CreateVM_Task(vmFolderMORef,
                                               vmConfigSpec,
                                               resourcePoolMORef,
                                               hostMORef);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("CreateVm_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }

            return task;
        }

        public static Vim20.ManagedObjectReference CreateVm_Task(VimConnector c,
                                                                 Vim20.ManagedObjectReference vmFolderMORef,
                                                                 Vim25.VirtualMachineConfigSpec vmConfigSpec,
                                                                 Vim20.ManagedObjectReference hostMORef,
                                                                 Vim20.ManagedObjectReference resourcePoolMORef)
        {
            if (c.Version != "2.5")
            {
                throw new System.ApplicationException(ServiceVersion25_Only);
            }

            // This 2.5 overload has no try/catch, so failures are not logged here; references are
            // converted to 2.5 on the way in and the task back to Vim20 on the way out.
            Vim25.ManagedObjectReference task = c.Service25.CreateVM_Task(
                ToObjectRef25(vmFolderMORef),
                vmConfigSpec,
                ToObjectRef25(resourcePoolMORef),
                ToObjectRef25(hostMORef));

            return ToObjectRef20(task);
        }

        public static Vim40.ManagedObjectReference CreateVm_Task(VimConnector c,
                                                                 Vim40.ManagedObjectReference vmFolderMORef,
                                                                 Vim40.VirtualMachineConfigSpec vmConfigSpec,
                                                                 Vim40.ManagedObjectReference hostMORef,
                                                                 Vim40.ManagedObjectReference resourcePoolMORef)
        {
            // The all-Vim40 overload returns the 4.0 task reference as is, for callers working
            // fully in 4.0 types.
            if (c.Version != "4.0")
            {
                throw new System.ApplicationException(ServiceVersion40_Only);
            }
            try
            {
                // As in the other overloads, the resource pool is forwarded ahead of the host.
                return c.Service40.CreateVM_Task(vmFolderMORef,
                                               vmConfigSpec,
                                               resourcePoolMORef,
                                               hostMORef);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("CreateVm_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static Vim50.ManagedObjectReference CreateVm_Task(VimConnector c,
                                                                 Vim50.ManagedObjectReference vmFolderMORef,
                                                                 Vim50.VirtualMachineConfigSpec vmConfigSpec,
                                                                 Vim50.ManagedObjectReference hostMORef,
                                                                 Vim50.ManagedObjectReference resourcePoolMORef)
        {
            // The all-Vim50 overload needs a "5.0" connector and returns a Vim50 task reference
            // without conversion.
            if (c.Version != "5.0")
            {
                throw new System.ApplicationException(ServiceVersion50_Only);
            }
            try
            {
                return c.Service50.CreateVM_Task(vmFolderMORef,
                                               vmConfigSpec,
                                               resourcePoolMORef,
                                               hostMORef);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod50("CreateVm_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static Vim20.ManagedObjectReference CreateVm_Task(VimConnector c,
                                                                 Vim20.ManagedObjectReference vmFolderMORef,
                                                                 Vim40.VirtualMachineConfigSpec vmConfigSpec,
                                                                 Vim20.ManagedObjectReference hostMORef,
                                                                 Vim20.ManagedObjectReference resourcePoolMORef)
        {
            // Mixed overload: a Vim40 spec with Vim20 references still needs a "4.0" connector;
            // the references are converted in and the task reference is converted back to Vim20.
            if (c.Version != "4.0")
            {
                throw new System.ApplicationException(ServiceVersion40_Only);
            }

            Vim40.ManagedObjectReference task = null;

            try
            {
                task = c.Service40.CreateVM_Task(ToObjectRef40(vmFolderMORef),
                                                 vmConfigSpec,
                                                 ToObjectRef40(resourcePoolMORef),
                                                 ToObjectRef40(hostMORef));
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("CreateVm_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }

            return ToObjectRef20(task);
        }

        public static Vim20.ManagedObjectReference ReconfigVm_Task(VimConnector c,
                                                                   Vim20.ManagedObjectReference vmRef,
                                                                   Vim20.VirtualMachineConfigSpec configSpec)
        {
            // A Vim20 spec is only accepted on a "2.0" connector; the task reference is returned
            // without conversion.
            if (c.Version != "2.0")
            {
                throw new System.ApplicationException(ServiceVersion20_Only);
            }

            Vim20.ManagedObjectReference task = null;

            try
            {
                task = c.Service.ReconfigVM_Task(vmRef, configSpec);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("ReconfigVm_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }

            return task;
        }

        public static Vim20.ManagedObjectReference ReconfigVm_Task(VimConnector c, 
                                                                   Vim20.ManagedObjectReference vmRef,
                                                                   Vim25.VirtualMachineConfigSpec configSpec)
        {
            // 2.5 variant without a try/catch; the VM reference is converted to 2.5 and the task
            // to Vim20, and failures propagate without being logged.
            if (c.Version != "2.5")
            {
                throw new System.ApplicationException(ServiceVersion25_Only);
            }

            Vim25.ManagedObjectReference task = c.Service25.ReconfigVM_Task(
                ToObjectRef25(vmRef),
                configSpec);

            return ToObjectRef20(task);
        }

        public static Vim20.ManagedObjectReference ReconfigVm_Task(VimConnector c,
                                                                   Vim20.ManagedObjectReference vmRef,
                                                                   Vim40.VirtualMachineConfigSpec configSpec)
        {
            // Vim40 spec on a "4.0" connector; the caller's Vim20 VM reference is converted for
            // the call and the result is turned back into Vim20.
            if (c.Version != "4.0")
            {
                throw new System.ApplicationException(ServiceVersion40_Only);
            }
            Vim40.ManagedObjectReference task = null;

            try
            {
                task = c.Service40.ReconfigVM_Task(
                    ToObjectRef40(vmRef),
                    configSpec);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("ReconfigVm_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }

            return ToObjectRef20(task);
        }

        /// <summary>
        /// Perform the reconfigVM_Task on VM
        /// </summary>
        /// <param name="c">pass _connector object</param>
        /// <param name="vmRef">vm managed object ref</param>
        /// <param name="configSpec">VirtualMachineConfigSpec object contians reconfigurable properties</param>
        /// <returns>Returns the MOR of the Task object to be able to waiting for Task completion</returns>
        public static Vim20.ManagedObjectReference ReconfigVm_Task(VimConnector c,
                                                                 Vim20.ManagedObjectReference vmRef,
                                                                 Vim50.VirtualMachineConfigSpec configSpec)
        {
            // Vim50 spec on a "5.0" connector, with the same convert-in and convert-back handling
            // as the 4.0 overload.
            if (c.Version != "5.0")
            {
                throw new System.ApplicationException(ServiceVersion50_Only);
            }
            Vim50.ManagedObjectReference task = null;

            try
            {
                task = c.Service50.ReconfigVM_Task(
                    ToObjectRef50(vmRef),
                    configSpec);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod50("ReconfigVm_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
            return ToObjectRef20(task);
        } 

        #endregion

        public static Vim40.ManagedObjectReference MoveVirtualDisk_Task(VimConnector c, string sourceName,
                                                                    Vim40.ManagedObjectReference sourceDatacenter,
                                                                    string destName,
                                                                    Vim40.ManagedObjectReference destDatacenter)
        {
            Vim40.ManagedObjectReference taskRet = null;

            try
            {
                // No version check: the virtual disk manager comes from the 4.0 content, so c must
                // expose Service40 and Content40; both trailing arguments are always true.
                taskRet = c.Service40.MoveVirtualDisk_Task(c.Content40.virtualDiskManager, sourceName,
                    sourceDatacenter, destName, destDatacenter, true, true);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod50("MoveVirtualDisk_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }

            return taskRet;
        }

        public static Vim20.ManagedObjectReference ConfigureCluster(VimConnector c,
                                                                    Vim40.ManagedObjectReference cluster,
                                                                    Vim40.ClusterConfigSpecEx spec)
        {
            // Reconfigures the cluster through the 4.0 proxy with true as the third argument and
            // no try/catch, so failures are not logged; the task is converted to Vim20.
            Vim40.ManagedObjectReference task =
                    c.Service40.ReconfigureComputeResource_Task(cluster, spec, true);

            return ToObjectRef20(task);
        }

        public static Vim40.OvfParseDescriptorResult ValidateOVF(VimConnector c, string ovfSchema)
        {
            Vim40.OvfParseDescriptorResult result = null;
            // The parameters object is sent with empty locale and deployment option strings, so
            // the descriptor is parsed with those fields empty rather than absent.
            Vim40.OvfParseDescriptorParams parameters = new Vim40.OvfParseDescriptorParams();
            try
            {
                parameters.locale = string.Empty;
                parameters.deploymentOption = string.Empty;
                // Parsing goes to the 4.0 OVF manager; the parse result is returned for the caller
                // to inspect, and only a thrown exception counts as failure here.
                result = c.Service40.ParseDescriptor(c.Content40.ovfManager, ovfSchema, parameters);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("ValidateOVF_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
            return result;
        }

        public static Vim40.OvfCreateImportSpecResult CreateImportSpec(VimConnector c, string ovfSchema,
            string vaName, Vim40.ManagedObjectReference dataStore, Vim40.ManagedObjectReference resourcePool,
            Vim40.ManagedObjectReference network)
        {
            Vim40.OvfCreateImportSpecParams importParams = new Vim40.OvfCreateImportSpecParams();
            try
            {
                importParams.entityName = vaName;
                importParams.locale = string.Empty;
                importParams.deploymentOption = string.Empty;
                // A single mapping from the OVF network name "VM Network" to the supplied network
                // is prepared.
                Vim40.OvfNetworkMapping nm = new Vim40.OvfNetworkMapping();
                nm.name = "VM Network";
                nm.network = network;
                // The mapping is attached only when the network reference has a non-empty Value;
                // otherwise networkMapping stays unset. A null network throws
                // NullReferenceException here, which is logged and rethrown.
                if (!string.IsNullOrEmpty(network.Value))
                    importParams.networkMapping = new Vim40.OvfNetworkMapping[] { nm };

                // The proxy takes the resource pool before the datastore, the reverse of this
                // method's parameter order.
                return c.Service40.CreateImportSpec(c.Content40.ovfManager, ovfSchema, resourcePool,
                    dataStore, importParams);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("CreateImportSpec_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static Vim40.ManagedObjectReference ImportVApp(VimConnector c, Vim40.ManagedObjectReference host,
            Vim40.ManagedObjectReference resourcePool, Vim40.ManagedObjectReference folder, Vim40.ImportSpec spec)
        {

            try
            {
                // In the vSphere API ImportVApp returns an HttpNfcLease reference, which is the
                // kind of reference CompleteLease, AbortLease and UpdateLeaseProgess take; the
                // proxy is given resource pool, spec, folder and host in that order.
                return c.Service40.ImportVApp(resourcePool, spec, folder, host);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("ImportVApp_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        internal static void CompleteLease(VimConnector c, Vim40.ManagedObjectReference lease)
        {
            try
            {
                // Completes the lease through the 4.0 proxy; nothing is returned, so success is
                // the absence of an exception.
                c.Service40.HttpNfcLeaseComplete(lease);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("CompleteLease_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        /// <summary>
        /// Aborts a previously executing lease.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="lease"></param>
        internal static void AbortLease(VimConnector c, Vim40.ManagedObjectReference lease)
        {
            try
            {
                // The abort is sent with a null fault, so no failure details are passed to the
                // server.
                c.Service40.HttpNfcLeaseAbort(lease, null);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("AbortLease_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        internal static void UpdateLeaseProgess(VimConnector c, Vim40.ManagedObjectReference lease, int progress)
        {
            try
            {
                // The vSphere API treats progress as a percentage of the transfer; the value is
                // forwarded without range checks.
                c.Service40.HttpNfcLeaseProgress(lease, progress);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("LeaseProgress_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static void MountToolsDisk(VimConnector c, Vim40.ManagedObjectReference vm)
        {
            try
            {
                // Asks the server to mount the tools installer for the VM through the 4.0 proxy,
                // without a version check.
                c.Service40.MountToolsInstaller(vm);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("MountToolsDisk") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static Vim20.ManagedObjectReference UpgradeVm_Task(VimConnector c, Vim20.ManagedObjectReference vmRef, string version)
        {
            // Routing is by exact version string; 5.0, 4.0 and 2.5 each use their own proxy and
            // converted references, and any other value, including unknown ones, falls through to
            // the 2.0 proxy.
            if (c.Version == "5.0")
            {
                Vim50.ManagedObjectReference task = null;
                try
                {
                    task = c.Service50.UpgradeVM_Task(
                        ToObjectRef50(vmRef),
                        version);
                }
                catch (SoapException se)
                {
                    // A SOAP fault that carries detail XML is replaced by a plain Exception whose
                    // message embeds that XML; the original SoapException is not kept as an inner
                    // exception, so its stack is only in the log.
                    if (se.Detail != null && (!String.IsNullOrEmpty(se.Detail.OuterXml)))
                    {
                        Logger.Get().WriteError(VimServiceFacade.ServiceMethod40(
                            "VimServiceFacade::UpgradeVm_Task-> SoapException: ") + se.Detail.OuterXml);
                        // This exception is thrown from a catch clause, so the catch (Exception)
                        // below does not handle it and it reaches the caller directly.
                        throw new Exception(String.Format("Virtual Machine upgrade failed. The API returned: {0}.", se.Detail.OuterXml));
                    }
                    else
                    {
                        // A fault without detail XML is logged with its message and the original
                        // SoapException is rethrown unchanged.
                        Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("UpgradeVm_Task") + se.Message);
                        Logger.Get().WriteError(se);
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError(VimServiceFacade.ServiceMethod50("UpgradeVm_Task") + ex.Message);
                    Logger.Get().WriteError(ex);
                    throw;
                }

                // The 5.0 task is converted to Vim20 so every branch returns the same type.
                return ToObjectRef20(task);
            }
            else if (c.Version == "4.0")
            {
                Vim40.ManagedObjectReference task = null;
                try
                {
                    task = c.Service40.UpgradeVM_Task(
                        ToObjectRef40(vmRef),
                        version);
                }
                catch (SoapException se)
                {
                    // Same detail handling as the 5.0 branch: detail XML becomes part of a new
                    // Exception message.
                    if (se.Detail != null && (!String.IsNullOrEmpty(se.Detail.OuterXml)))
                    {
                        Logger.Get().WriteError(VimServiceFacade.ServiceMethod40(
                            "VimServiceFacade::UpgradeVm_Task-> SoapException: ") + se.Detail.OuterXml);
                        throw new Exception(String.Format("Virtual Machine upgrade failed. The API returned: {0}.", se.Detail.OuterXml));
                    }
                    else
                    {
                        Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("UpgradeVm_Task") + se.Message);
                        Logger.Get().WriteError(se);
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("UpgradeVm_Task") + ex.Message);
                    Logger.Get().WriteError(ex);
                    throw;
                }

                return ToObjectRef20(task);
            }
            else if (c.Version == "2.5")
            {
                Vim25.ManagedObjectReference task = null;
                try
                {
                    // The 2.5 branch converts the caller's Vim20 VM reference before calling, and
                    // its task is converted back on return.
                    task = c.Service25.UpgradeVM_Task(
                        ToObjectRef25(vmRef),
                        version);
                }
                catch (SoapException se)
                {
                    if (se.Detail != null && (!String.IsNullOrEmpty(se.Detail.OuterXml)))
                    {
                        Logger.Get().WriteError(VimServiceFacade.ServiceMethod40(
                            "VimServiceFacade::UpgradeVm_Task-> SoapException: ") + se.Detail.OuterXml);
                        throw new Exception(String.Format("Virtual Machine upgrade failed. The API returned: {0}.", se.Detail.OuterXml));
                    }
                    else
                    {
                        Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("UpgradeVm_Task") + se.Message);
                        Logger.Get().WriteError(se);
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError(VimServiceFacade.ServiceMethod25("UpgradeVm_Task") + ex.Message);
                    Logger.Get().WriteError(ex);
                    throw;
                }

                return ToObjectRef20(task);
            }
            else
            {
                Vim20.ManagedObjectReference task = null;
                try
                {
                    // Fallback branch for "2.0" and any unrecognised version; the Vim20 reference
                    // is used as is and the task is returned without conversion.
                    task = c.Service.UpgradeVM_Task(
                        vmRef,
                        version);
                }
                catch (SoapException se)
                {
                    if (se.Detail != null && (!String.IsNullOrEmpty(se.Detail.OuterXml)))
                    {
                        Logger.Get().WriteError(VimServiceFacade.ServiceMethod40(
                            "VimServiceFacade::UpgradeVm_Task-> SoapException: ") + se.Detail.OuterXml);
                        throw new Exception(String.Format("Virtual Machine upgrade failed. The API returned: {0}.", se.Detail.OuterXml));
                    }
                    else
                    {
                        Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("UpgradeVm_Task") + se.Message);
                        Logger.Get().WriteError(se);
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("UpgradeVm_Task") + ex.Message);
                    Logger.Get().WriteError(ex);
                    throw;
                }

                return task;
            }
        }

        public static Vim20.ManagedObjectReference CreateSnapshot_Task(VimConnector c, Vim20.ManagedObjectReference vmRef, string name, string description, bool memory, bool quiesce)
        {
            Vim20.ManagedObjectReference retVal = null;

            try
            {
                // Snapshot creation goes through the 2.0 proxy; memory and quiesce are forwarded
                // unchanged.
                retVal = c.Service.CreateSnapshot_Task(vmRef, name, description, memory, quiesce);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("CreateSnapshot_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }

            return retVal;
        }

        public static Vim20.ManagedObjectReference RevertToSnapshot_Task(VimConnector c, Vim20.ManagedObjectReference vmRef)
        {
            Vim20.ManagedObjectReference retVal = null;

            try
            {
                // The second argument is always null, so callers cannot choose it through this
                // method.
                retVal = c.Service.RevertToSnapshot_Task(vmRef, null);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("RevertToSnapshot_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }

            return retVal;
        }

        public static Vim20.ManagedObjectReference RemoveSnapshot_Task(VimConnector c, Vim20.ManagedObjectReference vmRef, bool removeChildren)
        {
            try
            {
                // The Vim20 overload returns the removal task directly; removeChildren is
                // forwarded unchanged.
                return c.Service.RemoveSnapshot_Task(vmRef, removeChildren);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("RemoveToSnapshot_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static Vim40.ManagedObjectReference RemoveSnapshot_Task(VimConnector c, Vim40.ManagedObjectReference vmRef, bool removeChildren)
        {
            try
            {
                // The Vim40 overload selects Service40 purely by argument type, with no check of
                // c.Version.
                return c.Service40.RemoveSnapshot_Task(vmRef, removeChildren);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("RemoveToSnapshot_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static Vim50.ManagedObjectReference RemoveSnapshot_Task(VimConnector c, Vim50.ManagedObjectReference vmRef, bool removeChildren)
        {
            try
            {
                // The 5.0 proxy takes two more arguments than the older versions; both are always
                // sent as false.
                return c.Service50.RemoveSnapshot_Task(vmRef, removeChildren, false, false);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("RemoveToSnapshot_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        /// <summary>
        /// Removes all snapshots from a VM
        /// </summary>
        /// <param name="vmRef"></param>
        public static Vim20.ManagedObjectReference RemoveAllSnapshots_Task(VimConnector c, Vim20.ManagedObjectReference vmRef)
        {
            Vim20.ManagedObjectReference retVal = null;

            try
            {
                // Returns the task that removes every snapshot of the VM, via the 2.0 proxy.
                retVal = c.Service.RemoveAllSnapshots_Task(vmRef);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("RemoveAllSnapshots_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }

            return retVal;
        }

        /// <summary>
        /// Rename a VM snapshot
        /// </summary>
        /// <param name="c"></param>
        /// <param name="vmRef"></param>
        /// <param name="newName"></param>
        /// <param name="newDescription"></param>
        public static void RenameSnapshot(VimConnector c, Vim20.ManagedObjectReference vmRef, string newName, string newDescription)
        {
            try
            {
                // A synchronous rename through the 2.0 proxy; there is no task to wait for.
                c.Service.RenameSnapshot(vmRef, newName, newDescription);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("RenameSnapshot_Task") + ex);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static Vim20.ManagedObjectReference FindByUuid(VimConnector c, Guid value)
        {
            // The "D" format gives the 36-character hyphenated lowercase form, such as
            // "1b4e28ba-2fa1-11d2-883f-0016d3cca427", which is then passed to the string overload.
            return FindByUuid(c, value.ToString("D"));
        }

        /// <summary>
        /// Searchs for Managed Object references by UUID
        /// </summary>
        /// <param name="value">UUID string</param>
        /// <returns></returns>
        public static Vim20.ManagedObjectReference FindByUuid(VimConnector c, string value)
        {
            Vim20.ManagedObjectReference mor = null;

            try
            {
                // The datacenter is null and the search flag is true; per the vSphere API, true
                // restricts the search to virtual machines. A null result means nothing matched
                // and is returned rather than thrown.
                mor = c.Service.FindByUuid(c.SearchIndex, null, value, true);
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("FindByUuid") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }

            return mor;
        }

        /// <summary>
        /// Searchs for Managed Object references by IP. It returns the first one found
        /// </summary>
        /// <param name="c"></param>
        /// <param name="ipAddress">Format: XXX.XXX.XXX.XXX</param>
        /// <returns></returns>
        public static Vim20.ManagedObjectReference FindByIp(VimConnector c, string ipAddress)
        {
            Vim20.ManagedObjectReference mor = null;

            try
            {
                // Here the search flag is false, which per the vSphere API searches hosts rather
                // than VMs; only the first match is returned, or null.
                mor = c.Service.FindByIp(c.SearchIndex, null, ipAddress, false);
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("FindByIp") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }

            return mor;
        }

        /// <summary>
        /// Searchs for Managed Object references by Path
        /// </summary>
        /// <param name="c"></param>
        /// <param name="path">Path to the entity or if no datacenter name is specified, then just the nam of the entity.</param>
        /// <returns></returns>
        public static Vim20.ManagedObjectReference FindByInventoryPath(VimConnector c, string path)
        {
            Vim20.ManagedObjectReference mor = null;

            try
            {
                // Looks up by inventory path through the connector's search index; a path that
                // matches nothing yields null.
                mor = c.Service.FindByInventoryPath(c.SearchIndex, path);
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("FindByInventoryPath") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }

            return mor;
        }

        /// <summary>
        /// Searchs for Managed Object references by DNS Name
        /// </summary>
        /// <param name="c"></param>
        /// <param name="dnsName"></param>
        /// <returns></returns>
        public static Vim20.ManagedObjectReference FindByDnsName(VimConnector c, string dnsName)
        {
            Vim20.ManagedObjectReference mor = null;

            try
            {
                // The first attempt uses the name exactly as given and searches hosts, since the
                // flag is false.
                mor = c.Service.FindByDnsName(c.SearchIndex, null, dnsName, false);
                // The fallbacks run only when the plain lookup found nothing and the name contains
                // Unicode; an ASCII name that is not found returns null straight away.
                if (mor == null && c.ConnectionInfo.IsHostUnicode(dnsName))
                {
                    // Retries with the punycode form of the same name, for a server that stores
                    // the host name in its ASCII-encoded form.
                    mor = c.Service.FindByDnsName(c.SearchIndex, null, c.ConnectionInfo.PunycodeHost(dnsName), false);
                    if (mor == null)
                    {
                        // Try IP translation
                        try
                        {
                            // Last resort: resolve the punycode name to an IP address and search
                            // by IP. Any failure in resolution or lookup is swallowed, so mor
                            // stays null instead of throwing.
                            mor = FindByIp(c, HostResolver.RetrieveFirstIpAddressFound(c.ConnectionInfo.PunycodeHost(dnsName)));
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("FindByDnsName") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }

            return mor;
        }

        /// <summary>
        /// Retrieve the LicenseReservationInfo of a Host for the specified VCHost object.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="hostMoRef">Host Reference</param>
        /// <returns>Returns the license assignment status of each services which needs a license.</returns>
        public static Vim40.LicenseAssignmentManagerLicenseAssignment[] RetrieveLicenseAssignments(VimConnector c,
            Vim40.ManagedObjectReference hostMoRef)
        {
            Vim40.LicenseAssignmentManagerLicenseAssignment[] result;
            // Only a "4.0" connector is accepted; the license assignment manager is queried with
            // the host reference's Value string rather than the reference itself.
            if (c.Version == "4.0")
            {
                try
                {
                    result = c.Service40.QueryAssignedLicenses(c.LicenseAssignmentManager40,
                        hostMoRef.Value);
                }
                catch (Exception ex)
                {
                    // Failures are logged without the usual service-method prefix before being
                    // rethrown.
                    Logger.Get().WriteError(ex);
                    throw;
                }
            }
            else
            {
                throw new ApplicationException(ServiceVersion40_Only);
            }
            return result;
        }

        /// <summary>
        /// Retrieve the LicenseReservationInfo of a Host for the specified VCHost object.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="hostMoRef">Host Reference</param>
        /// <returns>Returns the license assignment status of each services which needs a license.</returns>
        public static Vim50.LicenseAssignmentManagerLicenseAssignment[] RetrieveLicenseAssignments(VimConnector c,
            Vim50.ManagedObjectReference hostMoRef)
        {
            Vim50.LicenseAssignmentManagerLicenseAssignment[] result;
            // 5.0 variant of the same query, requiring a connector that reports exactly "5.0".
            if (c.Version == "5.0")
            {
                try
                {
                    result = c.Service50.QueryAssignedLicenses(c.LicenseAssignmentManager50,
                        hostMoRef.Value);
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError(ex);
                    throw;
                }
            }
            else
            {
                throw new ApplicationException(ServiceVersion50_Only);
            }
            return result;
        }

        /// <summary>
        /// Retrieve properties from the PropertCollection
        /// </summary>
        /// <param name="c"></param>
        /// <param name="propFilterSpecs">Specifies the remote data to be collected.</param>
        /// <returns>The requested remote data</returns>
        public static Vim20.ObjectContent[] RetrieveProperties(VimConnector c, Vim20.PropertyFilterSpec[] propFilterSpecs)
        {
            // The version check is outside the try, so a mismatch throws ApplicationException
            // without logging.
            if (c.Version != "2.0")
            {
                throw new System.ApplicationException(ServiceVersion20_Only);
            }
            Vim20.ObjectContent[] objContent = null;
            try
            {
                objContent = c.Service.RetrieveProperties(c.PropertyCollector, propFilterSpecs);
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod20("RetrieveProperties") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
            return objContent;
        }

        /// <summary>
        /// Retrieve properties from the PropertCollection
        /// </summary>
        /// <param name="c"></param>
        /// <param name="propFilterSpecs">Specifies the remote data to be collected.</param>
        /// <returns>The requested remote data</returns>
        public static Vim25.ObjectContent[] RetrieveProperties(VimConnector c, Vim25.PropertyFilterSpec[] propFilterSpecs)
        {
            if (c.Version != "2.5")
            {
                throw new System.ApplicationException(ServiceVersion25_Only);
            }

            // The 2.5 overload has no try/catch, so retrieval failures propagate without being
            // logged here.
            return c.Service25.RetrieveProperties(c.PropertyCollector25, propFilterSpecs);
        }

        public static Vim40.ObjectContent[] RetrieveProperties(VimConnector c, Vim40.PropertyFilterSpec[] propFilterSpecs)
        {
            // Unlike the 2.0 and 2.5 overloads, a version mismatch is not an error: the query is
            // sent over a temporary 4.0 connector built from the same ConnectionInfo.
            bool useTempConnection = false;

            if (c.Version != "4.0")
            {
                useTempConnection = true;
            }

            Vim40.ObjectContent[] objContent;
            try
            {
                if (useTempConnection)
                {
                    // The using block disposes the temporary connector as soon as the results are
                    // returned, including when the call throws.
                    using (VimConnector tempConnector = new VimConnector(c.ConnectionInfo, VimVersion.Vim40))
                    {
                        objContent = tempConnector.Service40.RetrieveProperties(tempConnector.PropertyCollector40, propFilterSpecs);
                    }
                }
                else
                {
                    objContent = c.Service40.RetrieveProperties(c.PropertyCollector40, propFilterSpecs);
                }
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod40("RetrieveProperties") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
            return objContent;
        }

        public static Vim50.ObjectContent[] RetrieveProperties(VimConnector c, Vim50.PropertyFilterSpec[] propFilterSpecs)
        {
            bool useTempConnection = false;

            // Same fallback as the 4.0 overload: a connector that is not "5.0" triggers a
            // short-lived 5.0 connection for this one query.
            if (c.Version != "5.0")
            {
                useTempConnection = true;
            }

            Vim50.ObjectContent[] objContent;
            try
            {
                if (useTempConnection)
                {
                    using (VimConnector tempConnector = new VimConnector(c.ConnectionInfo, VimVersion.Vim50))
                    {
                        objContent = tempConnector.Service50.RetrieveProperties(tempConnector.PropertyCollector50, propFilterSpecs);
                    }
                }
                else
                {
                    objContent = c.Service50.RetrieveProperties(c.PropertyCollector50, propFilterSpecs);
                }
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod50("RetrieveProperties") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
            return objContent;
        }

        public static void DisableRuleSet(VimConnector c, string ruleset)
        {
            try
            {
                // The firewall system is addressed by a fixed HostFirewallSystem reference built
                // from strings rather than looked up on the server; the rule set name is forwarded
                // unchanged.
                c.Service.DisableRuleset(GetObjectRef20("HostFirewallSystem", "firewallSystem"), ruleset);
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod("DisableRuleSet") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static void EnableRuleSet(VimConnector c, string ruleset)
        {
            try
            {
                // Same fixed firewall reference as DisableRuleSet; only the operation differs.
                c.Service.EnableRuleset(GetObjectRef20("HostFirewallSystem", "firewallSystem"), ruleset);
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod("EnableRuleSet") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static void CreateUser(VimConnector c, string userName, string userPassword, string userDescription, bool allowShellAccess)
        {
            Vim20.HostPosixAccountSpec spec = null;
            try
            {
                spec = new Vim20.HostPosixAccountSpec();
                spec.id = userName;
                spec.password = userPassword;
                // An empty or null description is sent as null, so the account is created without
                // a description instead of with an empty one.
                spec.description = System.String.IsNullOrEmpty(userDescription) ? null : userDescription;
                spec.shellAccess = allowShellAccess;
                // Under the XmlSerializer Specified convention, shellAccess is only sent when it
                // is true; when allowShellAccess is false the field is left out and the server
                // default applies.
                spec.shellAccessSpecified = allowShellAccess;

                c.Service.CreateUser(c.Content.accountManager, spec);
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod("CreateUser") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static void UpdateUser(VimConnector c, string userName, string userPassword, string userDescription, bool allowShellAccess)
        {
            Vim20.HostPosixAccountSpec spec = null;
            try
            {
                spec = new Vim20.HostPosixAccountSpec();
                spec.id = userName;
                spec.password = userPassword;
                spec.description = System.String.IsNullOrEmpty(userDescription) ? null : userDescription;
                spec.shellAccess = allowShellAccess;
                // Unlike CreateUser, the flag is always marked as specified, so an update with
                // allowShellAccess false sends shell access as false.
                spec.shellAccessSpecified = true;

                c.Service.UpdateUser(c.Content.accountManager, spec);
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod("UpdateUser") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
        }

        public static Vim20.PosixUserSearchResult QueryUsername(VimConnector c, string userName)
        {
            try
            {
                // search for userName exactly, don't include group accounts
                Vim20.UserSearchResult[] users = c.Service.RetrieveUserGroups(c.Content.userDirectory, null, userName, null, null, false, true, false);
                // A null result means no users matched and falls through to return null.
                if (users != null)
                {
                    foreach (Vim20.UserSearchResult usr in users)
                    {
                        // Every search result is cast to PosixUserSearchResult; a result of
                        // another subtype throws InvalidCastException, which is logged and
                        // rethrown.
                        Vim20.PosixUserSearchResult pUsr = (Vim20.PosixUserSearchResult)usr;
                        // The server search may return partial matches, so the principal is
                        // compared again with an ordinal, case-sensitive string equality.
                        if (pUsr.principal == userName) // only want exact match
                        {
                            return pUsr;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod("QueryUsername") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }

            return null;
        }

        public static Vim40.DiskChangeInfo QueryChangedDiskAreas(VimConnector c,
                                                             Vim40.ManagedObjectReference vm,
                                                             Vim40.ManagedObjectReference snapShot,
                                                             int deviceKey,
                                                             long startOffset,
                                                             string changeID)
        {
            // A direct pass-through to the 4.0 proxy with no version check or logging; the change
            // ID and start offset are forwarded unchanged.
            Vim40.DiskChangeInfo changeInfo =
                c.Service40.QueryChangedDiskAreas(vm, snapShot, deviceKey, startOffset, changeID);

            return changeInfo;
        }

        /// <summary>
        /// Return the Peformance Metrics of the the virutal machine represented by the identfier in objId
        /// </summary>
        /// <param name="perfCounters">A list of perf counters to summarise. Each member should look like this
        /// groupname.shortName.aggregateType; example "cpu.usagemhz.maximum"</param>
        /// <returns>A dictionary where key equals perf counter and values equals counter value</returns>
        public static IDictionary<string, long> GetPerformanceCounterInfo(VimConnector c,
            Vim20.ManagedObjectReference objRef, params string[] perfCounters)
        {
            // The method maps counter names to IDs, queries one real-time sample per known
            // counter, and then maps the returned IDs back to the caller's names.
            Dictionary<string, int> counterDetails = null;
            Dictionary<string, long> retVal = new Dictionary<string, long>();
            Dictionary<int, string> reverseCounterDetails = new Dictionary<int, string>();           

            try
            {
                counterDetails = CollectCounterIdDetail(c, objRef);
                List<Vim20.PerfMetricId> metrics = new List<Vim20.PerfMetricId>();

                foreach (string perfCounter in perfCounters)
                {
                    // Names the object does not publish are skipped silently, so the result can
                    // have fewer entries than perfCounters. The same name passed twice makes the
                    // Add below throw ArgumentException on the duplicate key.
                    if (counterDetails.ContainsKey(perfCounter))
                    {
                        Vim20.PerfMetricId metric = new Vim20.PerfMetricId();
                        metric.counterId = counterDetails[perfCounter];
                        metric.instance = string.Empty;
                        // The reverse map turns a counter ID in the server's reply back into the
                        // caller's string key; for example "cpu.usagemhz.maximum" with ID 6 stores
                        // 6 → "cpu.usagemhz.maximum".
                        reverseCounterDetails.Add(counterDetails[perfCounter], perfCounter);
                        metrics.Add(metric);
                    }
                }

                // When no requested counter is available, QueryPerf is skipped and an empty
                // dictionary is returned.
                if (reverseCounterDetails.Count > 0)
                {
                    Vim20.PerfQuerySpec qSpec = new Vim20.PerfQuerySpec();
                    qSpec.entity = objRef;
                    qSpec.intervalId = 20; // Real-Time Data
                    qSpec.intervalIdSpecified = true;
                    qSpec.maxSample = 1; // Only want one at this point in time
                    qSpec.maxSampleSpecified = true;
                    // The metric IDs built above all have an empty instance, which selects the
                    // aggregate value rather than per-instance values.
                    qSpec.metricId = metrics.ToArray(); // Only these metrics please!
                    Vim20.PerfQuerySpec[] querySpecs = new Vim20.PerfQuerySpec[] { qSpec };

                    Vim20.PerfEntityMetricBase[] metricsValues = c.Service.QueryPerf(c.Content.perfManager, querySpecs);

                    if (metricsValues != null)
                    {

                        // The foreach casts each PerfEntityMetricBase to PerfEntityMetric and each
                        // value to PerfMetricIntSeries; any other subtype throws
                        // InvalidCastException, which is logged and rethrown.
                        foreach (Vim20.PerfEntityMetric entity in metricsValues)
                        {
                            foreach (Vim20.PerfMetricIntSeries series in entity.value)
                            {
                                // Only the first sample of each series is read. Continuing the
                                // example, a series with counter ID 6 and values [1200] stores
                                // 1200 under "cpu.usagemhz.maximum".
                                retVal.Add(reverseCounterDetails[series.id.counterId], series.value[0]);
                            }
                        }
                    }
                }              
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod("GetPerformanceCounterInfo") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }

            return retVal;
        }

        /// <summary>
        /// Will return the publishing counter info IDs for all the published counters. The key for
        /// the dictionary is a compound value of groupname.shortname.rolluptype so an example key might be
        /// cpu.usagemhz.maximum, the value will be the counter id
        /// </summary>
        private static Dictionary<string, int> CollectCounterIdDetail(VimConnector c,
            Vim20.ManagedObjectReference objRef)
        {
            // Builds the name-to-ID map that GetPerformanceCounterInfo relies on; an empty map is
            // returned when the server reports no counters, which makes the caller return an empty
            // result.
            Vim20.PerfMetricId[] counterIDs = null;
            Dictionary<string, int> retVal = new Dictionary<string, int>();

            try
            {
                // Get all the counters available for our object
                counterIDs = c.Service.QueryAvailablePerfMetric(c.Content.perfManager, objRef, DateTime.MinValue,
                    false, DateTime.MinValue, false, 20, true);

                // A list with a Contains check removes duplicate counter IDs, because the
                // available-metric results can repeat the same counter for different instances.
                List<int> counterIdList = new List<int>();

                // A null reply from the server means no metrics are available, so the empty map is
                // returned without further calls.
                if (counterIDs == null)
                    return retVal;

                // Collect all the ids together
                for (int i = 0; i < counterIDs.Length; i++)
                {
                    if (!counterIdList.Contains(counterIDs[i].counterId))
                    {
                        counterIdList.Add(counterIDs[i].counterId);
                    }
                }

                // Guard for a non-null but empty reply, so QueryPerfCounter is never called with
                // an empty ID list.
                if (counterIdList.Count == 0)
                    return retVal;

                // Get the collection of counters. We only need stuff off this object, so this is much quicker
                // then attempt to collect the info for the ManagedObjectReference We already have... 
                Vim20.PerfCounterInfo[] counters = c.Service.QueryPerfCounter(c.Content.perfManager, counterIdList.ToArray());

                // A null counter-info reply also yields the empty map.
                if (counters == null)
                    return retVal;

                foreach (Vim20.PerfCounterInfo pci in counters)
                {
                    // The key joins group key, name key and rollup type with dots, for example
                    // "cpu.usagemhz.maximum" mapped to that counter's key; two counters producing
                    // the same key would make Add throw ArgumentException.
                    retVal.Add(string.Format("{0}.{1}.{2}", pci.groupInfo.key, pci.nameInfo.key, pci.rollupType), pci.key);
                }
            }
            catch (System.Exception ex)
            {
                Zalvitec.Logging.Logger.Get().WriteError(VimServiceFacade.ServiceMethod("CollectCounterIdDetail") + ex);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }

            return retVal;
        }
    }
}
