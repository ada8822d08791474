using System;
using Zalvitec.Logging;

namespace Zalvitec.BET.ReturnTypes
{
    public class GrowScratchResult : ScsiResultBase
    {
        #region Properties

        public String Size { get; set; }

        public String Mount { get; set; }

        #endregion

        #region Methods

        public static GrowScratchResult Parse(String output)
        {
            Logger.Get().WriteDebug("Zalvitec.BET::GrowScratch-> Output: " + output);
            var result = new GrowScratchResult();
            String parsedOutput = result.ParseOutput(output);

            String[] buffer = parsedOutput.Split(' ');
            result.Mount = buffer[0];
            result.Size = buffer[1];

            return (result);
        }

        protected override string ExpectedString()
        {
            return "RESIZED";
        }

        #endregion
    }
}
