/*
 * Measures how tall a text becomes when it is word-wrapped to a maximum width in a given font. The
 * height is computed once in the constructor and is then read through LinesHeight.
 */
using System.Windows.Forms;
using System.Drawing;
using Zalvitec.Common;

namespace Zalvitec.ixleVan.Client.Common.UserControls
{
    class LineParser
    {
        private Font _fontToMeasure;
        private int _height;
    
        internal LineParser(string textToParse, Font fontToMeasure, int maxWidth, Graphics g)
        {
            _fontToMeasure = fontToMeasure;
            _height = GetHeightForDescription(textToParse, maxWidth, g);
        }

        internal int LinesHeight
        {
            get { return _height; }
        }

        private int GetHeightForDescription(string description, int maxWidth, Graphics g)
        {
            // WordBreak wraps the text at maxWidth, so the returned height grows with the number
            // of wrapped lines.
            return TextRenderer.MeasureText(description, _fontToMeasure, new Size(maxWidth, _fontToMeasure.Height), TextFormatFlags.WordBreak).Height;
        }    
    }
}
