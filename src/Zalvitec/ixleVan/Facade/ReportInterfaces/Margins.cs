/*
 * Serializable left, right, top and bottom page margins that a property grid shows as one
 * expandable object.
 */
using System;
using System.ComponentModel;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    [Serializable]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class Margins
    {
        public double Left { get; set; }
        public double Right { get; set; }
        public double Top { get; set; }
        public double Bottom { get; set; }
    }
}
