/*
 * Embeds two lists in a startup wizard page, one for virtual centers and one for hosts, by having
 * child work items of the root work item render into the page's two deck workspaces each time the
 * page is shown. Each child work item is looked up by a string ID and created under that ID only
 * when the lookup returns null, so repeated calls reuse the same controller instance. The
 * presenter calls back through the view interface to open add and edit dialogs, push
 * connection-status changes or a host wait image into the lists, and toggle the wizard's Next and
 * Back buttons. The button toggles rely on ShowView having stored the wizard first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
using Zalvitec.ixleVan.Client.InventoryModule.Views;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters;
using ixleVanProperties = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings;
using Zalvitec.ixleVan.Facade.DTO;
using HostInfoDTO = Zalvitec.Common.DTO.Authorization.Vmware.HostConnectionDTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Views
{
   [SmartPart]
   public partial class HostAndVCInformationView : WizardPage, IHostAndVCInformationView
   {
      /// <summary>
      /// Assigned only by the Presenter setter, which also points the presenter back at this view.
      /// </summary>
      HostAndVCInformationView_Presenter _presenter;
      /// <summary>
      /// The wizard that raised the last ShowFromNext or ShowFromBack, taken from the event sender.
      /// It stays null until ShowView runs, and InvalidSettings and ValidSettings read it, so those
      /// need ShowView to have run with a Wizard sender.
      /// </summary>
      Wizard WizardContainer;
      #region Root

      /// <summary>
      /// Holds the workspaces and child work items used by every lookup in this class; filled in
      /// through RootWorkItem.
      /// </summary>
      WorkItem rootWorkItem;
      #endregion

      /// <summary>
      /// Constructor
      /// </summary>
      public HostAndVCInformationView()
      {
         // Must come first because it creates the group boxes whose Text is overwritten below.
         InitializeComponent();
         Load += new EventHandler(HostAndVCInformationView_Load);
         // The same handler serves both directions, so the lists are shown again whenever the page
         // becomes current, whether it is reached by Next or by Back.
         ShowFromNext += new EventHandler(ShowView);
         ShowFromBack += new EventHandler(ShowView);
         CloseFromNext += new PageEventHandler(CloseView);
         CloseFromBack += new PageEventHandler(CloseView);
         CloseFromCancel += new PageEventHandler(CloseView);
         AccessibleDescription = ixleVanProperties.VirtualCenterAndInfoDescription;
         AccessibleName = ixleVanProperties.VirtualCenterAndHostInfo;
         // These localized strings replace the designer's placeholder group box text.
         groupBoxVcList.Text = ixleVanProperties.VirtualCenters;
         groupBoxHostList.Text = ixleVanProperties.Hosts;
      }

      #region Dependency Properties

      /// <summary>
      /// CreateNew has the builder make a fresh presenter for this view; the setter hands the view
      /// back so the presenter can call the IHostAndVCInformationView members.
      /// </summary>
      [CreateNew]
      public HostAndVCInformationView_Presenter Presenter
      {
         set
         {
            _presenter = value;
            _presenter.View = this;
         }
      }


      /// <summary>
      /// Must be injected before ShowView or any interface method runs, since all of them
      /// dereference rootWorkItem.
      /// </summary>
      [ServiceDependency]
      public WorkItem RootWorkItem
      {
         set { this.rootWorkItem = value; }
      }


      #endregion

      #region Event Handlers


      void HostAndVCInformationView_Load(object sender, EventArgs e)
      {

      }

      void ShowView(object sender, EventArgs e)
      {
         // The keys match the Name values the designer gives the two DeckWorkspace controls, so
         // renaming a control means changing its key here too.
         IWorkspace inventoryHostWorkspace = this.rootWorkItem.Workspaces["WorkspaceVCList"];
         IWorkspace addHostWorkspace = this.rootWorkItem.Workspaces["WorkspaceHostList"];

         // On the first show nothing is registered under the ID, so the null check below creates
         // the work item; later shows reuse it. The list is shown with a
         // HostAndVCInformationViewInputArgs flag of true, while the host list below gets false.
         ControlledWorkItem<Zalvitec.ixleVan.Client.InventoryModule.WorkItems.InventoryGridViewWorkItemController> workItem = rootWorkItem.WorkItems.Get<ControlledWorkItem<Zalvitec.ixleVan.Client.InventoryModule.WorkItems.InventoryGridViewWorkItemController>>(WorkItemNames.WORKITEM_ID_INVENTORY_DIR_VC);

         if (workItem == null)
            workItem = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<Zalvitec.ixleVan.Client.InventoryModule.WorkItems.InventoryGridViewWorkItemController>>(WorkItemNames.WORKITEM_ID_INVENTORY_DIR_VC);
         

         //open
         workItem.Controller.Show(inventoryHostWorkspace, new HostAndVCInformationViewInputArgs(true));

         // ModifyHostConnectionStatus and ShowHostsLoadingWaitImage use the same ID and type, so
         // they reach the controller shown here.
         ControlledWorkItem<HostCredentialWorkItemController> workItemHostAdd = rootWorkItem.WorkItems.Get<ControlledWorkItem<HostCredentialWorkItemController>>(WorkItemNames.WORKITEM_ID_INVENTORY_DIR_HOST);

         if (workItemHostAdd == null)
            workItemHostAdd = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<HostCredentialWorkItemController>>(WorkItemNames.WORKITEM_ID_INVENTORY_DIR_HOST);

         workItemHostAdd.Controller.Show(addHostWorkspace, new HostAndVCInformationViewInputArgs(false));

         // Stored after both lists are shown; the as cast yields null when the sender is not a
         // Wizard.
         WizardContainer = sender as Wizard;

      }

      void CloseView(object sender, PageEventArgs e)
      {

      }
      #endregion

      #region IHostAndVCInformationView Members

      /// <summary>
      /// Disables both Next and Back so the user cannot leave the page while the settings are
      /// invalid; ValidSettings turns both back on.
      /// </summary>
      public void InvalidSettings()
      {
         WizardContainer.NextEnabled = false;
         WizardContainer.BackEnabled = false;
      }

      public void ValidSettings()
      {
         WizardContainer.NextEnabled = true;
         WizardContainer.BackEnabled = true;
      }

      /// <summary>
      /// Only VirtualCenter opens the virtual center dialog; every other ConnectionTypes value,
      /// Host included, opens the host dialog.
      /// </summary>
      public void ShowAddDialog(ConnectionTypes type)
      {
         if (type == ConnectionTypes.VirtualCenter)
         {
            ShowAddVCDialog();
         }
         else
         {
            ShowAddHostDialog();
         }
      }

      /// <summary>
      /// The Add suffix keeps this work item apart from the host list one registered under the bare
      /// ID. The dialog is opened for ConnectionTypes.Host with an empty string.
      /// </summary>
      void ShowAddHostDialog()
      {

         ControlledWorkItem<AddHostConnectionWorkItemController> controller =
                      rootWorkItem.WorkItems.Get<ControlledWorkItem<AddHostConnectionWorkItemController>>(
                          WorkItemNames.WORKITEM_ID_INVENTORY_DIR_HOST + "Add");
         if (controller == null)
            controller =
                rootWorkItem.WorkItems.AddNew<ControlledWorkItem<AddHostConnectionWorkItemController>>(
                    WorkItemNames.WORKITEM_ID_INVENTORY_DIR_HOST + "Add");

         (controller.Controller as AddHostConnectionWorkItemController).ShowDialog(
             new AddConnectionWorkItemInputArgs(ConnectionTypes.Host, string.Empty));


      }

      /// <summary>
      /// The branch is chosen by args.ConnectionType, not by TDTO. Items is converted with as, so
      /// if it is not a List of the matching DTO type, the edit method receives null.
      /// </summary>
      public void ShowModifyDialog<TDTO>(ConnectionModifyEventArgs<TDTO> args) where TDTO : DTOBase
      {
         if (args.ConnectionType == ConnectionTypes.VirtualCenter)
         {
            ShowModifyVCDialog(args.Items as List<InventoryNodeDTO>);
         }
         else
         {
            ShowModifyHostDialog(args.Items as List<HostInfoDTO>);
         }
      }


      /// <summary>
      /// Uses the same ID and type as the virtual center list in ShowView, so the status change
      /// reaches the grid on screen. If ShowView has not run yet, a new work item is created here
      /// and receives the update without having been shown.
      /// </summary>
      public void ModifyVCConnectionStatus(ConnectionModifyEventArgs<InventoryNodeDTO> args)
      {
         ControlledWorkItem<InventoryGridViewWorkItemController> controller =
                     rootWorkItem.WorkItems.Get<ControlledWorkItem<InventoryGridViewWorkItemController>>(
                         WorkItemNames.WORKITEM_ID_INVENTORY_DIR_VC);
         if (controller == null)
            controller =
               rootWorkItem.WorkItems.AddNew<ControlledWorkItem<InventoryGridViewWorkItemController>>(
                   WorkItemNames.WORKITEM_ID_INVENTORY_DIR_VC);

         (controller.Controller as InventoryGridViewWorkItemController).ModifyVCItemStatus(args);
      }

      /// <summary>
      /// Host counterpart of ModifyVCConnectionStatus, reaching the host list controller that
      /// ShowView shows.
      /// </summary>
      public void ModifyHostConnectionStatus(ConnectionModifyEventArgs<HostInfoDTO> args)
      {
         ControlledWorkItem<HostCredentialWorkItemController> controller =
                rootWorkItem.WorkItems.Get<ControlledWorkItem<HostCredentialWorkItemController>>(
                    WorkItemNames.WORKITEM_ID_INVENTORY_DIR_HOST);

         if (controller == null)
            controller =
                       rootWorkItem.WorkItems.AddNew<ControlledWorkItem<HostCredentialWorkItemController>>(
                           WorkItemNames.WORKITEM_ID_INVENTORY_DIR_HOST);

         (controller.Controller as HostCredentialWorkItemController).ModifyHostItemStatus(args);
      }

      /// <summary>
      /// Passes data unchanged to the host list controller, found or created the same way as in
      /// ShowView.
      /// </summary>
      public void ShowHostsLoadingWaitImage(string data)
      {
         ControlledWorkItem<HostCredentialWorkItemController> controller =
                    rootWorkItem.WorkItems.Get<ControlledWorkItem<HostCredentialWorkItemController>>(
                        WorkItemNames.WORKITEM_ID_INVENTORY_DIR_HOST);
         if (controller == null)
            controller =
                rootWorkItem.WorkItems.AddNew<ControlledWorkItem<HostCredentialWorkItemController>>(
                    WorkItemNames.WORKITEM_ID_INVENTORY_DIR_HOST);

         (controller.Controller as HostCredentialWorkItemController).ShowHostsLoadingWaitImage(data);
      }

      #endregion



      /// <summary>
      /// Virtual center counterpart of ShowAddHostDialog, under the Add suffix and opened for
      /// ConnectionTypes.VirtualCenter.
      /// </summary>
      void ShowAddVCDialog()
      {
         ControlledWorkItem<AddVcConnectionWorkItemController> controller =
                     rootWorkItem.WorkItems.Get<ControlledWorkItem<AddVcConnectionWorkItemController>>(
                         WorkItemNames.WORKITEM_ID_INVENTORY_DIR_VC + "Add");
         if (controller == null)
            controller =
                rootWorkItem.WorkItems.AddNew<ControlledWorkItem<AddVcConnectionWorkItemController>>(
                    WorkItemNames.WORKITEM_ID_INVENTORY_DIR_VC + "Add");

         (controller.Controller as AddVcConnectionWorkItemController).ShowDialog(
             new AddConnectionWorkItemInputArgs(ConnectionTypes.VirtualCenter, string.Empty));
      }

      /// <summary>
      /// The Edit suffix keeps the edit work item separate from both the list and the Add one.
      /// Items is passed as received and may be null when ShowModifyDialog's cast fails.
      /// </summary>
      void ShowModifyVCDialog(List<InventoryNodeDTO> items)
      {
         ControlledWorkItem<EditVcConnectionWorkItemController> controller =
                        rootWorkItem.WorkItems.Get<ControlledWorkItem<EditVcConnectionWorkItemController>>(
                            WorkItemNames.WORKITEM_ID_INVENTORY_DIR_VC + "Edit");
         if (controller == null)
            controller =
                   rootWorkItem.WorkItems.AddNew<ControlledWorkItem<EditVcConnectionWorkItemController>>(
                       WorkItemNames.WORKITEM_ID_INVENTORY_DIR_VC + "Edit");

         (controller.Controller as EditVcConnectionWorkItemController).EditVCs(items);
      }

      /// <summary>
      /// Host counterpart of ShowModifyVCDialog, under the host ID with the Edit suffix.
      /// </summary>
      void ShowModifyHostDialog(List<HostInfoDTO> items)
      {
         ControlledWorkItem<EditHostConnectionWorkItemController> controller =
                        rootWorkItem.WorkItems.Get<ControlledWorkItem<EditHostConnectionWorkItemController>>(
                            WorkItemNames.WORKITEM_ID_INVENTORY_DIR_HOST + "Edit");
         if (controller == null)
            controller =
                   rootWorkItem.WorkItems.AddNew<ControlledWorkItem<EditHostConnectionWorkItemController>>(
                       WorkItemNames.WORKITEM_ID_INVENTORY_DIR_HOST + "Edit");

         (controller.Controller as EditHostConnectionWorkItemController).EditHosts(items);
      }
   }
}
