using System;
using System.Xml.Serialization;

namespace Zalvitec.ixleVan.Reports.ReportGenerator
{
    // The Report Definition Language (RDL 2005) classes that RdlGenerator and TableRdlGenerator write, in the
    // shape xsd.exe gives them from ReportDefinition.xsd (choices as Items with ItemsElementName): only the
    // elements the generators use.

    internal static class RdlNamespace
    {
        public const string Uri = "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition";
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    [XmlRoot("Report", Namespace = RdlNamespace.Uri, IsNullable = false)]
    public class Report
    {
        [XmlElement("Body", typeof(BodyType))]
        [XmlElement("BottomMargin", typeof(string))]
        [XmlElement("DataSets", typeof(DataSetsType))]
        [XmlElement("DataSources", typeof(DataSourcesType))]
        [XmlElement("LeftMargin", typeof(string))]
        [XmlElement("PageFooter", typeof(PageHeaderFooterType))]
        [XmlElement("PageHeader", typeof(PageHeaderFooterType))]
        [XmlElement("PageHeight", typeof(string))]
        [XmlElement("PageWidth", typeof(string))]
        [XmlElement("RightMargin", typeof(string))]
        [XmlElement("TopMargin", typeof(string))]
        [XmlElement("Width", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType37[] ItemsElementName;
    }

    [XmlType(Namespace = RdlNamespace.Uri, IncludeInSchema = false)]
    public enum ItemsChoiceType37
    {
        Body,
        BottomMargin,
        DataSets,
        DataSources,
        LeftMargin,
        PageFooter,
        PageHeader,
        PageHeight,
        PageWidth,
        RightMargin,
        TopMargin,
        Width
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class DataSourcesType
    {
        [XmlElement("DataSource")]
        public DataSourceType[] DataSource;
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class DataSourceType
    {
        [XmlElement("ConnectionProperties", typeof(ConnectionPropertiesType))]
        [XmlElement("DataSourceReference", typeof(string))]
        public object[] Items;

        [XmlAttribute]
        public string Name;
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class ConnectionPropertiesType
    {
        [XmlElement("ConnectString", typeof(string))]
        [XmlElement("DataProvider", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType[] ItemsElementName;
    }

    [XmlType(Namespace = RdlNamespace.Uri, IncludeInSchema = false)]
    public enum ItemsChoiceType
    {
        ConnectString,
        DataProvider
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class BodyType
    {
        [XmlElement("Height", typeof(string))]
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        [XmlElement("Style", typeof(StyleType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType30[] ItemsElementName;
    }

    [XmlType(Namespace = RdlNamespace.Uri, IncludeInSchema = false)]
    public enum ItemsChoiceType30
    {
        Height,
        ReportItems,
        Style
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class ReportItemsType
    {
        [XmlElement("Image", typeof(ImageType))]
        [XmlElement("Table", typeof(TableType))]
        [XmlElement("Textbox", typeof(TextboxType))]
        public object[] Items;
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class DataSetsType
    {
        [XmlElement("DataSet")]
        public DataSetType[] DataSet;
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class DataSetType
    {
        [XmlElement("Fields", typeof(FieldsType))]
        [XmlElement("Query", typeof(QueryType))]
        public object[] Items;

        [XmlAttribute]
        public string Name;
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class QueryType
    {
        [XmlElement("CommandText", typeof(string))]
        [XmlElement("DataSourceName", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType2[] ItemsElementName;
    }

    [XmlType(Namespace = RdlNamespace.Uri, IncludeInSchema = false)]
    public enum ItemsChoiceType2
    {
        CommandText,
        DataSourceName
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class FieldsType
    {
        [XmlElement("Field")]
        public FieldType[] Field;
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class FieldType
    {
        [XmlElement("DataField", typeof(string))]
        [XmlElement("Value", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType1[] ItemsElementName;

        [XmlAttribute]
        public string Name;
    }

    [XmlType(Namespace = RdlNamespace.Uri, IncludeInSchema = false)]
    public enum ItemsChoiceType1
    {
        DataField,
        Value
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class PageHeaderFooterType
    {
        [XmlElement("Height", typeof(string))]
        [XmlElement("PrintOnFirstPage", typeof(bool))]
        [XmlElement("PrintOnLastPage", typeof(bool))]
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        [XmlElement("Style", typeof(StyleType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType34[] ItemsElementName;
    }

    [XmlType(Namespace = RdlNamespace.Uri, IncludeInSchema = false)]
    public enum ItemsChoiceType34
    {
        Height,
        PrintOnFirstPage,
        PrintOnLastPage,
        ReportItems,
        Style
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class TextboxType
    {
        [XmlElement("CanGrow", typeof(bool))]
        [XmlElement("Height", typeof(string))]
        [XmlElement("Left", typeof(string))]
        [XmlElement("Style", typeof(StyleType))]
        [XmlElement("Top", typeof(string))]
        [XmlElement("Value", typeof(string))]
        [XmlElement("Width", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType14[] ItemsElementName;

        [XmlAttribute]
        public string Name;
    }

    [XmlType(Namespace = RdlNamespace.Uri, IncludeInSchema = false)]
    public enum ItemsChoiceType14
    {
        CanGrow,
        Height,
        Left,
        Style,
        Top,
        Value,
        Width
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class ImageType
    {
        [XmlElement("Height", typeof(string))]
        [XmlElement("Left", typeof(string))]
        [XmlElement("Sizing", typeof(ImageTypeSizing))]
        [XmlElement("Source", typeof(ImageTypeSource))]
        [XmlElement("Top", typeof(string))]
        [XmlElement("Value", typeof(string))]
        [XmlElement("Width", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType15[] ItemsElementName;

        [XmlAttribute]
        public string Name;
    }

    [XmlType(Namespace = RdlNamespace.Uri, IncludeInSchema = false)]
    public enum ItemsChoiceType15
    {
        Height,
        Left,
        Sizing,
        Source,
        Top,
        Value,
        Width
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = RdlNamespace.Uri)]
    public enum ImageTypeSizing
    {
        AutoSize,
        Fit,
        FitProportional,
        Clip
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = RdlNamespace.Uri)]
    public enum ImageTypeSource
    {
        External,
        Embedded,
        Database
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class StyleType
    {
        [XmlElement("BackgroundColor", typeof(string))]
        [XmlElement("BorderStyle", typeof(BorderColorStyleWidthType))]
        [XmlElement("Color", typeof(string))]
        [XmlElement("FontFamily", typeof(string))]
        [XmlElement("FontSize", typeof(string))]
        [XmlElement("FontStyle", typeof(string))]
        [XmlElement("FontWeight", typeof(string))]
        [XmlElement("TextAlign", typeof(string))]
        [XmlElement("TextDecoration", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType5[] ItemsElementName;
    }

    [XmlType(Namespace = RdlNamespace.Uri, IncludeInSchema = false)]
    public enum ItemsChoiceType5
    {
        BackgroundColor,
        BorderStyle,
        Color,
        FontFamily,
        FontSize,
        FontStyle,
        FontWeight,
        TextAlign,
        TextDecoration
    }

    /// <summary>A border setting (color, style or width): its default for all four sides.</summary>
    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class BorderColorStyleWidthType
    {
        [XmlElement("Default")]
        public string Default;
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class TableType
    {
        [XmlElement("DataSetName", typeof(string))]
        [XmlElement("Details", typeof(DetailsType))]
        [XmlElement("Header", typeof(HeaderType))]
        [XmlElement("Left", typeof(string))]
        [XmlElement("Style", typeof(StyleType))]
        [XmlElement("TableColumns", typeof(TableColumnsType))]
        [XmlElement("Top", typeof(string))]
        [XmlElement("Width", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType21[] ItemsElementName;

        [XmlAttribute]
        public string Name;
    }

    [XmlType(Namespace = RdlNamespace.Uri, IncludeInSchema = false)]
    public enum ItemsChoiceType21
    {
        DataSetName,
        Details,
        Header,
        Left,
        Style,
        TableColumns,
        Top,
        Width
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class TableColumnsType
    {
        [XmlElement("TableColumn")]
        public TableColumnType[] TableColumn;
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class TableColumnType
    {
        [XmlElement("Width")]
        public string Width;
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class HeaderType
    {
        [XmlElement("TableRows")]
        public TableRowsType TableRows;

        [XmlElement("RepeatOnNewPage")]
        public bool RepeatOnNewPage;
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class DetailsType
    {
        [XmlElement("TableRows")]
        public TableRowsType TableRows;
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class TableRowsType
    {
        [XmlElement("TableRow")]
        public TableRowType[] TableRow;
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class TableRowType
    {
        [XmlElement("TableCells")]
        public TableCellsType TableCells;

        [XmlElement("Height")]
        public string Height;
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class TableCellsType
    {
        [XmlElement("TableCell")]
        public TableCellType[] TableCell;
    }

    [Serializable]
    [XmlType(Namespace = RdlNamespace.Uri)]
    public class TableCellType
    {
        [XmlElement("ReportItems")]
        public ReportItemsType ReportItems;
    }
}
