using System;
using Zalvitec.TaskFramework;

namespace Zalvitec.ixleVan.Domain.Inventory
{
    // The container nodes (folder, datacenter, compute resource, cluster) hold no properties, connection or snapshot
    // information of their own to retrieve, as the resource pool and virtual center nodes.

    public partial class DatacenterNodeBE
    {
        public override void RetrieveFullProperties(IProgressable task)
        {
            throw new NotImplementedException();
        }

        public override void RetrieveConnectionInfos(IProgressable task)
        {
            throw new NotImplementedException();
        }

        public override void RetrieveSnapshotInfos(IProgressable task)
        {
            throw new NotImplementedException();
        }
    }

    public partial class FolderNodeBE
    {
        public override void RetrieveFullProperties(IProgressable task)
        {
            throw new NotImplementedException();
        }

        public override void RetrieveConnectionInfos(IProgressable task)
        {
            throw new NotImplementedException();
        }

        public override void RetrieveSnapshotInfos(IProgressable task)
        {
            throw new NotImplementedException();
        }
    }

    // A host has no snapshots.
    public partial class HostSystemNodeBE
    {
        public override void RetrieveSnapshotInfos(IProgressable task)
        {
        }
    }

    public partial class ComputeResourceNodeBE
    {
        public override void RetrieveFullProperties(IProgressable task)
        {
            throw new NotImplementedException();
        }

        public override void RetrieveConnectionInfos(IProgressable task)
        {
            throw new NotImplementedException();
        }

        public override void RetrieveSnapshotInfos(IProgressable task)
        {
            throw new NotImplementedException();
        }
    }

    public partial class ClusterComputeResourceNodeBE
    {
        public override void RetrieveFullProperties(IProgressable task)
        {
            throw new NotImplementedException();
        }

        public override void RetrieveConnectionInfos(IProgressable task)
        {
            throw new NotImplementedException();
        }

        public override void RetrieveSnapshotInfos(IProgressable task)
        {
            throw new NotImplementedException();
        }
    }
}
