/*
 * A control that shows a font's name and size in a label, with a button that opens a font dialog
 * limited to 6 to 14 points. The chosen font is stored in a field and applied to the label through
 * SelectedFont, which supplies a default font when given null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Controls
{
    public partial class FontPicker : UserControl
    {
        Font _selectedFont;

        public FontPicker()
        {
            InitializeComponent();
            this.SelectedFont = null;
            this.buttonBrowse.Text = ixleVanCommonStrings.ThreeDots;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            fd.Font = this.labelFont.Font;
            fd.MaxSize = 14;
            fd.MinSize = 6;
            try
            {
                // If the dialog throws, the error is logged twice, first as a localized prefix
                // with the message and then in full, and SelectedFont keeps its previous value.
                fd.ShowDialog();
                this.SelectedFont = fd.Font;
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(String.Format("{0}: {1}", ixleVanCommonStrings.FontPickerException, ex.Message));
                Logger.Get().WriteError(ex);
            }
        }

        public Font SelectedFont
        {
            get
            {
                return _selectedFont;
            }
            set
            {
                // Null resets to the report default font at 8 points Regular, shown as "Name, 8",
                // and stores that font, so after construction the getter never returns null.
                if (value == null)
                {
                    Font font = new Font(ReportFont.DefaultFont, (float)8, FontStyle.Regular);
                    labelFont.Font = font;
                    labelFont.Text = string.Format(CultureInfo.CurrentCulture,
                                                    "{0}, {1}",
                                                    labelFont.Font.Name, 
                                                    (int)labelFont.Font.Size);
                    _selectedFont = font;
                    return;
                }
                // Under a Japanese or Chinese language the new font is ignored, and neither the
                // label nor the stored font changes.
                if (LanguageUtilities.isJapaneseOrChinese()) return;


                // The label truncates the size to an integer, so a 10.5-point Arial Bold reads
                // "Arial, 10, Bold".
                labelFont.Font = new Font(value.Name, value.SizeInPoints, value.Style);
                labelFont.Text = string.Format(CultureInfo.CurrentCulture,
                                                "{0}, {1}, {2}",
                                                value.Name, (int)value.Size,
                                                value.Style);
                _selectedFont = value;
               
            }
        }
    }
}
