/*
 * Savepoint creator variant that, after the base preparation, strips snapshot data from the source
 * VM configuration. The configuration XML later written to the repository therefore carries no
 * root snapshot, no current snapshot and no layouts.
 */
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;

namespace Zalvitec.ixleVan.Domain.Engine.Savepoint
{
	internal class VddkSavepointCreator : SavepointCreator
	{
		public VddkSavepointCreator(IProgressable parentTask, SavepointInformation info, ISavePointFactory savePointFactory)
			: base(parentTask, info, savePointFactory)
		{
		}

		/// <summary>
		/// SourceVm must be set, since the snapshot clearing dereferences it without a check.
		/// </summary>
		protected override void PrepareForSavepointCreation()
		{
			base.PrepareForSavepointCreation();
			RemoveSnapshotConfiguration();
		}

		private void RemoveSnapshotConfiguration()
		{
			ClearRootSnapshot();
			ClearCurrentSnapshot();
			ClearSnapshotLayouts();
		}

		private void ClearRootSnapshot()
		{
			Info.SourceVm.VMConfiguration.RootSnapshot = null;
		}

		private void ClearCurrentSnapshot()
		{
			Info.SourceVm.VMConfiguration.CurrentSnapshot = string.Empty;
			Info.SourceVm.CurrentSnapshotMoRefId = string.Empty;
		}

		private void ClearSnapshotLayouts()
		{
			// SnapshotLayouts may be null; only an existing list is emptied.
			if (Info.SourceVm.VMConfiguration.SnapshotLayouts != null)
			{
				Info.SourceVm.VMConfiguration.SnapshotLayouts.Clear();
			}
		}
	}
}
