/*
 * Address bar confined to a jail node: displayed paths have the jail path replaced by its caption,
 * and submitted text containing the caption is turned back into a real path. The text box
 * autocomplete uses a custom list of ReferencedNode's child directory names, rebuilt when a
 * backslash has just been typed or the text has no backslash. KeyPress records the text length and
 * last character before each keystroke so that rebuild can spot a newly typed separator.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree
{
    public class VFSAddressBar : FSAddressBar
    {
        private List<string> items = new List<string>(); // filled by Initialize, which the base constructor calls before this one runs

        private FSNode _jail;
        protected FSNode Jail
        {
            get
            {
                return _jail;
            }
            set
            {
                {
                   // Only the first assignment is kept while the field is null; later sets leave
                   // the earlier jail in place.
                   _jail = _jail == null ? value : _jail;
                }
            }
        }
        protected string JailPath
        {
            get
            {
                // A trailing backslash is dropped, so "C:\vm\" gives "C:\vm" and swaps keep the
                // separator that follows.
                if(!Jail.Path.EndsWith("\\"))
                {
                    return Jail.Path;
                }
                else
                {
                    return Jail.Path.Substring(0, Jail.Path.Length - 1);
                }
            }
        }
        protected string JailCaption
        {
            get
            {
                return Jail.Caption;
            }
        }

        public VFSAddressBar(FSNode jail)
        {
            items = new List<string>();
            Jail = jail;
            // The suggestion list is refreshed each time the intellisense popup is about to show.
            IntellisenseShowing += (sender, e) => SetTextBoxAutoCompleteSource(base.TBox);
        }

        protected override TextBox Initialize(TextBox tBox)
        {
           tBox = base.Initialize(tBox);
           // The custom source replaces built-in completion, so suggestions come only from the
           // items list.
           tBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
           tBox.AutoCompleteCustomSource = new AutoCompleteStringCollection();
           tBox.AutoCompleteMode = AutoCompleteMode.Suggest;
           tBox.KeyPress += (sender, e) =>
                                {
                                    // KeyPress fires before the character reaches the text, so
                                    // these hold the text as it was before the keystroke.
                                    previousLength = tBox.Text.Length;
                                    previousTail = Tail(tBox.Text);
                                };
           SetTextBoxAutoCompleteSource(tBox);
		       return tBox;

        }

        private char previousTail;
        private int previousLength;

        private TextBox SetTextBoxAutoCompleteSource(TextBox tBox)
        {
            string tbText = tBox.Text;
            char tail = Tail(tbText);
            int curLength = tbText.Length;

            // For example, previous text "Disk" (length 4, tail 'k') becoming "Disk\" (length 5,
            // tail '\') triggers a rebuild; deleting back to a backslash does not, because the
            // length shrank.
            if ((previousTail != '\\' && tail == '\\' && previousLength < curLength) ||
                 !tbText.Contains("\\"))
            {

                items.Clear();
                tBox.AutoCompleteCustomSource.Clear();

                // Suggestions are shown with the jail path swapped for the caption.
                foreach (var directory in ReferencedNode.GetChildDirectories())
                {
                    items.Add(
                        StripPath(directory.Path));
                }

                tBox.AutoCompleteCustomSource.AddRange(items.ToArray());
            }

            return tBox;
        }

        protected override void SetText(FSNode PathToSet)
        {
           // Only Path is set on the node passed to the base, after the jail path is swapped for
           // the caption.
           base.SetText(new FSNode
                            {
                                Path = StripPath(PathToSet.Path)
                            });     
        }

        protected override void SubmitTextBox(string path)
        {
           // For example, with caption "VM" and jail path "C:\vm", "VM\disk" is submitted as
           // "C:\vm\disk".
           base.SubmitTextBox(path.Contains(JailCaption) ? SwapPath(path, JailCaption, JailPath) : path);
        }

        private char Tail(string str)
        {
            if (str.Length > 0)
            {
                return str[str.Length - 1];
            }

            // Empty text gives '\0', which never matches a backslash.
            return default(char);
        }

        private string StripPath(string path)
        {
            if (path == null)
            {
                return path;
            }

            // With jail path "C:\vm" and caption "VM", "C:\vm\disk" becomes "VM\disk"; a leading
            // backslash is removed only when a swap took place.
            string stripped = path.Contains(JailPath) ? SwapPath(path, JailPath, JailCaption) : path;
            stripped = stripped != path && stripped.Length > 1 && stripped[0] == '\\' ? stripped.Substring(1) : stripped;

            return stripped;
        }

        private string SwapPath(string path, string existing, string desired)
        {
            // Uses the first occurrence of existing and drops everything before it, so
            // "X:\C:\vm\a" with "C:\vm" and "VM" gives "VM\a".
            return string.Format("{0}{1}", desired, path.Substring(path.IndexOf(existing) + existing.Length));
        }
    }
}
