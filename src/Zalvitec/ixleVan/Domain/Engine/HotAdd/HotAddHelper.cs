/*
 * Helpers for hot-add housekeeping. They delete old lock files from two folders under
 * ALLUSERSPROFILE, run a vixclean shell command on a target device, and check whether any disk of
 * one virtual machine is also attached to another. Work inside each try block reports failure
 * through debug logging and a return value, or by moving on, rather than by throwing.
 */
using System;
using System.IO;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;

namespace Zalvitec.ixleVan.Domain.Engine.HotAdd
{
    internal class HotAddHelper
    {
        /// <summary>
        /// Used as the directory passed to Directory.GetFiles, so the files inside this .lck folder
        /// are what get deleted.
        /// </summary>
        private const string VMWARE_LOCK_DIRECTORY_NAME = @"VMware\hotAddLock.dat.lck";

        internal static void CleanUpStaleLocks()
        {
            // Two candidate locations are checked. A missing one makes Directory.GetFiles throw,
            // which DeleteLocksFrom logs and swallows.
            DeleteLocksFrom(Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + @"\" +
                            VMWARE_LOCK_DIRECTORY_NAME);
            DeleteLocksFrom(Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + @"\Application Data\" +
                            VMWARE_LOCK_DIRECTORY_NAME);
        }

        private static void DeleteLocksFrom(string directory)
        {
            try
            {
                Logger.Get().WriteDebug(string.Format("DeleteLocks : Checking for VMware Locks in directory {0}",
                                                      directory));
                foreach (var lockFile in Directory.GetFiles(directory))
                {
                    try
                    {
                        DateTime fileDate = File.GetLastWriteTime(lockFile);
                        // Only files last written more than five minutes ago count as stale, e.g.
                        // one written ten minutes ago is deleted and one written three minutes ago
                        // is kept.
                        if (fileDate < DateTime.Now.AddMinutes(-5))
                        {
                            File.Delete(lockFile);
                            Logger.Get().WriteDebug(string.Format(@"DeleteLocks : Deleted {0} as its date was: {1}",
                                                                  lockFile, fileDate));
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one file is logged, and the loop moves on to the next file.
                        Logger.Get().WriteDebug(
                            string.Format(@"DeleteLocks : Error attempting to delete the file {0}: exception: {1}",
                                          lockFile, ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteDebug(string.Format(@"DeleteLocks : Error attempting to delete files from {0}: exception: {1}",
                                                      directory, ex.Message));
            }
        }

        internal static bool CleanUpVixMounts(ICommandAdapter commandAdapter, Zalvitec.BET.TargetDevice.ITargetDevice targetDevice)
        {
            ShellCommandVixclean shellCommandVixclean = new ShellCommandVixclean(targetDevice);
            // The command carries the target device's environment variables in addition to any it
            // already has.
            shellCommandVixclean.EnvironmentVariables.AddRange(targetDevice.GetEnvironmentVariables());

            try
            {
                Logger.Get().WriteDebug(string.Format("Vixclean on device {0} starting.", targetDevice.BuildCommandParameter()));
                commandAdapter.Execute(shellCommandVixclean);
                Logger.Get().WriteDebug(string.Format("Vixclean on device {0} successful.", targetDevice.BuildCommandParameter()));
                return true;
            }
            catch (Exception ex)
            {
                Logger.Get().WriteDebug(string.Format("Vixclean on device {0} failed: {1}", targetDevice.BuildCommandParameter(), ex.Message));
            }

            // Reached only when Execute threw; the exception message is logged, not rethrown.
            return false;
        }

        internal static bool IxlevanVmHasDisksMounted(IVirtualMachineNodeBE ixlevanVm, IVirtualMachineNodeBE vm)
        {
            try
            {
                Logger.Get().WriteDebug(string.Format("IxlevanVmHasDisksMounted check for {0} starting.", ixlevanVm.Name));
                // Compares every disk of ixlevanVm against every disk of vm and returns true on
                // the first matching base stub path. If either list is empty, the result is false.
                foreach (var disk in ixlevanVm.Disks)
                {
                    foreach (var mountedDisk in vm.Disks)
                    {
                        Zalvitec.Vmware.Vim.DatastorePath ixlevanDatastorePath = new Zalvitec.Vmware.Vim.DatastorePath(disk.BaseStubFileName);

                        // Equality is between DatastorePath values; the right side comes from an
                        // explicit cast of the mounted disk's base stub file name.
                        if (ixlevanDatastorePath == (Zalvitec.Vmware.Vim.DatastorePath)mountedDisk.BaseStubFileName)
                        {
                            Logger.Get().WriteDebug(string.Format("IxlevanVmHasDisksMounted check has found {0} still mounted.", mountedDisk.BaseStubFileName));
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteDebug(string.Format("IxlevanVmHasDisksMounted check for {0} failed ({1}).", ixlevanVm.Name, ex.Message));
                // Any exception, including one from building a DatastorePath, is logged and
                // treated as no mounted disk found.
                Logger.Get().WriteError(ex);
            }

            return false;
        }
    }
}
