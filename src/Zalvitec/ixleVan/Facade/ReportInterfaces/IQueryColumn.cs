/*
 * Declares a query column with name, alias and table-alias parts, a data type, computed and
 * enumeration flags, and ordering settings; a computed column can list other columns it uses.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public interface IQueryColumn : IXmlSerializable
    {
        string Name { get; set; }
        string DisplayName { get; }
        string QualifiedName { get; }
        string FullyQualifiedName { get; }
        bool HasAlias { get; set; }
        string Alias { get; set; }
        bool HasTableAlias { get; set; }
        string TableAlias { get; set; }
        bool IsComputed { get; set; }
        bool IsEnumeration { get; set; }
        Type  DataType { get; set; }
        bool IsUsed { get; set; }        //This is used
        bool OrderBy { get; set; }       
        int Order { get; set; }          //This is the column order
        string ComputeMethod { get; set; }
        List<IQueryColumn> ComputedColumns { get; set; }
        /// <summary>
        /// State holds the same IsUsed, OrderBy and Order trio as the properties above.
        /// </summary>
        IQueryColumnState State { get; set; }

        string GetName();
    }
}
