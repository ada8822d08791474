/*
 * Event data that names a pane; the constructor sets the name once, and other classes cannot
 * change it afterwards.
 */
using System;

namespace Zalvitec.ixleVan.Client.Common.EventArguments
{
    public class ActivePaneClosedEventArgs : EventArgs
    {
        #region Properties (1) 

        public string PaneName { get; private set; }

        #endregion Properties 

        #region Constructors (1) 

        public ActivePaneClosedEventArgs(string paneName)
        {
            PaneName = paneName;
        }

        #endregion Constructors 
    }
}
