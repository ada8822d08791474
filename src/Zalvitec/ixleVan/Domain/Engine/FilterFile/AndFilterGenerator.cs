/*
 * Intersects two already generated filter files by running a bitwise AND shell command over them,
 * producing one file carrying the filter names of both. Combine stores the pair in FilterOne and
 * FilterTwo and then runs the base Generate, so naming, cleanup registration and error handling
 * come from FilterGenerator. When only one input has data, or the command fails, an input is
 * returned in place of a new file.
 */
using System;
using System.Collections.Generic;
using Zalvitec.BET.ESXHost;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.Common.Types;
using Zalvitec.Shell.Commands;

namespace Zalvitec.ixleVan.Domain.Engine.FilterFile
{
    internal sealed class AndFilterGenerator : FilterGenerator
    {
        #region Nested Classes

        #endregion

        #region Constants

        private const string _andExtension = "-ander";

        #endregion

        #region Abstract Properties

        internal FilterFileData FilterOne
        { get; set; }

        internal FilterFileData FilterTwo
        { get; set; }

        #endregion

        #region Protected Properties

        /// <summary>
        /// The suffix counts successful intersections so repeated combines on one instance write
        /// distinct files: the first writes -ander, after one success -ander1, after two -ander2.
        /// </summary>
        protected override string FILTER_EXTENSION
        {
            get
            { return string.Format("{0}{1}", _andExtension, _intersections > 0 ? _intersections.ToString() : string.Empty); }
        }

        protected override string ReadableFilterName
        {
            get
            {
                return string.Format("intersection of '{0}' and '{1}'", FilterOne, FilterTwo);
            }
        }

        #endregion

        #region Private Members

        private int _intersections;
        #endregion

        #region Internal Members

        /// <summary>
        /// Combines two filters together via the and operation.
        /// </summary>
        public AndFilterGenerator(FilterGenerator sibling, BitTypes bitType)
            : base(sibling,bitType)
        {
        }

        /// <summary>
        /// The inputs are stored in properties before Generate runs, because ShouldPerfom and
        /// GenerateFilterFile read them from there rather than taking parameters.
        /// </summary>
        public FilterFileData Combine(FilterFileData filterOne, FilterFileData filterTwo, string targetDevicePath)
        {
            FilterOne = filterOne;
            FilterTwo = filterTwo;

            return Generate(targetDevicePath);
        }

        #endregion

        #region Protected Methods

        protected override FilterFileData GenerateFilterFile(string filterFileName)
        {
            // base.Generate checks for these conditions before get here.
            if (FilterOne.IsEmpty() || FilterTwo.IsEmpty())
            {
                // With exactly one input non-empty, that input is handed back as it is and no
                // shell command runs.
                if (!FilterOne.IsEmpty())
                {
                    return FilterOne;
                }
                return FilterTwo;
            }
            return DoIntersection(filterFileName);
        }

        protected override bool ShouldPerfom()
        {
            // Runs when at least one input holds data; two empty inputs give an empty result from
            // Generate.
            return !FilterOne.IsEmpty() || !FilterTwo.IsEmpty();
        }

        #endregion

        #region Private Methods

        private FilterFileData DoIntersection(string anderFileName)
        {
            FilterFileData returnValue = new FilterFileData();
            try
            {
                Command command = new ShellCommandFilterBitwiseAnd
                                   {
                                       BitType = BitType,
                                       SourceABF1 = FilterOne.FileName,
                                       SourceABF2 = FilterTwo.FileName,
                                       OutputPath = anderFileName
                                   };

                FilterMan.ShellManager.Execute(command);
                // Counted only after Execute returns, so a failed command does not change the next
                // file name.
                _intersections++;
                returnValue.FileName = anderFileName;
                returnValue.FilterNames = FilterOne.FilterNames;
                returnValue.FilterNames.AddRange(FilterTwo.FilterNames);
            }
            catch (Exception)
            {
                // On failure the first input is returned in place of the intersection, and the
                // counter stays unchanged.
                returnValue = FilterOne;
            }

            return returnValue;
        }
        #endregion
    }
}
