/*
 * Holds one file name with the filter names that apply to it, and renders those names as a
 * localized list for messages.
 */
namespace Zalvitec.BET.ESXHost
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    using Zalvitec.BET.ESXHost.Commands;
    using Zalvitec.Common;
    using Zalvitec.Common.Exceptions.Shell;
    using Zalvitec.Logging;
    using Zalvitec.Shell.Arguments;
    using Zalvitec.Shell.Commands;
    using Zalvitec.Common.ErrorHandler;
    using Zalvitec.BET.Exceptions;
    using Zalvitec.ixleVanExternals.Localization.Properties;

    #region FilterFileData

    public class FilterFileData
    {
        private List<string> _filterNames;

        public string FileName { get; set; }

        /// <summary>
        /// Never returns null: a missing list, including one set to null, is replaced by a new
        /// empty list on the next read.
        /// </summary>
        public List<string> FilterNames
        {
            get { return _filterNames ?? (_filterNames = new List<string>()); }
            set { _filterNames = value; }
        }

        public FilterFileData() :
            this(string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// A null or empty filterName adds nothing, so the object then counts as empty.
        /// </summary>
        public FilterFileData(string fileName, string filterName)
        {
            FileName = fileName;
            if (!string.IsNullOrEmpty(filterName))
            {
                FilterNames.Add(filterName);
            }
        }

        public void Clear()
        {
            FileName = string.Empty;
            FilterNames.Clear();
        }

        /// <summary>
        /// Empty when there is no filter name or no file name.
        /// </summary>
        public bool IsEmpty()
        {
            return FilterNames.Count < 1 || string.IsNullOrEmpty(FileName);
        }

        /// <summary>
        /// Joins the names with the localized word for "and". ["a"] gives "a", ["a","b"] gives "a
        /// and b", and ["a","b","c"] gives "a, b, and c". Under zh-CN and ja-JP the spaces around
        /// "and" are left out.
        /// </summary>
        public override string ToString()
        {
            int count = FilterNames.Count;

            //use zh-cn/ja-jp for simplified chinese culture to workaround the ambiguous of parsing "/" 
            string cultureName = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            // Culture names are compared in lower case, so "zh-CN" and "ja-JP" also match.
            string space = cultureName.ToLower() == "zh-cn" || cultureName.ToLower()=="ja-jp" ? "" : " ";
            string format = "";

            switch (count)
            {
                case 0:
                    return string.Empty;
                case 1:
                    return FilterNames[0];
                case 2:
                    format = "{0}" + space + ixleVanExternalsCommonStrings.and + space + "{1}";
                    return string.Format(format, FilterNames[0], FilterNames[1]);
                default:
                    string results = string.Empty;

                    for (int i = 0; i < count; i++)
                    {
                        format = ixleVanExternalsCommonStrings.and + space + "{0}";
                        results = i == 0
                            ? FilterNames[i]
                            : string.Format("{0}, {1}", results, i == (count - 1) ? string.Format(format, FilterNames[i]) : FilterNames[i]);
                    }

                    return results;
            }
        }
    }
    #endregion
}
