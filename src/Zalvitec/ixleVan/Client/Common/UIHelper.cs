/*
 * Static helpers that place Infragistics toolbar and menu tools, dock panes and explorer-bar
 * groups into a composite UI shell and tie them to work item commands. The add methods create or
 * reuse a tool and set its caption, priority and images. They place it in a popup menu or toolbar
 * after every existing tool whose priority is not greater than its own, then register it as an
 * invoker of the command's "ToolClick" event. The remove methods take the tool out of the menu or
 * toolbar and detach it from the command. The dock helpers find the workspace registered under
 * WorkspaceNames.DockMainWorkSpace and show, hide or fly out the pane that holds a view.
 */
using System;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Drawing;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinDock;
using Zalvitec.ixleVan.Client.Common.CustomWorkspaces;
using Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites;

using System.Collections.Generic;


namespace Zalvitec.ixleVan.Client.Common
{
	public class UIHelper
    {
        public const string ToolsMenuKey = "ToolsPopUpMenu";

        /// <summary>
        /// Passes enabled as true and int.MaxValue as the merge order; no priority can be greater
        /// than that, so the button goes after every existing entry in the popup.
        /// </summary>
        public static ButtonTool AddPopupButtonTool( RootToolsCollection rootColl, ToolsCollection popupColl, WorkItem workItem, string text, string command, Shortcut shortcutKey, Bitmap image32x32 )
        {
            return AddPopupButtonTool( rootColl, popupColl, workItem, text, command, shortcutKey, image32x32, true, int.MaxValue );
        }

        /// <summary>
        /// Same as the main overload with enabled fixed to true.
        /// </summary>
        public static ButtonTool AddPopupButtonTool( RootToolsCollection rootColl, ToolsCollection popupColl, WorkItem workItem, string text, string command, Shortcut shortcutKey, Bitmap image32x32, int mergeOrder )
        {
            return AddPopupButtonTool( rootColl, popupColl, workItem, text, command, shortcutKey, image32x32, true, mergeOrder );
        }

        /// <summary>
        /// Builds a new ButtonTool keyed by command on every call. The tool is added to the root
        /// collection before InsertTool, because InsertTool refers to a root tool by its key and
        /// places an instance of it in the popup.
        /// </summary>
        public static ButtonTool AddPopupButtonTool( RootToolsCollection rootColl, ToolsCollection popupColl, WorkItem workItem, string text, string command, Shortcut shortcutKey, Bitmap image32x32, bool enabled, int mergerOrder )
		{
			ButtonTool buttonTool = new ButtonTool( command );
			buttonTool.SharedProps.Caption = text;
			// Priority doubles as the merge order that the insertion loop below compares against.
			buttonTool.SharedProps.Priority = mergerOrder;
			buttonTool.SharedProps.AppearancesSmall.Appearance.Image = image32x32;
			buttonTool.SharedProps.Enabled = enabled;

			rootColl.AddRange ( new ToolBase[] { buttonTool } );

			// Counts the leading popup tools whose priority is not greater than mergerOrder. For
			// example, with priorities 10, 20, 30 and mergerOrder 20, the count passes 10 and 20
			// and stops at 30, giving position 2, so ties go after existing equal priorities. The
			// result is only ordered if the popup is already sorted by priority.
			int insertPosition = 0;
            foreach (ToolBase tool in popupColl.All)
            {
                if (tool.SharedProps.Priority > mergerOrder)
                {
                    break;
                }

                insertPosition++;
            }

			popupColl.InsertTool ( insertPosition, command );

            // Connects the tool's ToolClick event to the command, so a click runs the command's
            // handlers.
            workItem.Commands[command].AddInvoker( buttonTool, "ToolClick" ); 
			return buttonTool;
		}

