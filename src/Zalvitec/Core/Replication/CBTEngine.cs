/*
 * Replicates a source VM to its target using changed block tracking when the source supports it
 * and has it enabled, and otherwise hands the whole job to the differential engine it extends. For
 * each mapped disk it pairs the source command and undo path with the target flat file, and
 * applies a filter based on the disk's last recorded change id. It then runs one replication over
 * all the pairs. After success it stores the snapshot's new change ids in the configuration for a
 * later run, and filters are cleaned up however the run ends.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Zalvitec.Logging;

using Zalvitec.Core.Replication.Interfaces;
using Zalvitec.Core.Domain.Vmware;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.TaskFramework;
using Zalvitec.BET.Interfaces;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.Vmware.Vim;

namespace Zalvitec.Core.Replication
{
    internal class ChangeBlockTrackingEngine : DifferentialEngine
    {
        internal ChangeBlockTrackingEngine(EngineConfiguration configuration, IProgressRelayer relayTo, IAdapterFactory adapterFactory, IDependencyManagers dependencyManagers)
            : base(configuration, relayTo, adapterFactory, dependencyManagers)
        {
        }


        /// <summary>
        /// Replicates the virtual machine.
        /// </summary>
        protected override void ReplicateVirtualMachine(Task task)
        {
            try
            {
                // Both fallback paths return from inside the try, so CleanupFilters in the finally
                // block still runs for them.
                if (!SourceVm.IsCbtSupported)
                {
                    Logger.Get().WriteDebug(
                        "CBT not supported on SourceVm; using differential replication.");

                    base.ReplicateVirtualMachine(task);
                    return;
                }

                if (SourceVm.CbtState !=
                    Zalvitec.ixleVan.Facade.Enumerations.CBTStates.Enabled)
                {
                    Logger.Get().WriteDebug(
                        "CBT not enabled on SourceVm; using differential replication.");

                    base.ReplicateVirtualMachine(task);
                    return;
                }

                SetupSshSource();

                var outputFilter = TargetVm.Path.ParentDirectory.AsDatastoreUuidUnixPath();

                var sfpc = new List<ShellCommandReplicate.SourceFilePath>();
                var tfpc = new List<ShellCommandReplicate.TargetFilePath>();

                Dictionary<int, string> outputCommandsDict;
                Dictionary<int, string> outputUndoDict;

                // Retrieve source files
                RetrieveSourceFilesToReplicate(out outputCommandsDict, out outputUndoDict);

                // Maps each target disk to its stub file name; ToDictionary throws if two target
                // disks share a device key.
                var targetDict = TargetVm.Disks.ToDictionary(
                    x => x.DeviceKey,
                    y => y.BaseStubFileName);

                // Maps each device key to the flat file path in datastore-name Unix form; its keys
                // decide whether a mapped disk has a target to sync with.
                var targetDictII = TargetVm.Disks.ToDictionary(
                    x => x.DeviceKey,
                    y => (new DatastorePath(y.BaseFlatFileName)).AsDatastoreNameUnixPath());

                var diskMappingsKeys = Configuration.DiskMappings.ConvertAll(x => x.Key);

                var cbtMap = Configuration.CbtMapping;

                //Create Temp Directories
                CreateTempDirectories();

                foreach (var deviceKey in diskMappingsKeys)
                {
                    // Only disks that are in the configured disk mappings and also returned by
                    // RetrieveSourceFilesToReplicate are replicated, and such a key must also be
                    // present in outputUndoDict.
                    if (outputCommandsDict.ContainsKey(deviceKey))
                    {
                        if (!targetDictII.ContainsKey(deviceKey))
                        {
                            throw new ReplicateCommandException("Target virtual machine doesn't seem to have a disk in place to sync with the source virtual machine.");
                        }

                        using (PrepareDeviceMappingTask prepareDeviceMappingTask = new PrepareDeviceMappingTask(task, deviceKey.ToString()))
                        {
                            var sfp = new ShellCommandReplicate.SourceFilePath(
                                outputCommandsDict[deviceKey],
                                outputUndoDict[deviceKey],
                                true);

                            // With no stored CBT map, with ForceFull set, or with no entry for
                            // this key, GetChangeId yields "*"; otherwise the disk's stored id is
                            // handed to PerformFiltering.
                            var changeId = GetChangeId(deviceKey, cbtMap);
                            PerformFiltering(sfp, targetDictII[deviceKey], deviceKey, changeId, outputUndoDict[deviceKey]);

                            sfpc.Add(sfp);

                            var mapCopy = deviceKey;

                            var disk = SourceVm.Disks.Find((VirtualMachineDisk d) => d.DeviceKey == mapCopy);

                            PrepareDiskMapping(deviceKey, targetDictII, targetDict, disk, tfpc);
                        }

                        // Progress rises by one point per prepared disk, so five replicated disks
                        // add five percent before the transfer starts.
                        task.SetStatus(task.PercentCompleted + 1);
                    }
                }

                // All disk pairs go into a single replication call, made only after every disk has
                // been prepared.
                ReplicateFile(task, outputFilter, sfpc.ToArray(), tfpc.ToArray(), 3);

                // Reached only when ReplicateFile returns without throwing, so a failed run keeps
                // the previous change ids.
                UpdateDiskChangeIds();
            }
            finally
            {
                CleanupFilters();
            }
        }

        /// <summary>
        /// Builds a fresh CBT map for the target VM from the source snapshot's disk change ids and
        /// replaces the configured map with it. Any error is only logged as a warning, so the
        /// replication still counts as complete and the old map stays in place.
        /// </summary>
        private void UpdateDiskChangeIds()
        {
            try
            {
                var cbtMapping = new CbtMapping { VmName = TargetVm.Name, VmUuid = TargetVm.Uuid };
                var diskChangeIds = SourceVm.QueryDiskChangeIdsForSnapshot(SourceSnapshotMoRefId);
                foreach (var diskChangeId in diskChangeIds)
                {
                    cbtMapping.CbtMaps.Add(new CbtMapping.CbtMapEntry(
                        diskChangeId.Value, diskChangeId.Key));

                    Logger.Get().WriteDebug(
                        "Updated Cbt map DiskChangeIdValue:{0} DiskChangeIdKey:{1}",
                        diskChangeId.Value, diskChangeId.Key);
                }

                Configuration.CbtMapping = cbtMapping;
            }
            catch (Exception ex)
            {
                Logger.Get().WriteWarning(ex);
            }
        }

        /// <summary>
        /// Returns the stored change id for the disk. It returns "*" when there is no map, when
        /// ForceFull is set, or when no entry has this device key. If keys repeat, the first
        /// matching entry wins.
        /// </summary>
        private string GetChangeId(int deviceKey, ICbtMapping cbtMap)
        {
            if (cbtMap == null || ForceFull)
            {
                return "*";
            }

            foreach (var cbtMapping in cbtMap.CbtMaps)
            {
                if (cbtMapping.Key == deviceKey)
                {
                    return cbtMapping.ChangeId;
                }
            }

            return "*";
        }
    }
}
