/*
 * Runs a list of FilterGenerators for a target device and folds their results into one
 * FilterFileData through an AndFilterGenerator built from the first generator. The constructor
 * gives every generator the same FilterFileCleaner and logger, so one CleanUpFilterFiles call
 * covers whatever any of them adds to that cleaner. If the list is empty or the generators
 * disagree on location, no generators are kept and Generate returns an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.BET.ESXHost;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Common.Types;

namespace Zalvitec.ixleVan.Domain.Engine.FilterFile
{
    public class FilterFileGenerator
    {
        private List<FilterGenerator> _filterGenerators;
        protected List<FilterGenerator> FilterGenerators 
        {
            // Created lazily on first access, so it is never null even when the constructor kept
            // no generators.
            get { return _filterGenerators ?? (_filterGenerators = new List<FilterGenerator>()); }
        }

        private readonly AndFilterGenerator _ander;
        private AndFilterGenerator Ander
        {
            get{ return _ander; }
        }
        
        private FilterFileCleaner _filesToClean;
        private FilterFileCleaner FilesToClean 
        {
            get { return _filesToClean; }
            set { _filesToClean = value; }
        }

        private IUserLogger _log;
        public IUserLogger Log
        {
            private get { return _log; }
            set { _log = value; }
        }

        private BitTypes _bitType;
        public BitTypes BitType { get { return _bitType; } private set { _bitType = value; } }

        /// <summary>
        /// This constructor will add the filter generators passed in and validate the "Location" of the first generator.  
        /// The "Location" of the first generator will determine what file manager will be in charge of the CleanUpFilterFiles() method.
        /// The first generator will also be the one used in the AndFilterGenerator.
        /// </summary>
        public FilterFileGenerator(IList<FilterGenerator> filterGenerators, IUserLogger log, BitTypes bitType)
        {
            Log = log;
            BitType = bitType;

            // The cleaner uses the first generator's file manager, which is why every generator
            // must share its location.
            if (GeneratorsValid(filterGenerators))
            {
                FilterManager fm = filterGenerators[0].FilterMan;
                FilesToClean = new FilterFileCleaner(fm.FileManager, Log);

                _ander = new AndFilterGenerator(filterGenerators[0], BitType) { FilesToClean = FilesToClean };

                foreach (FilterGenerator generator in filterGenerators)
                {
                    generator.FilesToClean = FilesToClean;
                    generator.Log = Log;
                    FilterGenerators.Add(generator);
                }
            }
            else
            {
                // With no valid generators _ander stays null, but Generate never touches it
                // because FilterGenerators is empty.
                FilesToClean = new EmptyFilterFileCleaner();
            }
        }

        public void CleanUpFilterFiles()
        {
            if(FilesToClean != null)
            {
                FilesToClean.Cleanup();
            }
        }

        public FilterFileData Generate(string targetDevicePath)
        {
            FilterFileData outFile = new FilterFileData();

            foreach(FilterGenerator gen in FilterGenerators)
            {
                // Each generator's output is combined with the running result, which starts as an
                // empty FilterFileData, e.g. three generators give three Combine calls.
                outFile = Ander.Combine(outFile, gen.Generate(targetDevicePath), targetDevicePath);
            }

            // Logging happens only when at least one filter name reached the result.
            if (outFile.FilterNames.Count > 0)
                WriteToLog(string.Format(ixleVanCommonStrings.Usingfiltertype, outFile, targetDevicePath));

            return outFile;
        }

        private static bool GeneratorsValid(IList<FilterGenerator> generators)
        {
            if (generators.Count < 1)
                return false;

            FilterManager.OperationLocation location = generators[0].FilterMan.Location;
            // Unset fails validation even when every generator shares it.
            if (location == FilterManager.OperationLocation.Unset)
                return false;

            foreach(FilterGenerator generator in generators)
            {
                if (generator.FilterMan.Location != location)
                    return false;
            }

            return true;
        }

        private void WriteToLog(string message)
        {
            if (Log != null)
            {
                Log.WriteMessage(message);
            }
        }
    }
}
