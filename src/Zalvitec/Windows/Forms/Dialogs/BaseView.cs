using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.Windows.Forms.Dialogs
{
    /// <summary>
    /// The base of the dialog-like views: a header, the content group box and an OK / Cancel row, like
    /// <see cref="DialogBox"/>, but as a user control so that it can be shown in a workspace (a wizard page) or on its
    /// own in a <see cref="WorkspaceDialogBox"/> (<see cref="ShowView"/>).
    /// </summary>
    public class BaseView : UserControl, IBaseView
    {
        protected Wizard.Header Header;
        protected Zalvitec.Windows.Forms.Controls.GroupBox GroupBox;
        protected System.Windows.Forms.Panel Buttons;
        protected System.Windows.Forms.Panel panel1;
        protected Zalvitec.Windows.Forms.Controls.Button buttonOK;
        protected Zalvitec.Windows.Forms.Controls.Button buttonCancel;

        public BaseView()
        {
            SuspendLayout();
            DialogLayout.Build(this, out Header, out GroupBox, out Buttons, out panel1, out buttonOK, out buttonCancel);
            buttonOK.Click += (s, e) => { if (buttonOK.DialogResult != DialogResult.None) Close(buttonOK.DialogResult); };
            buttonCancel.Click += (s, e) => { if (buttonCancel.DialogResult != DialogResult.None) Close(buttonCancel.DialogResult); };
            ResumeLayout(false);
        }

        /// <summary>The title of the window the view is shown in.</summary>
        [DefaultValue("")]
        public string Title
        {
            get { return AccessibleName ?? string.Empty; }
            set
            {
                AccessibleName = value;
                var form = Parent as System.Windows.Forms.Form;
                if (form != null)
                    form.Text = value;
            }
        }

        /// <summary>The icon of the window the view is shown in.</summary>
        [DefaultValue(null)]
        public Icon FormIcon { get; set; }

        /// <summary>Fills the view; the views override it.</summary>
        public virtual void Initialize()
        {
        }

        /// <summary>Shows the view on its own, modal.</summary>
        public virtual void ShowView()
        {
            using (var dialog = new WorkspaceDialogBox(this) { Text = Title })
            {
                if (FormIcon != null)
                {
                    dialog.Icon = FormIcon;
                    dialog.ShowIcon = true;
                }
                else
                {
                    dialog.ShowIcon = false;
                }
                dialog.ShowDialog(System.Windows.Forms.Form.ActiveForm);
                dialog.Controls.Remove(this);
            }
        }

        /// <summary>Closes the window the view is shown on its own in (its parent form), with <paramref name="result"/>;
        /// a view shown inside a workspace or wizard page is left to its workspace.</summary>
        public virtual void Close(DialogResult result)
        {
            var form = Parent as System.Windows.Forms.Form;
            if (form != null)
            {
                form.DialogResult = result;
                form.Close();
            }
        }

        /// <summary>Shows the content without the header and buttons frame.</summary>
        [DefaultValue(false)]
        public bool ShowContentAsPanel { get; set; }

        /// <summary>The nearest parent of <paramref name="control"/> that is a <typeparamref name="T"/>.</summary>
        public T FindAncestor<T>(Control control) where T : class
        {
            for (Control parent = control.Parent; parent != null; parent = parent.Parent)
                if (parent is T)
                    return parent as T;
            return null;
        }

        /// <summary>The outermost parent of <paramref name="control"/>.</summary>
        public Control FindRootParent(Control control)
        {
            return control.Parent == null ? control : FindRootParent(control.Parent);
        }
    }
}
