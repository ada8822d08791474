/*
 * Describes a font as a name, a size, style text and two flags, so it can be serialized and edited
 * as an expandable property. ToFont turns that description into a System.Drawing.Font.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using Zalvitec.ixleVan.Localization;


namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    [Serializable]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class FontInfo
    {
        public FontInfo()
        {
        }

        public FontInfo(string fontName, float size, string style)
        {
            FontName = fontName;
            Size = size;
            Style = style;
        }

        public FontInfo(string fontName, float size, string style, bool strikeout,
                        bool underline)
        {
            FontName = fontName;
            Size = size;
            Style = style;
            Strikeout = strikeout;
            Underline = underline;
        }

        public Font ToFont()
        {
            try
            {
                FontStyle fontStyle = FontStyle.Regular;
                // Style is parsed by enum name, so "Bold" or "Bold, Italic" both work. A null or
                // unknown name throws and lands in the catch.
                fontStyle = (FontStyle) Enum.Parse(typeof (FontStyle), Style);
                if (Strikeout)
                    fontStyle |= FontStyle.Strikeout;
                if (Underline)
                    fontStyle |= FontStyle.Underline;

                return new Font(FontName, Size, fontStyle);
            }
            catch (Exception)
            {
                // Any failure, whether in parsing or in building the Font, yields the default
                // report font at 8 points, Regular, with the strikeout and underline flags
                // dropped.
                return new Font(ReportFont.DefaultFont, 8.0f, FontStyle.Regular);
            }
        }

        public string FontName { get; set; }
        public float Size { get; set; }
        public string Style { get; set; }
        public bool Strikeout { get; set; }
        public bool Underline { get; set; }
    }
}
