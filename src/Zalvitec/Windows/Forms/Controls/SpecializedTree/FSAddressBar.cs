/*
 * Implements an address bar as a user control that shows the path of a referenced file-system node
 * in a text box, with one button beside it. Typing puts the button in Submit state. Pressing
 * Return or clicking then turns the text into a new referenced node. That raises
 * ReferencedNodeChanged, and the control's own handler writes the node's path back into the text
 * box and switches the button to Refresh. In Refresh state, Return, a click or F5 raise
 * RefreshRequested instead. Subclasses can reshape the layout by overriding the Initialize
 * overloads, which the constructor runs in order: bar, then panel, then text box and button.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.Properties;



namespace Zalvitec.Windows.Forms.Controls.SpecializedTree
{
    public abstract class FSAddressBar : UserControl, IFileSystemViewComponent
    {
        private const int _goButtonHeight = 15;
        private const int _goButtonWidth = 22;

        private TextBox _tBox;
        private Panel _addressPanel;
        private Button _goButton;

        /// <summary>
        /// Backing field for ReferencedNode. Once the getter has run, it is never null again.
        /// </summary>
        private FSNode _referencedNode;

        /// <summary>
        /// Starts as Refresh, the enum's first member. It changes only through the ButtonState
        /// setter.
        /// </summary>
        private AddressBarButtonState _buttonState;

        private IContainer components;

        protected Panel AddressPanel
        {
            get { return (_addressPanel ?? (_addressPanel = new Panel())); }
        }

        protected Button GoButton
        {
            get { return (_goButton ?? (_goButton = new Button())); }
        }

        protected int GoButtonWidth
        {
            get { return _goButtonWidth; }
        }

        protected int GoButtonHeight
        {
            get { return _goButtonHeight; }
        }

        public TextBox TBox
        {
            get { return (_tBox ?? (_tBox = new TextBox())); }
        }

        protected AddressBarButtonState ButtonState
        {
            get { return _buttonState; }
            // Raises ButtonStateChanged only when the state actually changes.
            // Initialize(FSAddressBar) wires that event to UpdateButton, so the button image
            // follows the state.
            set
            {
                if (_buttonState != value)
                {
                    _buttonState = value;
                    TriggerButtonStateChanged();
                }
            }
        }

        protected Image ButtonImage
        {
            // Any state other than Refresh or Submit falls back to the right-arrow image.
            get
            {
                Image returnVal = Properties.Resources.arrow_right16x16;
                switch (ButtonState)
                {
                    case AddressBarButtonState.Refresh:
                        returnVal = Properties.Resources.refresh16x16;
                        break;
                    case AddressBarButtonState.Submit:
                        returnVal = Properties.Resources.arrow_right16x16;
                        break;
                }
                return returnVal;
            }
        }

        private _formAction FormActivated
        {
            // The delegate is chosen at call time from the current state. Refresh raises
            // RefreshRequested, Submit submits the current text, and any other state gets a no-op.
            get
            {
                _formAction returnVal = delegate { };
                switch (ButtonState)
                {
                    case AddressBarButtonState.Refresh:
                        returnVal = delegate { TriggerRefreshRequested(); };
                        break;
                    case AddressBarButtonState.Submit:
                        returnVal = delegate { SubmitTextBox(TBox.Text); };
                        break;
                }
                return returnVal;
            }
        }

        public int MaxHeight
        {
            // Gives the lowest bottom edge among the direct child controls, or 0 when there are
            // none. For example, a child at Y=2 with Height 20 yields 22.
            get
            {
                int height = 0;
                foreach (Control c in Controls)
                {
                    height = height < (c.Height + c.Location.Y)
                                 ? (c.Height + c.Location.Y)
                                 : height;
                }
                return height;
            }

        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            // Copies the colour to the text box so that the borderless box blends with the bar.
            set
            {
                base.BackColor = value;
                TBox.BackColor = value;
            }
        }

        /// <summary>
        /// The node that has been selected.
        /// Setting the Referenced node fires ReferencedNodeChanged
        /// </summary>
        /// <value>The referenced node.</value>
        public FSNode ReferencedNode
        {
            get
            {
                if (_referencedNode == null)
                {
                    _referencedNode = new FSNode();
                }
                return _referencedNode;
            }
            // Assigns and raises ReferencedNodeChanged when no node is held yet. Otherwise it does
            // so only when the value is non-null, a different object, and has a different Path. A
            // new node with the same Path, or a null value, is ignored. If a handler throws, the
            // exception is swallowed and the previous node is restored.
            set
            {
                FSNode temp = _referencedNode;
                try
                {
                    if (_referencedNode == null || (!ReferenceEquals(_referencedNode, value) && (value != null && _referencedNode.Path != value.Path)))
                    {
                        _referencedNode = value;
                        TriggerReferencedNodeChanged();
                    }
                }
                catch (Exception)
                {
                    _referencedNode = temp;
                }
            }
        }

        #region "Event Declarations"
        public event EventHandler IntellisenseShowing;
        /// <summary>
        /// When the value of ReferencedFSNode changes, this event fires
        /// </summary>
        /// <remarks></remarks>
        public event EventHandler ReferencedNodeChanged;
        public event EventHandler RefreshRequested;
        public event EventHandler TextChanged;

        #region "Event Triggers"
        protected void TriggerIntellisenseShowing()
        {
            if (IntellisenseShowing != null)
            {
                IntellisenseShowing(this, new EventArgs());
            }
        }

        protected void TriggerReferencedNodeChanged()
        {
            if (ReferencedNodeChanged != null)
            {
                ReferencedNodeChanged(this, new EventArgs());
            }
        }

        protected void TriggerRefreshRequested()
        {
            if (RefreshRequested != null)
            {
                RefreshRequested(this, new EventArgs());
            }
        }

        protected void TriggerTextChanged()
        {
            if (TextChanged != null)
            {
                TextChanged(this, new EventArgs());
            }
        }

        protected event EventHandler ButtonStateChanged;

        protected void TriggerButtonStateChanged()
        {
            if (ButtonStateChanged != null)
            {
                ButtonStateChanged(this, new EventArgs());
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Initialize(this) runs before the designer container is created. That builds the panel,
        /// text box and button and hooks the events.
        /// </summary>
        public FSAddressBar()
        {
            InitializeComponents();
        }

        private void InitializeComponents()
        {
            Initialize(this);
            // This call is required by the Windows Form designer.
            InitializeComponent();
        }

        protected virtual FSAddressBar Initialize(FSAddressBar aBar)
        {
            // The bar takes the text box's height so that the two line up.
            aBar.Controls.Add(Initialize(AddressPanel));
            aBar.Height = TBox.Height;
            // This subscription is what keeps the button image in step with ButtonState.
            aBar.ButtonStateChanged += delegate { UpdateButton(GoButton); };
            // The control listens to its own ReferencedNodeChanged so that every accepted node is
            // shown in the text box.
            aBar.ReferencedNodeChanged += OnReferencedNodeChanged;
            return aBar;
        }

        protected virtual Panel Initialize(Panel aPan)
        {
            aPan.Controls.Add(Initialize(TBox));
            aPan.Controls.Add(Initialize(GoButton));
            aPan.Dock = DockStyle.Fill;
            return aPan;
        }

        protected virtual TextBox Initialize(TextBox tBox)
        {
            tBox.KeyDown += OnTextBoxKeyDown;
            tBox.TextChanged += OnTextChanged; 
            tBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            tBox.BackColor = BackColor;
            return tBox;
        }

        protected virtual Button Initialize(Button goBtn)
        {
            goBtn.Dock = DockStyle.Right;
            goBtn.Size = new System.Drawing.Size(GoButtonWidth, GoButtonHeight);
            // A click runs whichever action FormActivated picks for the current button state.
            goBtn.Click += delegate
                               {
                                   FormActivated(); 
                               };

            // The height is overridden with the text box's height, while the width stays
            // GoButtonWidth (22).
            goBtn.Height = TBox.Height;
            goBtn.AcceptsFocus = false;
            goBtn.BackgroundImageLayout = ImageLayout.Center;
            goBtn.BackColor = System.Drawing.SystemColors.ButtonFace;
            goBtn.Appearance.Image = ButtonImage;

            return goBtn;
        }

        /// <summary>
        /// Builds a bare FSNode carrying only the path and passes it through the ReferencedNode
        /// setter, so the same-path and null rules apply.
        /// </summary>
        public void SetReferencedNode(string nodePath)
        {
            var newNode = new FSNode {Path = nodePath};
            ReferencedNode = newNode;
        }

        private void Intellisense()
        {
            TriggerIntellisenseShowing();
        }

        /// <summary>
        /// Symbolic-link nodes show their FakePath instead of Path. Setting Text fires
        /// OnTextChanged, which sets Submit. The following line must come after it to leave the
        /// button in Refresh.
        /// </summary>
        protected virtual void SetText(FSNode PathToSet)
        {
            TBox.Text = PathToSet is ISymbolicLink ? ((ISymbolicLink)PathToSet).FakePath : PathToSet.Path;
            ButtonState = AddressBarButtonState.Refresh;
        }

        protected void UpdateButton(Button goBtn)
        {
            goBtn.Appearance.Image = ButtonImage;
        }

        /// <summary>
        /// When the path equals the current node's, no change event fires and SetText does not run.
        /// This block then moves the button back to Refresh itself.
        /// </summary>
        protected virtual void SubmitTextBox(string path)
        {
            SetReferencedNode(path);
            if (ButtonState == AddressBarButtonState.Submit)
            {
                ButtonState = AddressBarButtonState.Refresh;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Example: with Width 200, the text box starts at x=1 and is 200 - 22 - 2 = 176 wide,
            // leaving room for the button. Top is computed from the text box's height before that
            // height is set to the bar's height.
            base.OnSizeChanged(e);
            TBox.Left = 1;
            TBox.Width = (Width - GoButtonWidth) - 2;
            TBox.Top = (Height - TBox.Height) / 2;
            TBox.Height = Height;
        }

        /// <summary>
        /// Runs for every text change, including those made by SetText, and raises TextChanged then
        /// IntellisenseShowing.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            TriggerTextChanged();
            Intellisense();
            ButtonState = AddressBarButtonState.Submit;
        }


        private void OnReferencedNodeChanged(object sender, EventArgs e)
        {
            // ReferencedNode can be set from any thread. Invoke moves the text update onto the
            // control's UI thread.
            if (InvokeRequired)
                Invoke(new EventHandler(OnReferencedNodeChanged), sender, e);
            else
                SetText(ReferencedNode);
        }


        /// <summary>
        /// Handles the same keys as ProcessCmdKey: Return runs the state's action and F5 requests a
        /// refresh.
        /// </summary>
        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                FormActivated();
            }

            if (e.KeyCode == Keys.F5)
            {
                TriggerRefreshRequested();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks Return and F5 as handled. All other keys go to the base
            // processing.
            Keys keys = keyData;
            switch (keys)
            {
                case Keys.Return:
                    FormActivated();
                    return true;
                case Keys.F5:
                    TriggerRefreshRequested();
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        private delegate void _formAction();

        protected enum AddressBarButtonState
        {
            Refresh,
            Submit
        }
    }
}
