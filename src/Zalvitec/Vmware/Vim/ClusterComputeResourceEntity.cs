/*
 * Specializes the compute resource entity for clusters, changing only the instance created when
 * cloning and the queried type name.
 */
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware.Vim
{
	public class ClusterComputeResourceEntity : ComputeResourceEntity
	{
		protected override VimEntity CreateInstance()
		{
			return new ClusterComputeResourceEntity();
		}

		public class QuerySpecs : ComputeResourceEntity.QuerySpecs
		{
			public override string Type
			{
				get { return "ClusterComputeResource"; }
			}
		}
	}
}
