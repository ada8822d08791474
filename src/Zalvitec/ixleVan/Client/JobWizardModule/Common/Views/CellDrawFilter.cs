/*
 * Custom-paints the cells of an Infragistics UltraWinGrid column keyed "Description". For each
 * cell in that column it fills the background, draws the row's listing item friendly name as a
 * heading, and wraps the item's description into lines below it. Line breaks are found by
 * measuring text with the cell's own Graphics and grid font, so they match what is drawn. The row
 * height is then reset to fit the heading and the wrapped lines. Cells in other columns return
 * false, so the grid draws them itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Views
{
    /// <summary>
    /// Registered on a grid as a draw filter; the grid first calls GetPhasesToFilter and then calls
    /// DrawElement only for the phases returned.
    /// </summary>
    class CellDrawFilter : IUIElementDrawFilter
    {
        private const string Description = "Description";
        /// <summary>
        /// Font used for the description lines and for all width measuring; the heading uses a bold
        /// size-9 font of the same family when one is available.
        /// </summary>
        private readonly Font _gridFont;

        public CellDrawFilter(Font gridFont)
        {
            _gridFont = gridFont;
        }

        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            // Only cell elements that resolve to an UltraGridCell are intercepted, and only before
            // drawing; every other element gets None and is never passed to DrawElement.
            if ((drawParams.Element is CellUIElement) &&
                (drawParams.Element.GetContext(typeof (UltraGridCell)) != null))
            {
                return DrawPhase.BeforeDrawElement;
            }
            return DrawPhase.None;
        }

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            switch (drawPhase)
            {
                case DrawPhase.BeforeDrawElement:
                    {
                        Rectangle rec = drawParams.Element.Rect;
                        UltraGridCell cell = drawParams.Element.GetContext(typeof(UltraGridCell)) as UltraGridCell;
                        if (cell != null && cell.Column.Key == Description)
                        {
                            IListingItem listingItem = cell.Row.ListObject as IListingItem;

                            Rectangle descriptionRectangle = new Rectangle(rec.X, rec.Y, rec.Width, rec.Height);
                            // A new bold font is created only when the family supports bold,
                            // otherwise the grid font itself is reused; the reference comparison
                            // near the end disposes only the created font.
                            Font drawFont = (_gridFont.FontFamily.IsStyleAvailable(FontStyle.Bold))
                                                ? new Font(_gridFont.FontFamily, 9, FontStyle.Bold)
                                                : _gridFont;
                            // The heading box is inset 5 pixels on each side and 1 pixel down, and
                            // is one drawFont line tall.
                            Rectangle friendlyNameRectangle = new Rectangle(rec.X + 5, rec.Y + 1, rec.Width - 10,
                                                                            drawFont.Height);
                            SolidBrush cellBackColor = new SolidBrush(Color.White);
                            Brush fontBrush = Brushes.Black;


                            // Selected rows use the system highlight colour with white text, in
                            // place of white with black text.
                            if (cell.Row.Selected)
                            {
                                cellBackColor = new SolidBrush(Color.FromKnownColor(KnownColor.Highlight));
                                fontBrush = Brushes.White;
                            }

                            drawParams.Graphics.FillRectangle(cellBackColor, descriptionRectangle);
                            drawParams.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                            drawParams.Graphics.DrawString(listingItem.FriendlyName, drawFont, fontBrush,
                                                           friendlyNameRectangle, StringFormat.GenericTypographic);

                            // Wrapping uses rec.Width - 20, which is 10 pixels narrower than the
                            // drawing boxes, so a measured line has some slack when drawn.
                            string[] descriptionLines = DivideDescriptionIntoLinesForMultiLanguages(listingItem.Description, rec.Width - 20, ref drawParams);
                            // Example: drawFont.Height 15, three lines, _gridFont.Height 13 gives
                            // 15 + 39 + 8 = 62. Height is only assigned when it differs, so a row
                            // already at the right height is left untouched.
                            int neededHeight = drawFont.Height + descriptionLines.Length * _gridFont.Height + 8;
                            if (cell.Row.Height != neededHeight)
                            {
                                cell.Row.Height = neededHeight;
                            }

                            for (int i = 0; i < descriptionLines.Length; i++)
                            {
                                string descriptionLine = descriptionLines[i];
                                // An empty entry draws nothing but still keeps its vertical slot,
                                // because the offset below depends on i.
                                if (descriptionLine == string.Empty)
                                {
                                    continue;
                                }

                                Rectangle descriptionLineRectangle = new Rectangle(rec.X + 5,
                                                                                   rec.Y + 3 + _gridFont.Height*(i + 1),
                                                                                   rec.Width - 10, _gridFont.Height);
                                drawParams.Graphics.DrawString(descriptionLine, _gridFont, fontBrush,
                                                               descriptionLineRectangle, StringFormat.GenericTypographic);
                            }

                            cellBackColor.Dispose();
                            if (drawFont != _gridFont)
                            {
                                drawFont.Dispose();
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Greedy word wrap: words are joined while the measured width stays under maxWidth. Every
        /// word is appended as " " + word, so each line except one begun by a character split
        /// starts with a space. A null description yields an empty array.
        /// </summary>
        private string[] DivideDescriptionIntoLinesForMultiLanguages(string description, int maxWidth, ref UIElementDrawParams dp)
        {
            List<string> lines = new List<string>();

            string[] spaceSeparatedWords = new string[0];
            string resultWord = "";
            if (description != null)
            {
                // Splits on both the no-break space (char 160) and the ordinary space, dropping
                // empty entries, so runs of spaces never produce empty words.
                spaceSeparatedWords = description.Split(new[] { (char)160, ' ' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string word in spaceSeparatedWords)
                {
                    SizeF sumStringSize = dp.Graphics.MeasureString(resultWord + " " + word, _gridFont);

                    if (sumStringSize.Width < maxWidth)
                    {
                        resultWord += " " + word;
                        continue;
                    }

                    // We need to break the "long" word into several lines. (The cutting is symbol by symbol, because currentWord may contain 
                    // non-spacing characters that may look identical to other letters)
                    double maxStringWidth = maxWidth * 0.8;
                    SizeF descriptionWordSize = dp.Graphics.MeasureString(word, _gridFont);
                    SizeF resultWordSize = dp.Graphics.MeasureString(resultWord, _gridFont);
                    // A word that fits on a line by itself moves whole to a new line, but only
                    // when the current line is already at least 80% of maxWidth full; otherwise it
                    // is split character by character.
                    if (descriptionWordSize.Width <= maxWidth && resultWordSize.Width >= maxStringWidth)
                    {
                        lines.Add(resultWord);
                        resultWord = word;
                        continue;
                    }

                    int i = 0;
                    foreach (char charToAdd in word.ToCharArray())
                    {
                        // The check runs before each character is added, so a flushed line can
                        // reach or pass maxWidth by one character.
                        if (dp.Graphics.MeasureString(resultWord, _gridFont).Width >= (maxWidth))
                        {
                            lines.Add(resultWord);
                            resultWord = "" + charToAdd;
                        }
                        else
                        {
                            if (i == 0)
                            {
                                resultWord += " " + charToAdd;
                            }
                            else
                            {
                                resultWord += charToAdd;
                            }
                        }
                        i++;
                    }
                }
                // Flushes the last, partly filled line.
                if (resultWord.Length > 0)
                    lines.Add(resultWord);
            }

            return lines.ToArray();
        }
    }
}
