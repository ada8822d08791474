using System;
using System.IO;
using System.Windows.Forms;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Views
{
    /// <summary>
    /// Asks the name of a new folder to create in the restore destination.
    /// </summary>
    public class FLRCreateNewFolder : Form
    {
        private readonly TextBox _txtName = new TextBox();
        private readonly Label _lblError = new Label { Left = 10, Top = 64, Width = 140, ForeColor = System.Drawing.Color.Red };

        public FLRCreateNewFolder()
        {
            Text = ixleVanCommonStrings.CreateNewFolder;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(320, 90);

            Label label = new Label { Text = ixleVanCommonStrings.NewFolder, Left = 10, Top = 10, AutoSize = true };
            _txtName.SetBounds(10, 30, 300, 20);
            _txtName.Text = ixleVanCommonStrings.NewFolder;
            Button ok = new Button { Text = "OK", Left = 154, Top = 60 };
            Button cancel = new Button { Text = ixleVanCommonStrings.Cancel, DialogResult = DialogResult.Cancel, Left = 235, Top = 60 };
            ok.Click += delegate
                            {
                                if (DirectoryName.Length == 0 || DirectoryName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                                    return;
                                DialogResult = DialogResult.OK;
                                Close();
                            };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { label, _txtName, _lblError, ok, cancel });
        }

        /// <summary>
        /// Renames a folder: the dialog starts with its current name, under the given title.
        /// </summary>
        public FLRCreateNewFolder(string directoryName, string title)
            : this()
        {
            Text = title;
            _txtName.Text = directoryName;
        }

        /// <summary>
        /// Why the last name given could not be used (shown in the dialog).
        /// </summary>
        public string ErrorMessage
        {
            set { _lblError.Text = value; }
        }

        /// <summary>
        /// The name of the folder to create.
        /// </summary>
        public string DirectoryName
        {
            get { return _txtName.Text.Trim(); }
        }
    }
}
