/*
 * Address bar for the real file system whose text box can suggest directory names through the
 * built-in Windows Forms file-system-directories autocomplete. Turning EnableAutoComplete off sets
 * both source and mode to None, and the constructor turns it on.
 */
using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree
{
    class RFSAddressBar : FSAddressBar
    {
        private bool _enableAutoComplete;

        public RFSAddressBar()
        {
            EnableAutoComplete = true;
        }

        public bool EnableAutoComplete
        {
            set
            {
                _enableAutoComplete = value;
                TBox.AutoCompleteSource = _enableAutoComplete ? AutoCompleteSource.FileSystemDirectories : AutoCompleteSource.None;
                TBox.AutoCompleteMode = _enableAutoComplete ? AutoCompleteMode.Suggest : AutoCompleteMode.None;
            }
            get
            {
                return _enableAutoComplete;
            }
        }
    }
}