        /// <summary>
        /// Finds the first root tool whose key equals command. It clears that tool's child tools
        /// when it is a PopupMenuTool, then removes the tool. The command invoker is detached only
        /// when the removed tool is a PopupMenuTool.
        /// </summary>
        public static void RemovePopupButtonTool(RootToolsCollection rootColl, WorkItem workItem, string command)
        {
            PopupMenuTool popupMenuTool = null;
            ToolBase theTool = null;

            foreach (ToolBase tool in rootColl)
            {
                if (tool.Key == command)
                {
                    popupMenuTool = tool as PopupMenuTool;
                    if (popupMenuTool != null)
                    {
                        popupMenuTool.Tools.Clear();
                    }
                    theTool = tool;
                    break;
                }
            }

            // Removal happens after the loop, so the collection is not changed while it is being
            // enumerated.
            if (theTool!=null)
            {
                rootColl.Remove(theTool);
            }
            if (popupMenuTool != null)
            {
                workItem.Commands[command].RemoveInvoker(popupMenuTool, "ToolClick");
            }
        }

        /// <summary>
        /// Reuses a root tool that already has this key, so calling again updates its caption,
        /// shortcut, priority and images instead of adding a duplicate. The cast throws if a tool
        /// of another type already uses the key.
        /// </summary>
        public static ButtonTool AddButtonTool(Infragistics.Practices.CompositeUI.WinForms.UltraToolbarsManagerWorkspace toolbarManager, string toolbarId, WorkItem workItem, string text, string command, Shortcut shortcutKey, Bitmap image32x32, int mergeOrder)
        {
            ButtonTool buttonTool;
            if (toolbarManager.Tools.Exists(command))
            {
                buttonTool = (ButtonTool)toolbarManager.Tools[command];
            }
            else
            {
                buttonTool = new ButtonTool(command);
                toolbarManager.Tools.Add(buttonTool);
            }
            buttonTool.SharedProps.Priority = mergeOrder;
            buttonTool.SharedProps.Caption = text;
            buttonTool.SharedProps.Shortcut = shortcutKey;

            // Shows text on menus and only the image on toolbars; the same bitmap is set in all
            // four small and large, menu and toolbar appearances.
            buttonTool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool.SharedProps.AppearancesSmall.AppearanceOnMenu.TextVAlign = Infragistics.Win.VAlign.Middle;
            buttonTool.SharedProps.AppearancesSmall.AppearanceOnMenu.Image = image32x32;
            buttonTool.SharedProps.AppearancesLarge.AppearanceOnMenu.TextVAlign = Infragistics.Win.VAlign.Middle;
            buttonTool.SharedProps.AppearancesLarge.AppearanceOnMenu.Image = image32x32;

            buttonTool.SharedProps.AppearancesSmall.AppearanceOnToolbar.TextVAlign = Infragistics.Win.VAlign.Middle;
            buttonTool.SharedProps.AppearancesSmall.AppearanceOnToolbar.Image = image32x32;
            buttonTool.SharedProps.AppearancesLarge.AppearanceOnToolbar.TextVAlign = Infragistics.Win.VAlign.Middle;
            buttonTool.SharedProps.AppearancesLarge.AppearanceOnToolbar.Image = image32x32;

            UltraToolbar toolbar;
            // Creates the toolbar on first use when no toolbar has this id.
            if (toolbarManager.Toolbars.IndexOf(toolbarId) < 0)
            { 
                toolbar = new UltraToolbar(toolbarId);
                toolbarManager.Toolbars.AddRange(new UltraToolbar[] { toolbar });
            }
            else
            {
                toolbar = toolbarManager.Toolbars[toolbarId];
            }

            // Inserts the tool only when it is not already on the toolbar, keeping the same
            // priority ordering as the popup insertion.
            if (toolbar.Tools.IndexOf(buttonTool.Key) < 0)
            {
                int insertPosition = 0;
                foreach (ToolBase tool in toolbar.Tools)
                {
                    if (tool.SharedProps.Priority > mergeOrder)
                    {
                        break;
                    }

                    insertPosition++;
                }

                toolbar.Tools.InsertTool(insertPosition, command);
            }

            // Set on every call because RemoveButtonTool hides a toolbar once its last tool is
            // removed.
            toolbar.Visible = true;

            // The invoker is attached to the instance on this toolbar, not to the root tool. It is
            // added only when the command has no adapters yet, so repeated calls do not register a
            // second click handler.
            ToolBase newTool = toolbarManager.Toolbars[toolbarId].Tools[command];
            if (workItem.Commands[command].Adapters.Count == 0)
            {
                workItem.Commands[command].AddInvoker(newTool, "ToolClick");
            }

            return buttonTool;
        }

