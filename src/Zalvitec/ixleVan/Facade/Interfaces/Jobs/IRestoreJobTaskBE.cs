/*
 * Describes one restore task. It exposes read-only inputs: the save point to restore, the
 * repository, the target host, and the overwrite and power-on flags. It also carries a settable
 * restored virtual machine, a settable adapter factory and two operations of its own.
 */
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    public interface IRestoreJobTaskBE : IJobTaskBE<RestoreJobTaskBaseDTO>
    {
        RestoreSavePointBaseDTO RestoreSavePoint { get; }

        IRepositoryBE Repository { get; }

        IHostSystemNodeBE TargetHost { get; }

        bool OverwriteFlag { get; }
        bool PowerOnFlag { get; }

		/// <summary>
		/// This is the only settable inventory reference here; every other input above is
		/// read-only.
		/// </summary>
		IVirtualMachineNodeBE RestoredVm { get; set; }

		void SetFailoverToLan();
		bool IsDiskBeingWatched();
		IAdapterFactory AdapterFactory { get; set; }

    }

}
