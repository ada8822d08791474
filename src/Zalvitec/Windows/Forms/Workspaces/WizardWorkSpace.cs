using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.Windows.Forms.Wizard;

namespace Zalvitec.Windows.Forms.Workspaces
{
    /// <summary>
    /// A CAB workspace that is a wizard: each smart part shown becomes a page (a smart part that is no
    /// <see cref="WizardPage"/> is hosted in one), placed by its <see cref="WizardSmartPartInfo"/>. A header band above
    /// the pages shows the page title and description.
    /// </summary>
    public class WizardWorkSpace : Wizard.Wizard, IComposableWorkspace<Control, WizardSmartPartInfo>
    {
        private readonly WorkspaceComposer<Control, WizardSmartPartInfo> _composer;
        private readonly Dictionary<Control, WizardPage> _hosts = new Dictionary<Control, WizardPage>();
        private readonly Panel _header = new Panel();
        private readonly System.Windows.Forms.Label _title = new System.Windows.Forms.Label();
        private readonly System.Windows.Forms.Label _description = new System.Windows.Forms.Label();
        private readonly PictureBox _icon = new PictureBox();

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated;
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        public WizardWorkSpace()
        {
            _composer = new WorkspaceComposer<Control, WizardSmartPartInfo>(this);

            _header.Dock = DockStyle.Top;
            _header.Height = 64;
            _header.BackColor = SystemColors.Window;
            _header.BackgroundImageLayout = ImageLayout.Stretch;

            _icon.Dock = DockStyle.Right;
            _icon.Width = 64;
            _icon.SizeMode = PictureBoxSizeMode.CenterImage;
            _icon.BackColor = Color.Transparent;

            _title.Location = new Point(12, 8);
            _title.AutoSize = true;
            _title.BackColor = Color.Transparent;
            _description.Location = new Point(24, 30);
            _description.Size = new Size(400, 30);
            _description.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _description.BackColor = Color.Transparent;

            _header.Controls.Add(_title);
            _header.Controls.Add(_description);
            _header.Controls.Add(_icon);
            Controls.Add(_header);

            HeaderFont = new Font("Tahoma", 9.75F);
            ShowHeader = true;
        }

        #region Header

        [DefaultValue(true)]
        public bool ShowHeader
        {
            get { return _header.Visible; }
            set { _header.Visible = value; }
        }

        [DefaultValue(null)]
        public Image HeaderBackgroundImage
        {
            get { return _header.BackgroundImage; }
            set { _header.BackgroundImage = value; }
        }

        [DefaultValue(null)]
        public Image HeaderIconImage
        {
            get { return _icon.Image; }
            set { _icon.Image = value; }
        }

        public Font HeaderFont
        {
            get { return _description.Font; }
            set
            {
                _description.Font = value;
                _title.Font = new Font(value, FontStyle.Bold);
            }
        }

        /// <summary>The colour of the header texts.</summary>
        public Color HeaderForeFont
        {
            get { return _title.ForeColor; }
            set
            {
                _title.ForeColor = value;
                _description.ForeColor = value;
            }
        }

        /// <summary>Set by a page whose content has changed and not been applied yet.</summary>
        [DefaultValue(false)]
        public bool IsCurrentPageDirty { get; set; }

        protected override void OnPageChanged()
        {
            base.OnPageChanged();
            _title.Text = PageTitle;
            _description.Text = PageDescription;
        }

        #endregion

        #region IWorkspace

        [Browsable(false)]
        public ReadOnlyCollection<object> SmartParts
        {
            get { return _composer.SmartParts; }
        }

        [Browsable(false)]
        public object ActiveSmartPart
        {
            get { return _composer.ActiveSmartPart; }
        }

        public void Activate(object smartPart) { _composer.Activate(smartPart); }
        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo) { _composer.ApplySmartPartInfo(smartPart, smartPartInfo); }
        public void Close(object smartPart) { _composer.Close(smartPart); }
        public void Hide(object smartPart) { _composer.Hide(smartPart); }
        public void Show(object smartPart, ISmartPartInfo smartPartInfo) { _composer.Show(smartPart, smartPartInfo); }
        public void Show(object smartPart) { _composer.Show(smartPart); }

        #endregion

        #region IComposableWorkspace

        void IComposableWorkspace<Control, WizardSmartPartInfo>.OnActivate(Control smartPart)
        {
            WizardPage page;
            if (_hosts.TryGetValue(smartPart, out page) && page != Page)
                ActivatePage(page, true);
        }

        void IComposableWorkspace<Control, WizardSmartPartInfo>.OnApplySmartPartInfo(Control smartPart, WizardSmartPartInfo info)
        {
            WizardPage page;
            if (!_hosts.TryGetValue(smartPart, out page))
                return;
            int index = TargetIndex(info);
            if (index >= 0 && Pages.IndexOf(page) != index)
            {
                Pages.Remove(page);
                Pages.Insert(Math.Min(index, Pages.Count), page);
            }
        }

        void IComposableWorkspace<Control, WizardSmartPartInfo>.OnShow(Control smartPart, WizardSmartPartInfo info)
        {
            WizardPage page = smartPart as WizardPage;
            if (page == null)
            {
                page = new WizardPage { AccessibleName = smartPart.AccessibleName, AccessibleDescription = smartPart.AccessibleDescription };
                smartPart.Dock = DockStyle.Fill;
                page.Controls.Add(smartPart);
            }
            _hosts[smartPart] = page;

            int index = TargetIndex(info);
            if (index < 0 || index > Pages.Count)
                index = Pages.Count;
            Pages.Insert(index, page);

            // a page shown at the start becomes the current one once the showing is done, if it is still the first
            // (the deployment wizard shows its pages at the start, last page first, in its shell's Load)
            if (info.Position == WizardPagePosition.Start)
                BeginInvoke(new MethodInvoker(() => { if (Pages.IndexOf(page) == 0 && CurrentPageIndex != 0) ActivatePage(page, true); }));
        }

        void IComposableWorkspace<Control, WizardSmartPartInfo>.OnHide(Control smartPart)
        {
        }

        void IComposableWorkspace<Control, WizardSmartPartInfo>.OnClose(Control smartPart)
        {
            WizardPage page;
            if (!_hosts.TryGetValue(smartPart, out page))
                return;
            _hosts.Remove(smartPart);
            Pages.Remove(page);
            if (page != smartPart)
                page.Controls.Remove(smartPart);
        }

        void IComposableWorkspace<Control, WizardSmartPartInfo>.RaiseSmartPartActivated(WorkspaceEventArgs e)
        {
            if (SmartPartActivated != null)
                SmartPartActivated(this, e);
        }

        void IComposableWorkspace<Control, WizardSmartPartInfo>.RaiseSmartPartClosing(WorkspaceCancelEventArgs e)
        {
            if (SmartPartClosing != null)
                SmartPartClosing(this, e);
        }

        WizardSmartPartInfo IComposableWorkspace<Control, WizardSmartPartInfo>.ConvertFrom(ISmartPartInfo source)
        {
            return source as WizardSmartPartInfo ?? _composer.ConvertFrom(source);
        }

        private int TargetIndex(WizardSmartPartInfo info)
        {
            if (info.Index >= 0)
                return info.Index;
            return info.Position == WizardPagePosition.Start ? 0 : -1;
        }

        #endregion
    }
}
