/*
 * Runs a set of filter generators for one disk and intersects their results into a single filter
 * file, with one shared cleanup list. The constructor accepts the generators only if all use
 * FilterManagers at the same, set location. It then gives each one the shared cleaner and logger,
 * and builds the AND generator from the first. Generate folds each result into the running
 * intersection, and CleanUpFilterFiles later deletes the temporary files registered along the way.
 */
using System.Collections.Generic;
using Zalvitec.BET.ESXHost;
using Zalvitec.Common.Types;
using Zalvitec.Loggers;

namespace Zalvitec.Core.Domain.Vmware.FilterFile
{
    public class FilterFileGenerator
    {
        private List<FilterGenerator> _filterGenerators;

        private readonly AndFilterGenerator _ander;

        #region Properties

        protected List<FilterGenerator> FilterGenerators
        {
            get { return _filterGenerators ?? (_filterGenerators = new List<FilterGenerator>()); }
        }

        private AndFilterGenerator Ander
        {
            get { return _ander; }
        }

        private FilterFileCleaner FilesToClean { get; set; }

        public IUserLogger Log { private get; set; }

        public BitTypes BitType { get; private set; }

        #endregion

        public FilterFileGenerator(IList<FilterGenerator> filterGenerators, IUserLogger log, BitTypes bitType)
        {
            Log = log;
            BitType = bitType;
            // When validation fails no generator is kept and Ander stays null, so Generate returns
            // an empty result without touching Ander, and cleanup only clears an empty list.
            if (GeneratorsValid(filterGenerators))
            {
                FilterManager manager = filterGenerators[0].FilterMan;
                FilesToClean = new FilterFileCleaner(manager.FileManager, Log);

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
                FilesToClean = new EmptyFilterFileCleaner();
            }
        }

        public void CleanUpFilterFiles()
        {
            FilesToClean.Cleanup();
        }

        public FilterFileData Generate(string targetDevicePath)
        {
            FilterFileData inputToAnd = new FilterFileData();
            foreach (FilterGenerator generator in FilterGenerators)
            {
                // The fold starts empty, so the first non-empty result passes through. For results
                // empty, b, c the steps give empty, then b, then the intersection of b and c.
                inputToAnd = Ander.Combine(inputToAnd, generator.Generate(targetDevicePath), targetDevicePath);
            }
            return inputToAnd;
        }

        private static bool GeneratorsValid(IList<FilterGenerator> generators)
        {
            if (generators.Count < 1)
            {
                return false;
            }

            FilterManager.OperationLocation location = generators[0].FilterMan.Location;
            if (location == FilterManager.OperationLocation.Unset)
            {
                return false;
            }

            foreach (FilterGenerator generator in generators)
            {
                if (generator.FilterMan.Location != location)
                {
                    return false;
                }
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
