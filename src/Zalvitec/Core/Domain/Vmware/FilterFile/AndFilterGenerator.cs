/*
 * Intersects two filter files with a bitwise AND shell command, and FilterFileGenerator uses it to
 * fold each generator's result into one. Combine stores both inputs and calls the inherited
 * Generate, which picks the output name, asks ShouldPerfom, then calls GenerateFilterFile. When
 * one input is empty, the other passes through unchanged.
 */
using System;
using System.Collections.Generic;
using Zalvitec.BET.ESXHost;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.Common.Types;
using Zalvitec.Shell.Commands;

namespace Zalvitec.Core.Domain.Vmware.FilterFile
{
    internal sealed class AndFilterGenerator : FilterGenerator
    {
        private const string AndExtension = "-ander";
        /// <summary>
        /// Counts successful intersections so each later output file gets a new name: the first is
        /// named with -ander, then -ander1, -ander2 and so on.
        /// </summary>
        private int _intersections;

        internal FilterFileData FilterOne { get; set; }
        internal FilterFileData FilterTwo { get; set; }

        protected override string FilterExtension
        {
            get { return string.Format("{0}{1}", AndExtension, _intersections > 0 ? _intersections.ToString() : string.Empty); }
        }

        protected override string ReadableFilterName
        {
            get { return string.Format("intersection of '{0}' and '{1}'", FilterOne, FilterTwo); }
        }

        public AndFilterGenerator(FilterGenerator sibling, BitTypes bitType)
            : base(sibling, bitType)
        {
        }

        public FilterFileData Combine(FilterFileData filterOne, FilterFileData filterTwo, string targetDevicePath)
        {
            FilterOne = filterOne;
            FilterTwo = filterTwo;
            return Generate(targetDevicePath);
        }

        protected override FilterFileData GenerateFilterFile(string filterFileName)
        {
            // With one empty input no file is written and the non-empty one is returned. Both
            // empty cannot reach here through Generate, because ShouldPerfom then returns false.
            if (FilterOne.IsEmpty() || FilterTwo.IsEmpty())
            {
                return !FilterOne.IsEmpty() ? FilterOne : FilterTwo;
            }
            return DoIntersection(filterFileName);
        }

        protected override bool ShouldPerfom()
        {
            return (!FilterOne.IsEmpty() || !FilterTwo.IsEmpty());
        }

        private FilterFileData DoIntersection(string anderFileName)
        {
            var result = new FilterFileData();
            try
            {
                Command cmd = new ShellCommandFilterBitwiseAnd {BitType = BitType, SourceABF1 = FilterOne.FileName, SourceABF2 = FilterTwo.FileName, OutputPath = anderFileName};

                FilterMan.ShellManager.Execute(cmd);
                _intersections++;
                result.FileName = anderFileName;
                result.FilterNames = FilterOne.FilterNames;
                result.FilterNames.AddRange(FilterTwo.FilterNames);
            }
            catch (Exception)
            {
                // If the AND command throws, the first input is returned so the fold keeps the
                // result built so far, and the counter is not advanced.
                result = FilterOne;
            }
            return result;
        }
    }
}
