/*
 * Reports an invalid license with a message and the affected feature; the constructor overwrites
 * the String.Empty initializer, so a null argument gives a null Message.
 */
using System;
using Zalvitec.Licensing.CoreLibrary.WCF;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class LicenseInvalidEventArgs : EventArgs
    {
        private readonly string _message = String.Empty;

        public LicenseInvalidEventArgs(string message, FeatureTypes feature)
        {
            _message = message;
            InvalidFeature = feature;
        }

        public string Message
        {
            get { return _message; }
        }

        public FeatureTypes InvalidFeature { get; private set; }
    }
}
