using System;
using Zalvitec.Logging;

namespace Zalvitec.BET.ReturnTypes
{
    public class DeleteScsiResults : ScsiResultBase
    {
        #region Properties

        public String MountPathRemoved { get; set; }

        #endregion

        #region Methods

        public static DeleteScsiResults Parse(String output)
        {
            Logger.Get().WriteDebug("Zalvitec.BET::DeleteScsiResults-> Output: " + output);
            var result = new DeleteScsiResults();

            result.MountPathRemoved = result.ParseOutput(output);
            return (result);
        }

        protected override string ExpectedString()
        {
            return "REMOVED";
        }

        #endregion
    }
}
