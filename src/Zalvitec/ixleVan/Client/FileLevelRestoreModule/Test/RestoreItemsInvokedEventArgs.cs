/*
 * Carries the four arguments of a RestoreItems call to RestoreItemsInvoked subscribers. Each is
 * wrapped in a named PassedParameter whose Value must be cast back to its own type.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using FileSystemInfo = System.IO.FileSystemInfo;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Test
{
    public class RestoreItemsInvokedEventArgs : EventArgs
    {
        #region Private Fields

        private PassedParameter _destination;
        private PassedParameter _displaySource;
        private PassedParameter _source;
        private PassedParameter _newFileNames;

        #endregion

        #region Public Fields

        public PassedParameter Destination
        {
            get { return _destination; }
        }

        public PassedParameter DisplaySource
        {
            get { return _displaySource; }
        }

        public PassedParameter Source
        {
            get { return _source; }
        }

        public PassedParameter NewFileNames
        {
            get { return _newFileNames; }
        }

        #endregion

        #region Constructor

        public RestoreItemsInvokedEventArgs(List<FileSystemInfo> source, string destination, string[] displaySource, string[] newFileNames)
        {
            // The list and arrays are stored by reference, so a handler sees any later changes the
            // caller makes to them.
            _source = new PassedParameter("Source", source);
            _displaySource = new PassedParameter("DisplaySource", displaySource);
            _destination = new PassedParameter("Destination", destination);
            _newFileNames = new PassedParameter("NewFileName", newFileNames);
        }

        /// <summary>
        /// Chains to the full constructor with a null source and a String.Empty destination.
        /// Handlers get the same four properties from both overloads and can recognise this form by
        /// its null Source value.
        /// </summary>
        public RestoreItemsInvokedEventArgs(string[] displaySource, string[] newFileNames)
            : this(null, String.Empty, displaySource, newFileNames)
        {
        }

        #endregion
    }
}
