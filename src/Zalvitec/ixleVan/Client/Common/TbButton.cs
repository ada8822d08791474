/*
 * Holds the settings for one toolbar button: caption, command name, shortcut, icon, initial
 * enabled state, button type and merge order. All of them are public settable properties, which
 * one of two constructors fills.
 */
using System.Windows.Forms;
using Zalvitec.ixleVan;

namespace Zalvitec.ixleVan.Client.Common
{
    public class TbButton
    {
        /// <summary>
        /// Every member except Popup is an alias with the same value as Default. Only two distinct
        /// values therefore exist, and a comparison or switch cannot tell Normal, Button,
        /// ActionButton and the other aliases apart from Default.
        /// </summary>
        public enum ButtonType { Default, Popup, Normal = Default, StandardButton = Default, Button = Default, ActionButton = Default, PushbuttonDefault = Default }

        public string Text { get; set; }
        public string Command { get; set; }
        public Shortcut BtnShortcut { get; set; }
        public System.Drawing.Bitmap BtnIcon { get; set; }
        public bool InitialEnabled { get; set; }
        public ButtonType BtnType { get; set; }

        public int MergeOrder { get; set; }

        public TbButton(string text,
           string command,
           Shortcut shortcut,
           System.Drawing.Bitmap bitmap,
           bool initialStateEnabled,
           ButtonType btnType)
        {
            Text = text;
            Command = command;
            BtnShortcut = shortcut;
            BtnIcon = bitmap;
            InitialEnabled = initialStateEnabled;
            BtnType = btnType;
            // Without an explicit order, MergeOrder gets the highest possible int value.
            MergeOrder = int.MaxValue;
        }

        /// <summary>
        /// Chains to the first constructor, so MergeOrder is first set to int.MaxValue and then
        /// overwritten with the given value.
        /// </summary>
        public TbButton(string text,
           string command,
           Shortcut shortcut,
           System.Drawing.Bitmap bitmap,
           bool initialStateEnabled,
           ButtonType btnType,
           int mergeOrder)
            :this(text, command, shortcut, bitmap, initialStateEnabled, btnType)
        {
            this.MergeOrder = mergeOrder;
        }
    }
}
