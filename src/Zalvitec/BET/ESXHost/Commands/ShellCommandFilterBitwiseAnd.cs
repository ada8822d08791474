using System;
using System.Text;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.ixleVanExternals.Localization.Properties;

namespace Zalvitec.BET.ESXHost.Commands
{
    public class ShellCommandFilterBitwiseAnd : ShellCommandBET
    {
        public string SourceABF1
        {
            set;
            get;
        }
        public string SourceABF2
        {
            set;
            get;
        }
        public string OutputPath
        {
            set;
            get;
        }

        /// <summary>
        /// Properties are validated here rather than when set, so a missing value only fails when
        /// the command is built.
        /// </summary>
        public override string Build(IShellEscaper escaper)
        {
            StringBuilder options = new StringBuilder(base.Build(escaper));
            options.Append("filter-and");

            StringBuilder filter_and_options = new StringBuilder();
            if (String.IsNullOrEmpty(SourceABF1)) throw new ArgumentNullException("SourceABF1");
            if (String.IsNullOrEmpty(SourceABF2)) throw new ArgumentNullException("SourceABF2");
            if (String.IsNullOrEmpty(OutputPath)) throw new ArgumentNullException("OutputPath");
            // Argument order is first source, second source, then output, each prefixed with
            // "phys:" before escaping.
            filter_and_options.Append(String.Format(" {0}", escaper.Escape(String.Format("phys:{0}", SourceABF1))));
            filter_and_options.Append(String.Format(" {0}", escaper.Escape(String.Format("phys:{0}", SourceABF2))));
            filter_and_options.Append(String.Format(" {0}", escaper.Escape(String.Format("phys:{0}", OutputPath))));

            StringBuilder command = new StringBuilder(String.Format("{0} {1}", options, filter_and_options));
            return command.ToString();
        }

        public override object Parse(string output)
        {
            base.Parse(output);
            // Empty or null output is treated as success and returned unchanged.
            if (string.IsNullOrEmpty(output))
            {
                return output;
            }

            // This might not seem like a good thing ... 
            // but this helper fuction
            // makes sure that we capture in the logs if there are any problems at all with 
            // the filter and call.  We take a small performance hit for the large amounts of documentation
            // that we gain.
            if (ErrorHandlerBase.IsFatal(output) 
                || output.ToLower().Contains("error") 
                || output.ToLower().Contains("segmentation fault") 
                || output.ToLower().Contains("exception"))
            {
                throw new FilterAndCommandException(string.Format(ixleVanExternalsCommonStrings.BitwisefilterandofABMand, output));
            }
            return output;
        }
    }
}
