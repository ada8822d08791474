/*
 * Scans command-line arguments in order for the first one matching a regular expression. It
 * returns that argument with up to NumberOfArgumentsToReturn of the arguments that follow it.
 * Search rebuilds its output, regex and stack on every call, so one instance can be reused after
 * its properties change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup
{
    class CliArgumentsExtractor
    {
        #region Data structs

        public struct ExtractedArguments
        {
            public String Switch;
            public String[] Arguments;
        }

        #endregion

        #region dependencies

        public String[] RawArguments { get; set; }
        public String SearchPattern { get; set; }
        public int NumberOfArgumentsToReturn { get; set; }

        #endregion

        private Stack<String> _stackedArguments;
        private String       _currentArgument;
        private Regex        _search;
        private ExtractedArguments _output;

        #region stacking

        private void FillStackedArguments()
        {
            // Reversing before pushing makes Pop return arguments in their original order. For
            // ["a", "/usedb", "cs"], Pop yields "a" first.
            _stackedArguments = new Stack<string>(RawArguments.Reverse());
        }

        #endregion

        public ExtractedArguments Search()
        {
            ClearOutput();
            SetupSearch();
            FillStackedArguments();

            // Arguments before the match are discarded. If nothing matches, the returned struct
            // keeps a null Switch and null Arguments.
            while (_stackedArguments.Count > 0)
            {
                SetCurrentArgument();

                if(SwitchFound())
                {
                    ExtractArgumentsToOutput();
                    break;
                }
            }

            return _output;
        }

        private void ClearOutput()
        {
            _output = new ExtractedArguments();
        }

        private void SetupSearch()
        {
            _search = new Regex(SearchPattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }

        private void SetCurrentArgument()
        {
            _currentArgument = _stackedArguments.Pop();
        }

        private bool SwitchFound()
        {
            if(_search.IsMatch(_currentArgument))
            {
                SetOutputSwitch(_currentArgument);
                return true;
            }
            return false;
        }
        
        private void SetOutputSwitch(String outputSwitch)
        {
            _output.Switch = outputSwitch;
        }

        private void ExtractArgumentsToOutput()
        {
            var Args = new List<String>();
            // Stops early without error when the arguments run out. With a count of 1 and the
            // switch as the last argument, Arguments is an empty array.
            for(int count = 0; count < NumberOfArgumentsToReturn; count++)
            {
                if(_stackedArguments.Count > 0)
                {
                    Args.Add(_stackedArguments.Pop());
                }
            }

            SetOutputArguments(Args.ToArray());
        }

        private void SetOutputArguments(String[] output)
        {
            _output.Arguments = output;
        }
    }
}
