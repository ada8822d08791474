using Microsoft.Practices.CompositeUI.UIElements;

namespace Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites
{
    /// <summary>
    /// Lets OutlookExplorerBarGroup items be added to and removed from an OutlookExplorerBar
    /// through a UI extension site.
    /// </summary>
    public class OutlookExplorerBarUIAdapter : UIElementAdapter<OutlookExplorerBarGroup>
    {
        #region Fields (1) 

        private readonly OutlookExplorerBar outlookExplorerBar;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="OutlookExplorerBarUIAdapter"/> class.
        /// </summary>
        /// <param name="outlookExplorerBar">The outlook explorer bar.</param>
        public OutlookExplorerBarUIAdapter(OutlookExplorerBar outlookExplorerBar)
        {
            this.outlookExplorerBar = outlookExplorerBar;
        }

        #endregion Constructors 

        #region Methods (2) 

        // Protected Methods (2) 

        /// <summary>
        /// Adds the specified UI element.
        /// </summary>
        /// <param name="uiElement">The UI element.</param>
        protected override OutlookExplorerBarGroup Add(OutlookExplorerBarGroup uiElement)
        {
            // A group whose container was cleared gets a new one, because AddGroup adds the
            // container to the bar's controls.
            if (uiElement.Container == null)
            {
                uiElement.Container = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            }

            outlookExplorerBar.AddGroup(uiElement);
            return uiElement;
        }

        /// <summary>
        /// Removes the element from its parent element
        /// </summary>
        /// <param name="uiElement">The UI element.</param>
        protected override void Remove(OutlookExplorerBarGroup uiElement)
        {
            outlookExplorerBar.RemoveGroup(uiElement);
        }

        #endregion Methods 
    }
}
