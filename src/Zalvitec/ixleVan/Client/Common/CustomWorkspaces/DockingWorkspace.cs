/*
 * Docking workspace that sorts smart parts into groups by key and shows one group at a time.
 * OnShow records every part shown with HidableDockSmartPartInfo under its GroupKey. SwitchGroup
 * hides the current group, saving each part's pane visibility, and then shows only those parts of
 * the new group that were visible when it was last hidden. CurrentGroup and OldGroup track the
 * last switch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinDock;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Zalvitec.ixleVan.Client.Common.CustomWorkspaces
{
    [Serializable]
    public class DockingWorkspace : UltraDockWorkspace
    {
        /// <summary>
        /// Maps a group key to the parts shown in that group, each paired with its info. A part
        /// shown twice appears twice. Within this class only OnShow adds entries.
        /// </summary>
        public readonly Dictionary<string, List<KeyValuePair<HidableDockSmartPartInfo, Control>>> _smartPartsToControl = new Dictionary<string, List<KeyValuePair<HidableDockSmartPartInfo, Control>>>();

        private string _currentGroup;
        /// <summary>
        /// Starts empty while _currentGroup starts null. HideGroup and ShowGroup skip both values,
        /// so the first switch hides nothing.
        /// </summary>
        private string _oldGroup = string.Empty;
        private IContainer components;

        public string OldGroup
        {
            get { return _oldGroup; }
        }

        public DockingWorkspace()
        {
            InitializeComponent();
        }

        public DockingWorkspace(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        protected override void OnShow(Control smartPart, Infragistics.Practices.CompositeUI.WinForms.UltraDockSmartPartInfo smartPartInfo)
        {
            // Parts shown with any other info type go straight to the base and are never tracked
            // for group switching.
            if (smartPartInfo is HidableDockSmartPartInfo)
            {
                HidableDockSmartPartInfo info = smartPartInfo as HidableDockSmartPartInfo;

                List<KeyValuePair<HidableDockSmartPartInfo, Control>> list;
                if (!_smartPartsToControl.TryGetValue(info.GroupKey, out list))
                {
                    list = new List<KeyValuePair<HidableDockSmartPartInfo, Control>>();
                }

                list.Add(new KeyValuePair<HidableDockSmartPartInfo, Control>(info, smartPart));
                // Marks the part visible, so ShowGroup brings it back unless a later HideGroup
                // records its pane as hidden.
                info.VisibleInGroup = true;

                // Writing the list back registers a newly created list; for a list that already
                // exists it reassigns the same reference.
                _smartPartsToControl[info.GroupKey] = list;
            }

            base.OnShow(smartPart, smartPartInfo);
        }

        public void HideAllGroups()
        {
            // Hides every tracked group and saves each part's visibility, but leaves CurrentGroup
            // and OldGroup unchanged.
            foreach (string s in _smartPartsToControl.Keys)
            {
                HideGroup(s);
            }
        }

        private void HideGroup(string groupKey)
        {
            if (string.IsNullOrEmpty(groupKey))
            {
                return;
            }

            List<KeyValuePair<HidableDockSmartPartInfo, Control>> list;
            if (!_smartPartsToControl.TryGetValue(groupKey, out list))
            {
                return;
            }

            foreach (KeyValuePair<HidableDockSmartPartInfo, Control> kvp in list)
            {
                DockableControlPane pane = this.PaneFromControl(kvp.Value);
                if (pane != null)
                {
                    // Visibility is saved before hiding, so a part whose pane was already hidden
                    // stays hidden when its group is shown again.
                    kvp.Key.VisibleInGroup = PaneFromControl(kvp.Value).IsVisible;
                    this.Hide(kvp.Value);
                }
            }
        }

        private void ShowGroup(string groupKey)
        {
            if (string.IsNullOrEmpty(groupKey))
            {
                return;
            }

            List<KeyValuePair<HidableDockSmartPartInfo, Control>> list;
            if (!_smartPartsToControl.TryGetValue(groupKey, out list))
            {
                return;
            }

            foreach (KeyValuePair<HidableDockSmartPartInfo, Control> kvp in list)
            {
                // Parts saved as hidden are skipped; the others are shown again with the info they
                // were first shown with.
                if (kvp.Key.VisibleInGroup)
                {
                    this.Show(kvp.Value, kvp.Key);
                }
            }
        }

        public string CurrentGroup
        {
            get { return _currentGroup; }
        }

        public void SwitchGroup(string newGroup, WorkItem workitem)
        {
            // Hiding, bookkeeping and showing run between BeginUpdate and EndUpdate. Example:
            // switching from "A" to "B" hides A's tracked parts, sets OldGroup to "A" and
            // CurrentGroup to "B", then shows B's saved parts. CurrentGroup changes even when "B"
            // has no tracked parts.
            this.BeginUpdate();
            HideGroup(_currentGroup);
            _oldGroup = _currentGroup;
            _currentGroup = newGroup;
            ShowGroup(_currentGroup);
            this.EndUpdate();
        }

        #region Windows Forms Designer generated code
        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="DockingWorkspace"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
