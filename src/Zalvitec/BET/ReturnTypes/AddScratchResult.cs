using System;
using Zalvitec.Logging;

namespace Zalvitec.BET.ReturnTypes
{
    public class AddScratchResult : ScsiResultBase
    {
        #region Properties

        public String Mount { get; set; }

        #endregion

        #region Methods

        public static AddScratchResult Parse(String output)
        {
            Logger.Get().WriteDebug("Zalvitec.BET::AddScratchResult-> Output: " + output);
            var result = new AddScratchResult();
            result.Mount = result.ParseOutput(output);
            return (result);
        }

        protected override string ExpectedString()
        {
            return "ADDED";
        }

        #endregion
    }
}
