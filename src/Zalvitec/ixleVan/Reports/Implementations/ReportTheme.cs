/*
 * Holds a report theme (page size, margins, orientation, fonts, header and footer text and images,
 * row and title colors, paging options) and saves it to and loads it from XML through
 * IXmlSerializable. WriteXml emits a fixed sequence of child elements. ReadXml reads the Version
 * attribute of a Theme element and hands the reader to ReadXml_1, which walks the same sequence by
 * position and throws XmlSchemaException when a required element is not where it expects it. Many
 * property setters silently ignore null, empty or non-positive values, while ReadXml_1 mostly
 * assigns fields directly and so bypasses those checks. Clone builds a new theme carrying the same
 * values, Id included.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Drawing;
using System.Drawing.Printing;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using System.Globalization;
using System.ComponentModel;
using Margins = Zalvitec.ixleVan.Facade.ReportInterfaces.Margins;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    [Serializable]
    public class ReportTheme : IReportTheme, IXmlSerializable, IDisposable
    {
        #region Private Variables
        /// <summary>
        /// Written as the Version attribute of every saved theme; the constructor stamps it on new
        /// themes, and ReadXml replaces it with whatever the XML carries.
        /// </summary>
        public const string CURRENT_VERSION = "1";

        bool _isDisposed;
        /// <summary>
        /// A fresh Guid per instance; ReadXml_1 and Clone overwrite it, so a loaded or cloned theme
        /// keeps the identity it was saved or copied with.
        /// </summary>
        Guid _id = Guid.NewGuid();
        string _name;
        string _description;
        string _location;
        string _headerImage;
        string _footerImage;
        string _header;
        string _footer;
        /// <summary>
        /// The three fonts start as null and nothing in this class creates them; WriteXml reads
        /// their members directly, so each must be set, by its setter or by ReadXml_1, before a
        /// theme is written.
        /// </summary>
        FontInfo _headerFont;
        FontInfo _footerFont;
        FontInfo _bodyFont;
        /// <summary>
        /// Margins and PageSize start as new objects and their setters reject null, so WriteXml can
        /// use them without a null check, and ReadXml_1 fills in these existing objects rather than
        /// replacing them.
        /// </summary>
        Margins _margins = new Margins();
        PageSize _pageSize = new PageSize();
        PageOrientation _orientation;
        bool _pageNumbering = true;
        /// <summary>
        /// Colors start as Color.Empty, whose R, G and B are 0; WriteXml still writes EvenColor and
        /// OddColor in that state, and ReadXml_1 turns 0, 0, 0 into opaque black, so an unset row
        /// color comes back as black rather than unset.
        /// </summary>
        Color _evenColor;
        Color _oddColor;
        Color _titleBarColor;
        bool _showDateTime = true;
        /// <summary>
        /// Default item count per page; the ItemsPerPage setter only accepts positive values, so
        /// through that property the count never drops to zero or below.
        /// </summary>
        int _itemsPerPage = 15; //by default
        string _version;
        #endregion

        /// <summary>
        /// en-US with user overrides turned off, so its NumberFormat always uses '.' as the decimal
        /// separator; WriteXml formats font sizes, page size and the width and height values with
        /// it so the XML number parsing in ReadXml_1 accepts them, e.g. 10.5 is written as 10.5 and
        /// not 10,5 on a machine with a comma-decimal culture.
        /// </summary>
        CultureInfo myDTFI = new CultureInfo("en-US", false);

        #region Constructors & Public Methods
        public ReportTheme()
        {
            // Only the version is set here; every other field keeps its initializer or type
            // default until a setter or ReadXml fills it.
            this._version = CURRENT_VERSION;
        }
        ~ReportTheme()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            // Runs the shared Dispose(true) path and then suppresses finalization, so the
            // finalizer above does not run Dispose(false) a second time for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Dispose any disposable resources
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._isDisposed)
            {
            }

            // The flag is set on every call, first or repeated; no field of this class holds a
            // resource, so nothing is released and the theme's values stay readable afterwards.
            this._isDisposed = true;
        }

        /// <summary>
        /// Builds a new theme and copies each value through the public setters, so values those
        /// setters reject (a null Name, a null font) leave the clone's defaults in place, which for
        /// those fields are also null. Margins, PageSize and the three fonts are handed over as the
        /// instances this theme holds; no new objects of those types are made here.
        /// </summary>
        public virtual IReportTheme Clone()
        {
            ReportTheme theme = new ReportTheme();
            if (theme != null)
            {
                theme.Version = this._version;
                // The Id is copied too, so the clone carries the same identity as its source
                // rather than the fresh Guid its constructor made.
                theme.Id = this.Id;
                theme.Name = this.Name;
                theme.Description = this.Description;
                // Copying the field directly keeps the path even when its directory does not exist
                // on this machine, which the SaveTo setter would refuse.
                theme._location = this._location;
                theme.HeaderImage = this.HeaderImage;
                theme.FooterImage = this.FooterImage;
                theme.Header = this.Header;
                theme.Footer = this.Footer;
                theme.HeaderFont = this.HeaderFont;
                theme.FooterFont = this.FooterFont;
                theme.BodyFont = this.BodyFont;
                theme.Margins = this.Margins;
                theme.PageSize = this.PageSize;
                theme.PageNumbering = this.PageNumbering;
                theme.EvenColor = this.EvenColor;
                theme.OddColor = this.OddColor;
                theme.TitleBarColor = this.TitleBarColor;
                theme.ItemsPerPage = this.ItemsPerPage;
                theme.Orientation = this.Orientation;
                theme.ColumnWidth = this.ColumnWidth;
                theme.HeaderHeight = this.HeaderHeight;
                theme.FooterHeight = this.FooterHeight;
                theme.ShowDateTime = this.ShowDateTime;
            }
            return theme;
        }

        #endregion

        #region Public Properties

        public Guid Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public string Version
        {
            get
            {
                return this._version;
            }
            set
            {
                this._version = value;
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                // An empty or null name is ignored and the previous one kept; Description,
                // HeaderImage, FooterImage, Header and Footer follow the same rule.
                if (!String.IsNullOrEmpty(value))
                {
                    this._name = value;
                }
            }
        }

        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    this._description = value;
                }
            }
        }

        public string SaveTo
        {
            get
            {
                return this._location;
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    // The path is kept only when its parent directory exists at the time of the
                    // call; Path.GetDirectoryName of a bare file name such as report.xml is an
                    // empty string, for which Directory.Exists returns false, so such a value is
                    // silently dropped.
                    if (Directory.Exists(Path.GetDirectoryName(value)))
                    {
                        this._location = value;
                    }
                }
            }
        }

        public string HeaderImage
        {
            get
            {
                return this._headerImage;
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    this._headerImage = value;
                }
            }
        }

        public string FooterImage
        {
            get
            {
                return this._footerImage;
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    this._footerImage = value;
                }
            }
        }

        public string Header
        {
            get
            {
                return this._header;
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    this._header = value;
                }
            }
        }

        public string Footer
        {
            get
            {
                return this._footer;
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    this._footer = value;
                }
            }
        }

        public FontInfo HeaderFont
        {
            get
            {
                return this._headerFont;
            }
            set
            {
                // Null is ignored, leaving the previous font, which is null until one is first
                // set; FooterFont and BodyFont follow the same rule.
                if (value != null)
                {
                    this._headerFont = value;
                }
            }
        }

        public FontInfo FooterFont
        {
            get
            {
                return this._footerFont;
            }
            set
            {
                if (value != null)
                {
                    this._footerFont = value;
                }
            }
        }

        public FontInfo BodyFont
        {
            get
            {
                return this._bodyFont;
            }
            set
            {
                if (value != null)
                {
                    this._bodyFont = value;
                }
            }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public Margins Margins
        {
            get
            {
                return this._margins;
            }
            set
            {
                if (value != null)
                {
                    this._margins = value;
                }
            }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public PageSize PageSize
        {
            get
            {
                return this._pageSize;
            }
            set
            {
                if (value != null)
                {
                    this._pageSize = value;
                }
            }
        }

        public PageOrientation Orientation
        {
            get
            {
                return this._orientation;
            }
            set
            {
                this._orientation = value;
            }
        }

        /// <summary>
        /// Auto-properties with no range checks; they default to 0, are always written by WriteXml
        /// and are read back by ReadXml_1 only when present.
        /// </summary>
        public double ColumnWidth { get; set; }

        public double HeaderHeight { get; set; }

        public double FooterHeight { get; set; }

        public bool PageNumbering
        {
            get
            {
                return this._pageNumbering;
            }
            set
            {
                this._pageNumbering = value;
            }
        }

        public Color EvenColor
        {
            get
            {
                return this._evenColor;
            }
            set
            {
                this._evenColor = value;
            }
        }

        public Color OddColor
        {
            get
            {
                return this._oddColor;
            }
            set
            {
                this._oddColor = value;
            }
        }

        public Color TitleBarColor
        {
            get
            {
                return this._titleBarColor;
            }
            set
            {
                this._titleBarColor = value;
            }
        }

        public int ItemsPerPage
        {
            get
            {
                return _itemsPerPage;
            }
            set
            {
                // Zero or negative counts are dropped, so ItemsPerPage keeps its last positive
                // value (15 if never changed); ReadXml_1 goes through this setter, so a stored 0
                // also leaves the old value.
                if (value > 0)
                {
                    _itemsPerPage = value;
                }
            }
        }

        public bool ShowDateTime
        {
            get
            {
                return _showDateTime;
            }
            set
            {
                _showDateTime = value;
            }
        }
        #endregion

        #region Serialization/Deserialization

        public XmlSchema GetSchema()
        {
            // No schema is supplied; the element checks in ReadXml_1 serve as the only validation
            // of the input.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The Version attribute is only looked at when the reader sits on a Theme element;
            // otherwise the version set by the constructor or an earlier read stays in force.
            if (reader.LocalName == "Theme")
            {
                if (reader.MoveToAttribute("Version"))
                {
                    // After MoveToAttribute the reader is positioned on the attribute, and the
                    // first Read in ReadXml_1 moves from there into the element's first child.
                    this._version = (string)reader.ReadContentAsObject();
                }
            }

            // Both the known version and any other value go to ReadXml_1, so a file with an
            // unrecognised version is still parsed with the version 1 layout while _version keeps
            // the value read from the file.
            switch (this._version)
            {
                case "1":
                    this.ReadXml_1(reader);
                    break;

                default:
                    this.ReadXml_1(reader);
                    break;
            }
        }

        private void ReadXml_1(XmlReader reader)
        {
            // <Theme> not needed, as the ReportTemplate initially checks this
            reader.Read();

            // <Id>
            if (reader.LocalName == "Id")
            {
                // ReadElementContentAsString reads the text of the current element and moves the
                // reader past its end tag, so each following LocalName check sees the next
                // sibling; this chaining is why elements must appear in exactly the order WriteXml
                // produces. A whitespace node has an empty LocalName and would fail these checks
                // unless the reader skips whitespace. The Guid constructor throws FormatException
                // for text that is not a Guid.
                _id = new Guid(reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'Id' element");
            }

            // <Name>
            if (reader.LocalName == "Name")
            {
                // The field is assigned directly, so an empty Name element sets the name to an
                // empty string, which the Name setter would never accept; the same holds for the
                // next six string elements, and SaveTo also skips the directory check.
                this._name = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'Name' element");
            }

            // <Description>
            if (reader.LocalName == "Description")
            {
                this._description = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'Description' element");
            }

            // <SaveTo>
            if (reader.LocalName == "SaveTo")
            {
                this._location = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'SaveTo' element");
            }

            // <HeaderImage>
            if (reader.LocalName == "HeaderImage")
            {
                this._headerImage = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'HeaderImage' element");
            }

            // <FooterImage>
            if (reader.LocalName == "FooterImage")
            {
                this._footerImage = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'FooterImage' element");
            }

            // <Header>
            if (reader.LocalName == "Header")
            {
                this._header = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'Header' element");
            }

            // <Footer>
            if (reader.LocalName == "Footer")
            {
                this._footer = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'Footer' element");
            }

            // <HeaderFont>
            if (reader.LocalName == "HeaderFont")
            {
                // ReadToDescendant moves into the font element onto its FontFamilyName child; the
                // three reads that follow take family name, size and style by position rather than
                // by name, so they depend on the FontFamilyName, FontSizeInPoints, FontStyle order
                // WriteXml uses.
                reader.ReadToDescendant("FontFamilyName");

                this._headerFont = new FontInfo()
                {
                    FontName = reader.ReadElementContentAsString(),
                    Size = reader.ReadElementContentAsFloat(),
                    Style = reader.ReadElementContentAsString()
                };

                // Consumes the closing tag of the font element so the next element check sees the
                // following sibling; ReadEndElement throws XmlException if the reader is not on an
                // end tag, e.g. when the font element has an extra child.
                reader.ReadEndElement();
            }
            else
            {
                throw new XmlSchemaException("Missing 'HeaderFont' element");
            }

            // <FooterFont>
            if (reader.LocalName == "FooterFont")
            {
                reader.ReadToDescendant("FontFamilyName");

                // Same layout and reading order as HeaderFont; a new FontInfo replaces any font
                // set before loading.
                this._footerFont = new FontInfo()
                {
                    FontName = reader.ReadElementContentAsString(),
                    Size = reader.ReadElementContentAsFloat(),
                    Style = reader.ReadElementContentAsString()
                };

                reader.ReadEndElement();
            }
            else
            {
                throw new XmlSchemaException("Missing 'FooterFont' element");
            }

            // <BodyFont>
            if (reader.LocalName == "BodyFont")
            {
                reader.ReadToDescendant("FontFamilyName");

                this._bodyFont = new FontInfo()
                {
                    FontName = reader.ReadElementContentAsString(),
                    Size = reader.ReadElementContentAsFloat(),
                    Style = reader.ReadElementContentAsString()
                };

                reader.ReadEndElement();
            }
            else
            {
                throw new XmlSchemaException("Missing 'BodyFont' element");
            }

            // <Margins>
            if (reader.LocalName == "Margins")
            {
                // Back to the top
                reader.ReadToDescendant("Top");

                // Top: <double> ex: 1"
                string top = reader.ReadElementContentAsString();

                // Bottom:
                string bottom = reader.ReadElementContentAsString();

                // Left:
                string left = reader.ReadElementContentAsString();

                // Right:
                string right = reader.ReadElementContentAsString();

                // </Margins>
                reader.ReadEndElement();

                // Assign
                this._margins.Top = (int)Convert.ToDouble(top.ToString(new CultureInfo("en-US", false)));
                this._margins.Bottom = (int)Convert.ToDouble(bottom.ToString(new CultureInfo("en-US", false)));
                this._margins.Left = (int)Convert.ToDouble(left.ToString(new CultureInfo("en-US", false)));
                this._margins.Right = (int)Convert.ToDouble(right.ToString(new CultureInfo("en-US", false)));
            }
            else
            {
                throw new XmlSchemaException("Missing 'Margins' element");
            }

            // <PageSize>
            if (reader.LocalName == "PageSize")
            {
                // <Width>
                reader.ReadToDescendant("Width");

                // Width
                double width = reader.ReadElementContentAsDouble();

                // Height
                double height = reader.ReadElementContentAsDouble();

                // </PageSize>
                reader.ReadEndElement();

                // Width and height are parsed with XML number rules, matching the en-US text
                // WriteXml writes, and stored into the theme's existing PageSize object.
                this._pageSize.Width = width;
                this._pageSize.Height = height;
            }
            else
            {
                throw new XmlSchemaException("Missing 'PageSize' element");
            }

            // <Orientation>
            if (reader.LocalName == "Orientation")
            {
                // Enum.Parse expects the member name that Orientation.ToString wrote; it is
                // case-sensitive and throws ArgumentException for text that names no
                // PageOrientation member.
                this._orientation = (PageOrientation)Enum.Parse(typeof(PageOrientation), reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'Orientation' element");
            }

            // <PageNumbering>
            if (reader.LocalName == "PageNumbering")
            {
                // Convert.ToBoolean accepts True or False in any letter case, which covers the
                // bool.ToString output WriteXml writes; any other text, including an empty
                // element, throws FormatException.
                this._pageNumbering = Convert.ToBoolean(reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'PageNumbering' element");
            }

            // <EvenColor>
            if (reader.LocalName == "EvenColor")
            {
                // <R>
                reader.ReadToDescendant("R");

                // R
                int r = reader.ReadElementContentAsInt();

                // G
                int g = reader.ReadElementContentAsInt();

                // B
                int b = reader.ReadElementContentAsInt();

                // </EvenColor>
                reader.ReadEndElement();

                // The three channels are read by position as R, G, B; Color.FromArgb makes the
                // color fully opaque and throws ArgumentException if a channel is outside 0 to
                // 255. Alpha is neither written nor read, so a translucent color comes back
                // opaque.
                this._evenColor = Color.FromArgb(r, g, b);
            }
            else
            {
                throw new XmlSchemaException("Missing 'EvenColor' element");
            }

            // <OddColor>
            if (reader.LocalName == "OddColor")
            {
                // <R>
                reader.ReadToDescendant("R");

                // R
                int r = reader.ReadElementContentAsInt();

                // G
                int g = reader.ReadElementContentAsInt();

                // B
                int b = reader.ReadElementContentAsInt();

                // </OddColor>
                reader.ReadEndElement();

                // OddColor uses the same R, G, B layout and opaque result as EvenColor.
                this._oddColor = Color.FromArgb(r, g, b);
            }
            else
            {
                throw new XmlSchemaException("Missing 'OddColor' element");
            }

            // <ShowDateTime>
            if (reader.LocalName == "ShowDateTime")
            {
                // Parsed the same way as PageNumbering; a value other than True or False throws
                // FormatException.
                this._showDateTime = Convert.ToBoolean(reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'ShowDateTime' element");
            }

            // <TitleBarColor>, <ItemsPerPage>, <ColumnWidth>, <HeaderHeight>, <FooterHeight>: a theme saved without them keeps the defaults
            if (reader.LocalName == "TitleBarColor")
            {
                // <R>
                reader.ReadToDescendant("R");

                // R
                int r = reader.ReadElementContentAsInt();

                // G
                int g = reader.ReadElementContentAsInt();

                // B
                int b = reader.ReadElementContentAsInt();

                // </TitleBarColor>
                reader.ReadEndElement();

                // Only reached when the element is present; otherwise _titleBarColor keeps its
                // prior value (Color.Empty on a new theme), which WriteXml then leaves out again.
                this._titleBarColor = Color.FromArgb(r, g, b);
            }

            if (reader.LocalName == "ItemsPerPage")
            {
                // Each of these optional checks looks only at the current node and never searches
                // ahead, so an element out of this order is left unread without any error,
                // together with every optional element after it.
                this.ItemsPerPage = reader.ReadElementContentAsInt();
            }

            if (reader.LocalName == "ColumnWidth")
            {
                // ColumnWidth, HeaderHeight and FooterHeight are parsed with XML number rules,
                // matching the en-US text WriteXml writes, and keep 0 (or their previous value)
                // when absent.
                this.ColumnWidth = reader.ReadElementContentAsDouble();
            }

            if (reader.LocalName == "HeaderHeight")
            {
                this.HeaderHeight = reader.ReadElementContentAsDouble();
            }

            if (reader.LocalName == "FooterHeight")
            {
                this.FooterHeight = reader.ReadElementContentAsDouble();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // WriteXml writes into an element the caller has already started, so the Version
            // attribute must come first, before any child element; the children then follow in
            // exactly the order ReadXml_1 checks for them.
            writer.WriteAttributeString("Version", this.Version);

            writer.WriteStartElement("Id");
            writer.WriteString(this.Id.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Name");
            // A null Name, Description, SaveTo, image path, Header or Footer is written as an
            // empty element, which ReadXml_1 reads back as an empty string rather than null.
            writer.WriteString(this.Name);
            writer.WriteEndElement();

            writer.WriteStartElement("Description");
            writer.WriteString(this.Description);
            writer.WriteEndElement();

            writer.WriteStartElement("SaveTo");
            writer.WriteString(this.SaveTo);
            writer.WriteEndElement();

            writer.WriteStartElement("HeaderImage");
            writer.WriteString(this.HeaderImage);
            writer.WriteEndElement();

            writer.WriteStartElement("FooterImage");
            writer.WriteString(this.FooterImage);
            writer.WriteEndElement();

            writer.WriteStartElement("Header");
            writer.WriteString(this.Header);
            writer.WriteEndElement();

            writer.WriteStartElement("Footer");
            writer.WriteString(this.Footer);
            writer.WriteEndElement();

            writer.WriteStartElement("HeaderFont");
            writer.WriteStartElement("FontFamilyName");
            writer.WriteString(this._headerFont.FontName);
            writer.WriteEndElement();

            writer.WriteStartElement("FontSizeInPoints");
            writer.WriteString(this._headerFont.Size.ToString(this.myDTFI.NumberFormat));
            writer.WriteEndElement();

            writer.WriteStartElement("FontStyle");
            writer.WriteString(this._headerFont.Style);
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteStartElement("FooterFont");
            writer.WriteStartElement("FontFamilyName");
            writer.WriteString(this._footerFont.FontName);
            writer.WriteEndElement();

            writer.WriteStartElement("FontSizeInPoints");
            writer.WriteString(this._footerFont.Size.ToString(this.myDTFI.NumberFormat));
            writer.WriteEndElement();

            writer.WriteStartElement("FontStyle");
            writer.WriteString(this._footerFont.Style);
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteStartElement("BodyFont");
            writer.WriteStartElement("FontFamilyName");
            writer.WriteString(this._bodyFont.FontName);
            writer.WriteEndElement();

            writer.WriteStartElement("FontSizeInPoints");
            writer.WriteString(this._bodyFont.Size.ToString(this.myDTFI.NumberFormat));
            writer.WriteEndElement();

            writer.WriteStartElement("FontStyle");
            writer.WriteString(this._bodyFont.Style);
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteStartElement("Margins");
            writer.WriteStartElement("Top");
            writer.WriteString(this.Margins.Top.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Bottom");
            writer.WriteString(this.Margins.Bottom.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Left");
            writer.WriteString(this.Margins.Left.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Right");
            writer.WriteString(this.Margins.Right.ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteStartElement("PageSize");
            writer.WriteStartElement("Width");
            writer.WriteString(this.PageSize.Width.ToString(this.myDTFI.NumberFormat));
            writer.WriteEndElement();

            writer.WriteStartElement("Height");
            writer.WriteString(this.PageSize.Height.ToString(this.myDTFI.NumberFormat));
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteStartElement("Orientation");
            // Writes the enum member name, which Enum.Parse in ReadXml_1 turns back into the
            // value.
            writer.WriteString(this.Orientation.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PageNumbering");
            writer.WriteString(this.PageNumbering.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("EvenColor");
            writer.WriteStartElement("R");
            writer.WriteString(this._evenColor.R.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("G");
            writer.WriteString(this._evenColor.G.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("B");
            writer.WriteString(this._evenColor.B.ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteStartElement("OddColor");
            writer.WriteStartElement("R");
            writer.WriteString(this._oddColor.R.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("G");
            writer.WriteString(this._oddColor.G.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("B");
            writer.WriteString(this._oddColor.B.ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteStartElement("ShowDateTime");
            writer.WriteString(this.ShowDateTime.ToString());
            writer.WriteEndElement();

            // no color set (a theme read back without one) stays unset: R, G, B would read back as black
            if (!this._titleBarColor.IsEmpty)
            {
                writer.WriteStartElement("TitleBarColor");
                writer.WriteStartElement("R");
                writer.WriteString(this._titleBarColor.R.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("G");
                writer.WriteString(this._titleBarColor.G.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("B");
                writer.WriteString(this._titleBarColor.B.ToString());
                writer.WriteEndElement();

                writer.WriteEndElement();
            }

            // The trailing values are always written, so a theme saved here carries all of them
            // even though ReadXml_1 treats them as optional.
            writer.WriteStartElement("ItemsPerPage");
            writer.WriteString(this.ItemsPerPage.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ColumnWidth");
            writer.WriteString(this.ColumnWidth.ToString(this.myDTFI.NumberFormat));
            writer.WriteEndElement();

            writer.WriteStartElement("HeaderHeight");
            writer.WriteString(this.HeaderHeight.ToString(this.myDTFI.NumberFormat));
            writer.WriteEndElement();

            writer.WriteStartElement("FooterHeight");
            writer.WriteString(this.FooterHeight.ToString(this.myDTFI.NumberFormat));
            writer.WriteEndElement();
        }
        #endregion
    }
}
