using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Core.Domain.Vmware;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using Zalvitec.TaskFramework;
using DatastorePath = Zalvitec.Vmware.Vim.DatastorePath;

namespace Zalvitec.Core.Replication
{
    using AutoMapper;
    using BET.Interfaces;

    internal class SnapshotRotationEngine : DifferentialEngine
    {
        public SnapshotRotationEngine(EngineConfiguration configuration, IProgressRelayer relayTo, IAdapterFactory adapterFactory, IDependencyManagers dependencyManagers)
            : base(configuration, relayTo, adapterFactory, dependencyManagers)
        {
            #region Setup

            //Remove the source snapshot if we dont need it for anything.
            RemoveSourceSnapshot = false;

            #endregion
        }
        #region Utilities

        internal override Snapshot.SnapshotType SnapshotType
        {
            //Since we are always cleaning up and rotating snapshots, go ahead
            //just leave everything alone and let cleanup adjust the disk
            //settings if needed.
            get
            {
                return Snapshot.SnapshotType.DontTouch;
            }
        }

        protected override void PrepareSourceVirtualMachineForTargetReplication()
        {
            AdjustDiskUuidState();

            if (SourceVm.RootSnapshot == null || SourceVm.RootSnapshot.Children == null)
            {
                return;
            }

            SourceVm.RemoveConsolidatedHelperSnapshots();
            SourceVm.CheckForNonZalvitecSnapshots();
            SourceVm.RemoveOuterSnapshots(true, SourceVm.RootSnapshot.Children, Snapshot.SnapshotType.All);
            SourceVm.Refresh();
            SourceVm.CheckForNonZalvitecSnapshots();
        }

        /// <summary>
        /// Replicates the source virtual machine towards the target virtual machine.
        /// A full replication is done when there is no previous replica snapshot or
        /// a full replication is forced; otherwise only the delta disks are transferred
        /// and the previous replica snapshot is removed afterwards.
        /// </summary>
        /// <param name="task"></param>
        protected override void ReplicateVirtualMachine(Task task)
        {
            #region Setup

            string previousReplicaSnapshotMoRef = string.Empty;

            if (TargetVm.ParentHost.Version.Major < 4)
            {
                //get CIDs before changing the disk type to legacy format
                RetrieveCidsForDisksBySsh();
            }

            if (SourceVm.RootSnapshot != null)
            {
                previousReplicaSnapshotMoRef = SourceVm.RootSnapshot.MoRefId;
            }


            //Transfer creation of two separate sections of the target virtual machines descriptor and all of the
            //data disks to the alternate channel.
            SetupSshSource();

            #endregion

            bool enableCbt;

            //Make sure we always force at least one full backup if a full backup is being done
            //for the current job.
            if (string.IsNullOrEmpty(previousReplicaSnapshotMoRef) || ForceFull)
            {
                Logger.Get().WriteInfo("Performing full vm replication of vm: {0} towards target: {1}.", SourceVm.VimName, TargetVm.VimName);

                //Remove any previous differential.
                if (!string.IsNullOrEmpty(previousReplicaSnapshotMoRef))
                {
                    SourceVm.RemoveSnapshot(previousReplicaSnapshotMoRef, false);
                    SourceVm.Refresh();
                }

                enableCbt = SourceVm.IsCbtSupported && SourceVm.CbtState == Zalvitec.ixleVan.Facade.Enumerations.CBTStates.enabled;
                base.ReplicateVirtualMachine(task, enableCbt);
                return;
            }
            else
            {
                Logger.Get().WriteInfo("Performing changed block replication of vm: {0} towards target: {1}.", SourceVm.VimName, TargetVm.VimName);
            }

            //Snapshot for possible revert and delete
            string failureSnapshot = string.Empty;

            try
            {
                #region CBT Diffrential Replication

                TargetVm.Refresh();

                var targetFolder = TargetVm.Path.ParentDirectory.AsDatastoreUuidUnixPath();
                var files = new List<ShellCommandReplicate.SourceFilePath>();
                var targets = new List<ShellCommandReplicate.TargetFilePath>();

                //grab source virtual machines current delta disks.
                var sourceDeltas = SourceVm.Disks.ToDictionary(
                    x => x.DeviceKey,
                    y => new DatastorePath(
                             y.FlatFileName.Replace("-flat.vmdk", "-delta.vmdk")).AsDatastoreNameUnixPath());

                //grab the source virtual machines current diskStubs.
                var sourceDiskStub = SourceVm.Disks.ToDictionary(
                    x => x.DeviceKey,
                    y => y.BaseStubFileName);

                var targetDiskStub = TargetVm.Disks.ToDictionary(
                    x => x.DeviceKey,
                    y => y.BaseStubFileName);

                //grab the target virtual machines current delta disks.
                var targetDeltas = TargetVm.Disks.ToDictionary(
                    x => x.DeviceKey,
                    y => new DatastorePath(
                             y.FlatFileName.Replace("-flat.vmdk", "-delta.vmdk")).AsDatastoreNameUnixPath());

                //Get list of mappings to modify.
                var mappingsKeys = Configuration.DiskMappings.ConvertAll(x => x.Key);
                foreach (int mapKey in mappingsKeys)
                {
                    if (!sourceDeltas.ContainsKey(mapKey))
                    {
                        continue;
                    }

                    if (!targetDeltas.ContainsKey(mapKey))
                    {
                        throw new ReplicateCommandException(
                            "Target virtual machine doesn't seem to have a disk in place to sync with the source virtual machine.");
                    }

                    using (new PrepareDeviceMappingTask(task, mapKey.ToString()))
                    {
                        //get original source delta filename
                        files.Add(new ShellCommandReplicate.SourceFilePath(sourceDeltas[mapKey], sourceDiskStub[mapKey], false));

                        //get cur disk from index.
                        int mapCopy = mapKey;
                        VirtualMachineDisk diskStub = SourceVm.Disks.Find(d => d.DeviceKey == mapCopy);

                        PrepareDiskMapping(mapKey, targetDeltas, targetDiskStub, diskStub, targets);
                    }

                    task.SetStatus(task.PercentCompleted + 1);
                }

                HaveToolsPerformSizeCheck = false;
                ReplicateFile(task, targetFolder, files.ToArray(), targets.ToArray(), 3);

                //Remove the original replica
                int attempts = 0;
                while (true)
                {
                    try
                    {
                        SourceVm.RemoveSnapshot(previousReplicaSnapshotMoRef, false);
                        break;
                    }
                    catch (Exception e)
                    {
                        Logger.Get().WriteError("SNRE replicate vm exception: {0}", e.Message);
                        Logger.Get().WriteError(e);
                        if (e.Message.Contains("concurrent modification") && attempts < 3)
                        {
                            attempts++;
                            continue;
                        }
                        if (attempts < 3)
                        {
                            attempts++;
                        }
                        else
                        {
                            throw;
                        }
                    }
                }

                SuccessfulSnapshotRotation = true;

                task.SetStatus(task.PercentCompleted + 1);

                #endregion CBT Diffrential Replication
            }
            catch (Exception)
            {
                //Revert to old snapshot
                if (!string.IsNullOrEmpty(failureSnapshot))
                {
                    TargetVm.RevertToSnapshot(failureSnapshot);
                }
                throw;
            }
            finally
            {
                HaveToolsPerformSizeCheck = true;

                //Clear Cbt Comparison Id which could have been captured even if the transport failed.
                Configuration.CbtMapping = null;
            }
        }
        #endregion
    }
}