        /// <summary>
        /// The toolbar must exist, because the indexer is used without a check. The method returns
        /// quietly if the command is not on it. Only the toolbar instance is removed; the root tool
        /// stays in toolbarManager.Tools, so a later AddButtonTool reuses it.
        /// </summary>
        public static void RemoveButtonTool( Infragistics.Practices.CompositeUI.WinForms.UltraToolbarsManagerWorkspace toolbarManager, string toolbarId, WorkItem workItem, string command )
        {
            var existingTool = toolbarManager.Toolbars[toolbarId];
            if ( !existingTool.Tools.Exists( command ) )
            {
                return;
            }

            ToolBase toolItem = toolbarManager.Toolbars[toolbarId].Tools[command];

            toolbarManager.Toolbars[toolbarId].Tools.Remove( toolItem );
            // Hides the emptied toolbar; AddButtonTool makes it visible again.
            if (toolbarManager.Toolbars[toolbarId].Tools.Count == 0)
            {
                toolbarManager.Toolbars[toolbarId].Visible = false;
            }
            // Uses the same toolbar instance that AddButtonTool attached as the invoker.
            workItem.Commands[command].RemoveInvoker( toolItem, "ToolClick" );
        }

        /// <summary>
        /// The tool is keyed by its text, not by command. Images are applied only when a bitmap is
        /// given. The tool is added to each site that is not null, and it is wired to the command
        /// only when command is not null.
        /// </summary>
        public static StateButtonTool AddStateButtonTool(WorkItem workItem, UIExtensionSite parentMenuItem, UIExtensionSite toolStrip, string text, string command, Shortcut shortcutKey, Bitmap image32x32, bool isChecked)
        {
            StateButtonTool sbt = new StateButtonTool(text);
            sbt.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayToolImage;

            sbt.SharedProps.Caption = text;
            sbt.Checked = isChecked;

            sbt.SharedProps.Shortcut = shortcutKey;


            if (image32x32 != null)
            {
                sbt.SharedProps.DisplayStyle = ToolDisplayStyle.ImageOnlyOnToolbars;

                sbt.SharedProps.AppearancesSmall.AppearanceOnMenu.TextVAlign = Infragistics.Win.VAlign.Middle;
                sbt.SharedProps.AppearancesSmall.AppearanceOnMenu.Image = image32x32;

                sbt.SharedProps.AppearancesLarge.AppearanceOnMenu.TextVAlign = Infragistics.Win.VAlign.Middle;
                sbt.SharedProps.AppearancesLarge.AppearanceOnMenu.Image = image32x32;


                sbt.SharedProps.AppearancesSmall.AppearanceOnToolbar.TextVAlign = Infragistics.Win.VAlign.Middle;
                sbt.SharedProps.AppearancesSmall.AppearanceOnToolbar.Image = image32x32;

                sbt.SharedProps.AppearancesLarge.AppearanceOnToolbar.TextVAlign = Infragistics.Win.VAlign.Middle;
                sbt.SharedProps.AppearancesLarge.AppearanceOnToolbar.Image = image32x32;
            }


            if (parentMenuItem != null)
            {
                // Keeps the tool returned by the menu site, so the tool stored in the menu is the
                // one added to the tool strip and wired to the command.
                sbt = parentMenuItem.Add(sbt);
            }
            if (toolStrip != null)
            {
                toolStrip.Add(sbt);
            }

            if (command != null)
            {
                workItem.Commands[command].AddInvoker((ToolBase)sbt, "ToolClick");
            }

            return sbt;
        }


