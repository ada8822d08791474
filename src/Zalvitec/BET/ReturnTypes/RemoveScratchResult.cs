using System;
using Zalvitec.Logging;

namespace Zalvitec.BET.ReturnTypes
{
    public class RemoveScratchResult : ScsiResultBase
    {
        #region Properties

        public String Mount { get; set; }

        #endregion

        #region Methods

        public static RemoveScratchResult Parse(String output)
        {
            Logger.Get().WriteDebug("Zalvitec.BET::RemoveScratch-> Output: " + output);
            var result = new RemoveScratchResult();
            result.Mount = result.ParseOutput(output);
            return (result);
        }

        protected override string ExpectedString()
        {
            return "DELETED";
        }

        #endregion
    }
}
