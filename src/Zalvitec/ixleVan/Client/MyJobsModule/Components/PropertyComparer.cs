/*
 * Orders objects by one property for List.Sort, reading the property through reflection on each
 * object at compare time. The descriptor supplies only a name, and the direction is fixed at
 * construction. Compare picks a branch by the property type's full name, turns nulls into a
 * default for most types, computes an ascending result and negates it for Descending.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Components
{
    class PropertyComparer<T> : IComparer<T>
        {
            /// <summary>
            /// Holds the descriptor's DisplayName, which is used as the reflected property name, so
            /// it must equal the real property name on every compared object.
            /// </summary>
            private readonly string DisplayName;
            private readonly ListSortDirection updown;

            public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
            {
                DisplayName = property.DisplayName;
                updown = direction;
            }

            #region IComparer<T> Members

            public int Compare(T xValue, T yValue)
            {
                int result;
                // Each value is read from its object's own runtime type, so elements may differ in
                // type as long as each has this public property.
                object pvalue1 = xValue.GetType().GetProperty(DisplayName).GetValue(xValue, null);
                object pvalue2 = yValue.GetType().GetProperty(DisplayName).GetValue(yValue, null);

                // String needs an exact type match, and string.Compare places null before any
                // string.
                if (xValue.GetType().GetProperty(DisplayName).PropertyType.FullName == "System.String")
                {
                    result = string.Compare((string)pvalue1, (string)pvalue2);
                    if (updown == ListSortDirection.Descending)
                    {
                        result = result * -1;
                    }
                    return result;
                }
                else if (xValue.GetType().GetProperty(DisplayName).PropertyType.FullName.StartsWith("System.Int16"))
                {
                    // Int16 compares by difference. For example, 5 and 3 give 2, and -2 when
                    // Descending.
                    result = ((Int16)pvalue1) - ((Int16)pvalue2);
                    if (updown == ListSortDirection.Descending)
                    {
                        result = result * -1;
                    }
                    return result;
                }
                else if (xValue.GetType().GetProperty(DisplayName).PropertyType.FullName.StartsWith("System.Boolean"))
                {
                    // Booleans become 0 or 1, so false sorts before true when ascending.
                    result = Convert.ToInt16(pvalue1) - Convert.ToInt16(pvalue2);
                    if (updown == ListSortDirection.Descending)
                    {
                        result = result * -1;
                    }
                    return result;
                }
                else if (xValue.GetType().GetProperty(DisplayName).PropertyType.FullName.StartsWith("System.Int64"))
                {
                    result = ((Int64)pvalue1).CompareTo((Int64)pvalue2);
                    if (updown == ListSortDirection.Descending)
                    {
                        result = result * -1;
                    }
                    return result;
                }
                else if (xValue.GetType().GetProperty(DisplayName).PropertyType.FullName.Contains("System.Int"))
                {
                    if (pvalue1 == null)
                    {
                        pvalue1 = 0;
                    }
                    if (pvalue2 == null)
                    {
                        pvalue2 = 0;
                    }
                    result = (int)pvalue1 - (int)pvalue2;
                    if (updown == ListSortDirection.Descending)
                    {
                        result = result * -1;
                    }
                    return result;
                }
                else if (xValue.GetType().GetProperty(DisplayName).PropertyType.FullName.Contains("System.DateTime"))
                {
                    // A null date becomes DateTime.MinValue, so it sorts first ascending and last
                    // descending.
                    if (pvalue1 == null)
                    {
                        pvalue1 = DateTime.MinValue;
                    }
                    if (pvalue2 == null)
                    {
                        pvalue2 = DateTime.MinValue;
                    }
                    result = DateTime.Compare((DateTime)pvalue1, (DateTime)pvalue2);
                    if (updown == ListSortDirection.Descending)
                    {
                        result = result * -1;
                    }
                    return result;
                }
                else if (xValue.GetType().GetProperty(DisplayName).PropertyType.FullName.Contains("System.TimeSpan"))
                {
                    if (pvalue1 == null)
                    {
                        // A null duration counts as zero.
                        pvalue1 = new TimeSpan(0,0,0,0,0);
                    }
                    if (pvalue2 == null)
                    {
                        pvalue2 = new TimeSpan(0, 0, 0, 0, 0);
                    }
                    result = TimeSpan.Compare((TimeSpan)pvalue1, (TimeSpan)pvalue2);
                    if (updown == ListSortDirection.Descending)
                    {
                        result = result * -1;
                    }
                    return result;
                }
                else if (xValue.GetType().GetProperty(DisplayName).PropertyType.FullName.Contains("System.Decimal"))
                {
                    // Two nulls are equal, and a single null becomes decimal.MinValue so it sorts
                    // with the lowest values.
                    if (pvalue1 == null && pvalue2 == null)
                    {
                        return 0;
                    }
                    result = decimal.Compare((decimal)(pvalue1 ?? decimal.MinValue), (decimal)(pvalue2 ?? decimal.MinValue));
                    if (updown == ListSortDirection.Descending)
                    {
                        result = result * -1;
                    }
                    return result;
                }
                // Any other type compares as equal, which gives no defined order because List.Sort
                // is not stable.
                return 0;
            }
            #endregion


        }
}
