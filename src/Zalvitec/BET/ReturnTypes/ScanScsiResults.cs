using System;
using Zalvitec.Logging;

namespace Zalvitec.BET.ReturnTypes
{
    public class ScanScsiResults : ScsiResultBase
    {
        #region Properties

        public String MountPath { get; set; }

        #endregion

        #region Methods

        public static ScanScsiResults Parse(String output)
        {
            Logger.Get().WriteDebug("Zalvitec.BET::ScanScsiResults-> Output: " + output);
            var result = new ScanScsiResults();
            result.MountPath = result.ParseOutput(output);

            return (result);
        }

        protected override string ExpectedString()
        {
            return "FOUND";
        }

        #endregion
    }
}
