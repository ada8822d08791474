/*
 * Serializable page width and height, shown as one expandable object in a property grid.
 */
using System;
using System.ComponentModel;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    [Serializable]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class PageSize
    {
        public double Width { get; set; }
        public double Height { get; set; }
    }
}
