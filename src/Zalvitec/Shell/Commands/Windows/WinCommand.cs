/*
 * Base for Windows commands, split into an executable name from RetrieveFilename and arguments
 * that each subclass supplies through RetrieveArguments. Parse returns the raw output, and
 * ExpectPattern and Respond return null unless overridden. GetErrorMsg pulls error lines from the
 * output. Equality depends only on the runtime type.
 */
using System.Collections.Generic;
using Zalvitec.Common.FileSystem;
using System;
using Zalvitec.Common.ErrorHandler;
using System.Text.RegularExpressions;

namespace Zalvitec.Shell.Commands.Windows
{
    public abstract class WinCommand : Command, IEquatable<WinCommand>
    {
        private bool _ignoreCommandPrompts = true;
        private readonly List<String> _subCommands;

        public List<String> SubCommands
        {
            get { return this._subCommands; }
        }

        public int ExitCode { get; set; }

        public bool IgnoreCommandPrompts
        {
            get
            {
                return _ignoreCommandPrompts;
            }
            set
            {
                _ignoreCommandPrompts = value;
            }
        }
        
        public virtual ShellCommandContext Context { get; set; }
        #region Constructors

        protected WinCommand()
        {
            this._selfPath = String.Empty;
            this._subCommands = new List<String>();
            // The command registers itself as one of its own components through the inherited
            // AddComponent.
            this.AddComponent(this);
        }

        #endregion
        #region Public Methods

        public virtual string RetrieveFilename(IShellEscaper escaper)
        {
            return base.Build(escaper);
        }

        public abstract string RetrieveArguments(IShellEscaper escaper);

        public override object Parse(string output)
        {
            return output;
        }

        public virtual string ExpectPattern()
        {
            return null;
        }

        public virtual string Respond(String challenge)
        {
            return null;
        }

        /// <summary>
        /// Output is split on '\n'. A line is kept, with '\n' appended, when
        /// ErrorHandlerBase.IsFatal accepts it or it contains "error" in any case. Lines from CRLF
        /// output keep their '\r'. The result is an empty string when no line matches.
        /// </summary>
        public string GetErrorMsg(string output)
        {
            String errorMsg = "";
            var regex = new Regex("\n");
            var output_list = regex.Split(output);
            foreach (var line in output_list)
            {
                if (ErrorHandlerBase.IsFatal(line) || line.ToLower().Contains("error"))
                {
                    errorMsg += line+"\n";
                }
            }
            return errorMsg;
        }
        #endregion
        #region IEquatable<WinCommand> Members

        public Boolean Equals(WinCommand other)
        {
            // Two separate instances of the same concrete class are equal; fields such as
            // SubCommands and ExitCode are not compared.
            return other != null && (Object.ReferenceEquals(this, other) || this.GetType() == other.GetType());
        }

        #endregion
        #region Object Overrides

        public override bool Equals(object obj)
        {
            return obj is WinCommand && this.Equals(obj as WinCommand);
        }

        public override string ToString()
        {
            return GetType().Name;
        }

        public override Int32 GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