        /// <summary>
        /// Undoes AddStateButtonTool for the instance it returned: removes item from each site that
        /// is not null and detaches the invoker when command is not null.
        /// </summary>
        public static void RemoveStateButtonTool(WorkItem workItem, UIExtensionSite parentMenuItem, UIExtensionSite toolStrip, string text, string command, Shortcut shortcutKey, Bitmap image32x32, bool isChecked, StateButtonTool item)
        {
            if (parentMenuItem != null)
            {
                parentMenuItem.Remove(item);
            }
            if (toolStrip != null)
            {
                toolStrip.Remove(item);
            }

            if (command != null)
            {
                workItem.Commands[command].RemoveInvoker((ToolBase)item, "ToolClick");
            }
        }

        /// <summary>
        /// Matches an existing pane by the runtime type of its control, not by instance, and the
        /// found flag lets only the first match act. A match has its visibility toggled; with no
        /// match, the smart part is shown in a new dock area. The cast throws if the workspace is
        /// not an UltraDockWorkspace.
        /// </summary>
        public static void AddDockArea( WorkItem workItem, object smartPart, SmartPartInfo smartPartInfo )
		{
            UltraDockWorkspace dockingWorkSpace = (UltraDockWorkspace)workItem.Workspaces[WorkspaceNames.DockMainWorkSpace];
			bool found = false;
			foreach ( DockableControlPane cp in dockingWorkSpace.ControlPanes )
			{
                if (cp.Control.GetType() == smartPart.GetType() && !found)
				{
					found = true;
					// The Content is already shown
					if ( cp.DockedState == DockedState.Floating )
					{
						// The Content might be closed
						if ( cp.Closed )
                        {
							// A floating pane that is closed is reopened; one that is open is
							// closed, so repeated calls toggle it.
							cp.Show();
                        }
						else // Close the floating Window
						{
							cp.Close();
						}
					}
					else if ( cp.DockedState == DockedState.Docked ) // The Pane is Docked
					{
						// We have to manipulate the window to bring it to front
						if ( cp.IsVisible || cp.IsFlyoutPaneDisplayed )
						{
							// Already visible -> Hide it
							if ( cp.Pinned )
							{
								// A pinned visible pane is unpinned and then flown in, so it
								// collapses to a tab.
								cp.Unpin();

								cp.Manager.FlyIn( true );
							}
							else
							{
								if ( cp.IsFlyoutPaneDisplayed )
								{
									cp.Manager.FlyIn( true );
								}
								else
								{
									// Unpinned and visible but not flown out, so this call flies
									// it out.
									cp.Flyout( true, true );
								}
							}
						}
						else
						{
							// Hidden -> Show it as Flyout
							cp.Show();

							if ( !cp.Pinned )
							{
								// Only unpinned panes need a flyout to come into view after Show.
								cp.Flyout( true );
							}
						}
					}
				}
			}

			if ( !found )
			{
				// The new smart part is expected to create the last dock area; that area is then
				// set up. For example, with 3 areas pos is 3 and DockAreas[2] is changed. It is
				// docked left, given top tabs and a tab-group layout, sized to 1016 by 350, then
				// unpinned and flown in, so it starts collapsed.
				dockingWorkSpace.Show( smartPart, smartPartInfo );

                if (dockingWorkSpace.DockAreas.Count > 0)
                {
                    short pos = (short)dockingWorkSpace.DockAreas.Count;
                    dockingWorkSpace.DockAreas[pos - 1].Dock(DockedSide.Left);
                    ((DockableGroupPane)dockingWorkSpace.DockAreas[pos - 1]).GroupSettings.TabLocation = Location.Top;
                    ((DockableGroupPane)dockingWorkSpace.DockAreas[pos - 1]).ChildPaneStyle = ChildPaneStyle.TabGroup;
                    ((DockableGroupPane)((DockableGroupPane)dockingWorkSpace.DockAreas[pos - 1]).Panes[0].DockAreaPane).ChildPaneStyle = ChildPaneStyle.TabGroup;


                    dockingWorkSpace.DockAreas[pos - 1].Size = new Size(1016, 350);

                    dockingWorkSpace.DockAreas[pos - 1].Unpin();
                    ((DockableGroupPane)dockingWorkSpace.DockAreas[pos - 1]).Panes[0].Manager.FlyIn(true);
                }
            }
		}


