/*
 * Input arguments that tell the license info view how to render (native, wizard page or popup) and
 * which message to show. The popup verification dialog passes Popup together with the message from
 * its event.
 */
using Zalvitec.ixleVan.Client.Common;

namespace Zalvitec.ixleVan.Client.LicensingModule.WorkItems.Arguments
{
    public class LicenseInfoViewInputArgs : GenericWorkitemInputArgs
    {
        public enum RenderingType
        {
            Native,
            Wizard,
            Popup
        }

        public LicenseInfoViewInputArgs(RenderingType renderType)
        {
            RenderType = renderType;
            // The message is set to empty rather than null, so this constructor never leaves
            // InfoMessage null.
            InfoMessage = "";
        }

        /// <summary>
        /// A call with only a message always renders natively.
        /// </summary>
        public LicenseInfoViewInputArgs(string message)
        {
            RenderType = RenderingType.Native;
            InfoMessage = message;
        }

        public LicenseInfoViewInputArgs(RenderingType renderType, string message)
        {
            RenderType = renderType;
            InfoMessage = message;
        }

        public RenderingType RenderType { get; set; }

        public string InfoMessage { get; private set; }
    }
}
