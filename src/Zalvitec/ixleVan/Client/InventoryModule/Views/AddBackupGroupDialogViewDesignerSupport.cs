using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
  /// <summary>
  /// This override class is added to over come the reload of all derivates of <see cref="AddBackupGroupDialogView"/> when runtime generic parameters are changed. 
  /// This class is used by the GUI designer.
  /// </summary>
  public class AddBackupGroupDialogViewDesignerSupport : GenericBaseView<AddBackupGroupPresenter, IBackupGroupView>
  {

  }
}
