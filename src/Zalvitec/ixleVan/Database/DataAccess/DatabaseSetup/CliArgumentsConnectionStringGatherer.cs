/*
 * Finds a database connection string on the command line. The first argument matching /usedb or
 * /useandpersistdb, ignoring case, becomes the switch, and the argument after it becomes the
 * connection string. The constructor copies the arguments and parses them at once, so later
 * changes to the caller's array have no effect. GetConnectionString parses that text with
 * SqlConnectionStringBuilder, checks it for missing parts and converts it to a ConnectionString.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup
{
    public class CliArgumentsConnectionStringGatherer : IDatabaseConnectionStringGatherer
    {
        #region Private fields

        private CliArgumentsExtractor.ExtractedArguments _extractedArguments;

        #endregion

        #region Dependencies

        private String[] RawArguments { get; set; }
        private String Switch { get; set; }
        private String ConnectionString { get; set; }

        #endregion

        #region ctors

        public CliArgumentsConnectionStringGatherer(String[] args)
        {
            FillRawArgumentStack(args);
            ProcessArgs();
        }

        #endregion

        #region Argument Stacking

        private void FillRawArgumentStack(String[] args)
        {
            // A null array is treated as no arguments, so no switch is found and
            // ConnStringSpecified returns false.
            if (args == null)
            {
                RawArguments = new string[0];
                return;
            }

            RawArguments = new String[args.Length];
            args.CopyTo(RawArguments, 0);
        }

        #endregion

        #region Arg extraction

        /// <summary>
        /// The order matters: extraction reads what parsing produced, and the persistence flag
        /// reads the switch that extraction stored.
        /// </summary>
        private void ProcessArgs()
        {
            ParseRawArguments();
            ExtractSwitchAndConnStringFromArgs();
            SetPersistenceSwitch();
        }

        private void ParseRawArguments()
        {
            // The pattern is not anchored, so any argument that contains /usedb or
            // /useandpersistdb matches. Only the one argument after it is taken.
            var argumentsExtractor = new CliArgumentsExtractor
            {
                RawArguments = RawArguments,
                NumberOfArgumentsToReturn = 1,
                SearchPattern = @"\/use(andpersist)?db"
            };
            _extractedArguments = argumentsExtractor.Search();
        }

        private void ExtractSwitchAndConnStringFromArgs()
        {
            Switch = _extractedArguments.Switch;

            if (_extractedArguments.Arguments != null && _extractedArguments.Arguments.Length > 0)
            {
                ConnectionString = _extractedArguments.Arguments[0];
            }
        }

        private void SetPersistenceSwitch()
        {
            ConnectionStringShouldBePersisted = SwitchIsUseAndPersist();
        }

        private bool SwitchIsUseAndPersist()
        {
            // This is an exact comparison that ignores case. /UseAndPersistDB persists, but a
            // matched argument with extra text around the switch does not.
            return string.Compare(Switch, "/useandpersistdb", true) == 0;
        }

        #endregion

        #region Interface implementation

        /// <summary>
        /// Returns true once a switch was found, even with no argument after it. In that case
        /// GetConnectionString throws.
        /// </summary>
        public Boolean ConnStringSpecified()
        {
            return !String.IsNullOrEmpty(Switch);
        }

        public ConnectionString GetConnectionString()
        {
            if (String.IsNullOrEmpty(ConnectionString))
            {
                // No text after the switch means no detail is known, so all four flags are set.
                throw new InformationIncompleteException
                {
                    DatabaseMissing = true,
                    ServerMissing = true,
                    UsernameMissing = true,
                    PasswordMissing = true
                };
            }

            var builder = new SqlConnectionStringBuilder(ConnectionString);
            builder.VerifyConnectionString();
            return builder.ToConnectionString();
        }

        public Boolean ConnectionStringShouldBePersisted { get; private set; }

        #endregion
    }
}
