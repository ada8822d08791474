using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Wizard
{
    /// <summary>
    /// A wizard: shows one <see cref="WizardPage"/> at a time above a Back / Next (Finish) / Cancel button row.
    /// Leaving a page raises its CloseFrom* event (a handler may pick another page or stay); the page shown raises
    /// ShowFrom*. Finish and Cancel close the parent form (OK / Cancel) unless the CloseFromFinish / CloseFromCancel
    /// handlers say otherwise.
    /// </summary>
    public class Wizard : UserControl
    {
        private readonly PageCollection _pages;
        private readonly Panel _buttonPanel = new Panel();
        private readonly System.Windows.Forms.Button _backButton = new System.Windows.Forms.Button();
        private readonly System.Windows.Forms.Button _nextButton = new System.Windows.Forms.Button();
        private readonly Zalvitec.Windows.Forms.Controls.Button _cancelButton = new Zalvitec.Windows.Forms.Controls.Button(); // the product's button: the schedule page casts the form's CancelButton to it
        private WizardPage _currentPage;
        private bool _nextEnabled = true;
        private bool _shown;
        private string _pageTitle = string.Empty;
        private string _pageDescription = string.Empty;

        public event CancelEventHandler CloseFromCancel;
        public event EventHandler CloseFromFinish;

        public Wizard()
        {
            _pages = new PageCollection(this);

            _buttonPanel.Dock = DockStyle.Bottom;
            _buttonPanel.Height = 48;
            _buttonPanel.Paint += (s, e) => e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, _buttonPanel.Width, 0);

            foreach (var button in new[] { _backButton, _nextButton, _cancelButton })
            {
                button.Size = new Size(75, 23);
                _buttonPanel.Controls.Add(button);
            }
            _backButton.Text = "< &Back";
            _nextButton.Text = "&Next >";
            _cancelButton.Text = "Cancel";
            _backButton.Click += (s, e) => Back();
            _nextButton.Click += (s, e) => Next();
            _cancelButton.Click += (s, e) => Cancel();
            _buttonPanel.Resize += (s, e) => LayoutButtons();
            LayoutButtons();

            Controls.Add(_buttonPanel);
            ShowOutlineOnNext = true;
        }

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PageCollection Pages
        {
            get { return _pages; }
        }

        [Browsable(false)]
        public WizardPage Page
        {
            get { return _currentPage; }
        }

        [DefaultValue(true)]
        public bool NextEnabled
        {
            get { return _nextEnabled; }
            set
            {
                _nextEnabled = value;
                _nextButton.Enabled = value;
            }
        }

        [DefaultValue(true)]
        public bool BackEnabled
        {
            get { return _backButton.Enabled; }
            set { _backButton.Enabled = value; }
        }

        [DefaultValue(true)]
        public bool CancelEnabled
        {
            get { return _cancelButton.Enabled; }
            set { _cancelButton.Enabled = value; }
        }

        /// <summary>Draws the Next button as the default (outlined) button.</summary>
        [DefaultValue(true)]
        public bool ShowOutlineOnNext { get; set; }

        /// <summary>Gives the Next button the focus when a page is shown.</summary>
        [DefaultValue(false)]
        public bool ShowFocusOnNext { get; set; }

        /// <summary>The title of the page shown (a page's AccessibleName sets it when the page comes up).</summary>
        [DefaultValue("")]
        public string PageTitle
        {
            get { return _pageTitle; }
            set
            {
                _pageTitle = value ?? string.Empty;
                OnPageChanged();
            }
        }

        /// <summary>The description of the page shown (a page's AccessibleDescription sets it when the page comes up).</summary>
        [DefaultValue("")]
        public string PageDescription
        {
            get { return _pageDescription; }
            set
            {
                _pageDescription = value ?? string.Empty;
                OnPageChanged();
            }
        }

        /// <summary>Index of the page shown; -1 for none. Setting it shows that page.</summary>
        [DefaultValue(-1)]
        public int CurrentPageIndex
        {
            get { return _currentPage == null ? -1 : _pages.IndexOf(_currentPage); }
            set
            {
                if (value >= 0 && value < _pages.Count && _pages[value] != _currentPage)
                    ActivatePage(_pages[value], true);
            }
        }

        /// <summary>The area pages are placed in (the workspace puts its header above it).</summary>
        protected Panel ButtonPanel
        {
            get { return _buttonPanel; }
        }

        #endregion

        #region Navigation

        public void Next()
        {
            if (_currentPage == null || !_nextButton.Enabled)
                return;

            int index = _pages.IndexOf(_currentPage);
            if (IsLastPage(_currentPage) && !_currentPage.HideFinishButton)
            {
                Finish();
                return;
            }

            // a page that hides Finish adds the pages after it when Next is pressed
            var e = new PageEventArgs(index + 1 < _pages.Count ? _pages[index + 1] : null, index + 1);
            _currentPage.OnCloseFromNext(this, e);
            if (!e.Cancel && (e.Page == null || !_pages.Contains(e.Page)))
            {
                index = _pages.IndexOf(_currentPage) + 1;
                e.Page = index < _pages.Count ? _pages[index] : null;
            }
            if (e.Cancel || e.Page == null || e.Page == _currentPage)
                return;
            ActivatePage(e.Page, true);
        }

        public void Back()
        {
            if (_currentPage == null)
                return;

            int index = _pages.IndexOf(_currentPage);
            if (index <= 0)
                return;

            var e = new PageEventArgs(_pages[index - 1], index - 1);
            _currentPage.OnCloseFromBack(this, e);
            if (e.Cancel || e.Page == null || e.Page == _currentPage)
                return;
            ActivatePage(e.Page, false);
        }

        public void Cancel()
        {
            if (_currentPage != null)
            {
                var pe = new PageEventArgs(_currentPage, CurrentPageIndex);
                _currentPage.OnCloseFromCancel(this, pe);
                if (pe.Cancel)
                    return;
            }

            var e = new CancelEventArgs();
            if (CloseFromCancel != null)
                CloseFromCancel(this, e);
            if (!e.Cancel)
                CloseParentForm(DialogResult.Cancel);
        }

        private void Finish()
        {
            int index = _pages.IndexOf(_currentPage);
            var e = new PageEventArgs(null, index);
            _currentPage.OnCloseFromNext(this, e);
            if (e.Cancel || (e.Page != null && e.Page != _currentPage && _pages.Contains(e.Page)))
            {
                if (!e.Cancel)
                    ActivatePage(e.Page, true);
                return;
            }

            if (CloseFromFinish != null)
                CloseFromFinish(this, EventArgs.Empty);
            CloseParentForm(DialogResult.OK);
        }

        private void CloseParentForm(DialogResult result)
        {
            System.Windows.Forms.Form form = FindForm();
            if (form != null)
            {
                form.DialogResult = result;
                form.Close();
            }
        }

        private bool IsLastPage(WizardPage page)
        {
            return page.IsFinishPage || _pages.IndexOf(page) == _pages.Count - 1;
        }

        /// <summary>Shows <paramref name="page"/> and raises its ShowFromNext / ShowFromBack.</summary>
        protected void ActivatePage(WizardPage page, bool forward)
        {
            if (!_pages.Contains(page))
                return;

            SuspendLayout();
            WizardPage old = _currentPage;
            _currentPage = page;
            page.Dock = DockStyle.Fill;
            if (page.Parent != this)
                Controls.Add(page);
            page.Visible = true;
            page.BringToFront();
            if (old != null && old != page)
                old.Visible = false;
            ResumeLayout(true);

            UpdateButtons();
            if (!string.IsNullOrEmpty(page.AccessibleName))
                _pageTitle = page.AccessibleName;
            if (!string.IsNullOrEmpty(page.AccessibleDescription))
                _pageDescription = page.AccessibleDescription;
            OnPageChanged();

            if (forward)
                page.OnShowFromNext(this);
            else
                page.OnShowFromBack(this);

            if (ShowFocusOnNext && _nextButton.Enabled)
                _nextButton.Focus();
        }

        /// <summary>Called when the page shown (or its title) changes.</summary>
        protected virtual void OnPageChanged()
        {
        }

        private void UpdateButtons()
        {
            if (_currentPage == null)
                return;
            int index = _pages.IndexOf(_currentPage);
            _backButton.Enabled = index > 0;
            _nextButton.Text = IsLastPage(_currentPage) && !_currentPage.HideFinishButton ? "&Finish" : "&Next >";
            _nextButton.Enabled = _nextEnabled;
            System.Windows.Forms.Form form = FindForm();
            if (form != null && ShowOutlineOnNext)
                form.AcceptButton = _nextButton;
            if (form != null)
                form.CancelButton = _cancelButton;
        }

        private void LayoutButtons()
        {
            int right = _buttonPanel.ClientSize.Width - 12;
            int top = (_buttonPanel.Height - _nextButton.Height) / 2;
            _cancelButton.Location = new Point(right - _cancelButton.Width, top);
            _nextButton.Location = new Point(_cancelButton.Left - 12 - _nextButton.Width, top);
            _backButton.Location = new Point(_nextButton.Left - _backButton.Width, top);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (_currentPage == null && _pages.Count > 0)
                ActivatePage(_pages[0], true);
        }

        /// <summary>A wizard with no page chosen starts at its first page when it is first shown.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && !_shown && _pages.Count > 0)
            {
                _shown = true;
                if (_currentPage == null)
                    ActivatePage(_pages[0], true);
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            var page = e.Control as WizardPage;
            if (page != null && page != _currentPage)
                page.Visible = false;
        }

        #endregion

        #region PageCollection

        /// <summary>The pages of the wizard, in order.</summary>
        public class PageCollection : System.Collections.ObjectModel.Collection<WizardPage>
        {
            private readonly Wizard _owner;

            internal PageCollection(Wizard owner)
            {
                _owner = owner;
            }

            public void AddRange(WizardPage[] pages)
            {
                foreach (WizardPage page in pages)
                {
                    if (!Contains(page))
                        Add(page);
                }
            }

            protected override void InsertItem(int index, WizardPage item)
            {
                base.InsertItem(index, item);
                if (item.Parent != _owner)
                {
                    item.Visible = false;
                    _owner.Controls.Add(item);
                }
                // a page added to a shown wizard with none current is shown once the adding is done (a form's Load adding
                // its pages may still choose the current page: a page is not shown before the wizard is made)
                if (_owner._currentPage == null && _owner.Visible && _owner.IsHandleCreated)
                    _owner.BeginInvoke(new MethodInvoker(() => { if (_owner._currentPage == null && Contains(item)) _owner.ActivatePage(item, true); }));
                else if (_owner._currentPage == null && _owner.Visible)
                    _owner.ActivatePage(item, true);
                else
                    _owner.UpdateButtons();
            }

            protected override void RemoveItem(int index)
            {
                WizardPage page = this[index];
                base.RemoveItem(index);
                _owner.Controls.Remove(page);
                // the current page removed: the next page inserted is shown (a wizard reused clears its pages first)
                if (_owner._currentPage == page)
                    _owner._currentPage = null;
                _owner.UpdateButtons();
            }
        }

        #endregion
    }
}