		/// <summary>
		/// Toggles the docked controlpane visible.
		/// </summary>
		/// <param name="workspaceWorkItem">The workspace work item.</param>
		/// <param name="view">The view.</param>
		public static void ToggleDockableControlPaneVisible( WorkItem workspaceWorkItem, Control view )
		{
			// Does nothing when the workspace is not an UltraDockWorkspace; otherwise closes the
			// pane if it is visible and shows it if not.
			UltraDockWorkspace dockingWorkSpace = workspaceWorkItem.Workspaces[WorkspaceNames.DockMainWorkSpace] as UltraDockWorkspace;

			if ( dockingWorkSpace != null )
			{
				DockableControlPane cp = dockingWorkSpace.PaneFromControl( view );

				// Already visible -> Close it
				if ( cp.IsVisible )
				{
					cp.Close();
				}
				else
				{
					cp.Show();
				}
			}
		}

		/// <summary>
		/// First looks for the pane in the main dock workspace. If it is not there, every smart
		/// part whose exact type is WorkSpaceContainer is searched, subclasses excluded, and the
		/// view's pane in each nested docking workspace is toggled.
		/// </summary>
		public static void ToggleDockableControlPaneVisibleinGroup( WorkItem workspaceWorkItem, Control view, HidableDockSmartPartInfo smartpart)
		{
			UltraDockWorkspace dockingWorkSpace1 = workspaceWorkItem.Workspaces[WorkspaceNames.DockMainWorkSpace] as UltraDockWorkspace;

			if (dockingWorkSpace1 != null)
			{
				DockableControlPane cp = dockingWorkSpace1.PaneFromControl(view);
				if (cp != null)
				{
					// Records the pane's visibility before the toggle.
					smartpart.VisibleInGroup = dockingWorkSpace1.PaneFromControl(view).IsVisible;

					// Already visible -> Close it
					if (cp.IsVisible)
					{
						cp.Close();
					}
					else
					{
						cp.Show();
					}
				}
				else
				{
					foreach (object obj in dockingWorkSpace1.SmartParts)
					{
						if (obj.GetType() == typeof(WorkSpaceContainer))
						{
							UltraDockWorkspace dockingWorkSpace = ((WorkSpaceContainer)obj).DockingWorkspace;

							cp = dockingWorkSpace.PaneFromControl(view);
							if (cp != null)
							{
								// Already visible -> Close it
								if (cp.IsVisible)
								{
									cp.Close();
								}
								else
								{
									cp.Show();
								}
							}
						}
					}
					// Flipped once after the search, whether the view's pane was toggled in any
					// number of nested containers or in none.
					smartpart.VisibleInGroup = !smartpart.VisibleInGroup;
				}
			}
		} 

        /// <summary>
        /// Creates a group keyed by key and hosts view in the group's container before adding the
        /// group to the explorer bar site. A WinForms control has one parent, so view leaves any
        /// previous container.
        /// </summary>
        public static void AddOutlookBarGroup(string key, string name, string toolTipText, Image image16x16, UIExtensionSite explorerBar, Control view)
        {
            OutlookExplorerBarGroup newGroup = new OutlookExplorerBarGroup(key);

            newGroup.Text = name;
            newGroup.ToolTipText = toolTipText;
            newGroup.Settings.AppearancesSmall.HeaderAppearance.Image = image16x16;

            newGroup.Container.Controls.Add(view);
            explorerBar.Add(newGroup);
        }
	}
}
