// Stand-in for Infragistics NetAdvantage for WinForms: the embeddable editors a grid cell edits with (a stand-in).
// Written from the callers: the grid's own editing text box does the editing; the editor carries the cell being edited,
// the value list and the buttons, and raises AfterExitEditMode; its TextBox passes on the editing box's focus events.
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win
{
    /// <summary>The control an editor edits in; OwningElement is the element of the value being edited.</summary>
    public interface IEmbeddedControl
    {
        UIElement OwningElement { get; }
    }

    /// <summary>An editor of a grid column or cell.</summary>
    public class EmbeddableEditorBase : IDisposable
    {
        /// <summary>The element of the value in edit (its OwnerContext is the cell's element).</summary>
        public EmbeddableUIElementBase ElementBeingEdited { get; internal set; }
        public event EventHandler AfterExitEditMode;

        internal virtual void EnterEditMode(EmbeddableUIElementBase element, Control editingControl) { ElementBeingEdited = element; }
        internal void ExitEditMode() { AfterExitEditMode?.Invoke(this, EventArgs.Empty); }

        public virtual void Dispose() { AfterExitEditMode = null; ElementBeingEdited = null; }
    }

    /// <summary>Edits a value as text.</summary>
    public class EditorWithText : EmbeddableEditorBase
    {
        public EmbeddableTextBox TextBox { get; } = new EmbeddableTextBox();

        internal override void EnterEditMode(EmbeddableUIElementBase element, Control editingControl)
        {
            base.EnterEditMode(element, editingControl);
            TextBox.Attach(editingControl as TextBoxBase, element);
        }

        public override void Dispose() { base.Dispose(); TextBox.Dispose(); }
    }

    /// <summary>Edits a value chosen from a value list; buttons may stand at its left.</summary>
    public class EditorWithCombo : EditorWithText
    {
        private IValueList valueList;

        /// <summary>The editor's own list, else the list of the cell being edited.</summary>
        public IValueList ValueList
        {
            get
            {
                if (valueList != null) return valueList;
                UltraWinGrid.UltraGridCell cell = (ElementBeingEdited?.OwnerContext as UltraWinGrid.CellUIElement)?.Cell;
                return cell?.ValueListResolved;
            }
            set { valueList = value; }
        }

        public EditorButtonsCollection ButtonsLeft { get; } = new EditorButtonsCollection();
        public bool HasButtonsLeft { get { return ButtonsLeft.Count > 0; } }

        /// <summary>Closes the choices: the cell is drawn again (with its buttons as they now are).</summary>
        public void CloseUp() { ElementBeingEdited?.Invalidate(); }
    }

    /// <summary>The text box of an EditorWithText: the grid's editing box seen through the editor.</summary>
    public class EmbeddableTextBox : TextBox, IEmbeddedControl
    {
        private TextBoxBase host;

        public UIElement OwningElement { get; private set; }

        internal void Attach(TextBoxBase box, UIElement owningElement)
        {
            OwningElement = owningElement;
            if (box == null || box == host) return;
            if (host != null) { host.GotFocus -= HostGotFocus; host.LostFocus -= HostLostFocus; }
            host = box;
            host.GotFocus += HostGotFocus;
            host.LostFocus += HostLostFocus;
        }

        private void HostGotFocus(object sender, EventArgs e) { OnGotFocus(e); }
        private void HostLostFocus(object sender, EventArgs e) { OnLostFocus(e); }

        public override string Text
        {
            get { return host != null ? host.Text : base.Text; }
            set { if (host != null) host.Text = value; else base.Text = value; }
        }

        /// <summary>Sets the text in edit without marking it as typed by the user.</summary>
        public void InitializeText(string text) { Text = text; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && host != null) { host.GotFocus -= HostGotFocus; host.LostFocus -= HostLostFocus; host = null; }
            base.Dispose(disposing);
        }
    }
}
