/*
 * Bundles the text, title, buttons and icon for a Windows Forms message box, alongside a settable
 * DialogResult.
 */
using System;
using System.Windows.Forms;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    public class ShowMessageBoxEventArgs : EventArgs
    {
        public DialogResult Result { get; set; }

        public string Text { get; set; }

        public string Title { get; set; }

        public MessageBoxButtons Buttons { get; set; }

        public MessageBoxIcon Icon { get; set; }
    }
}
