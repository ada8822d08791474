/*
 * Creation filter that removes the quick-customize button from the navigation overflow button area
 * each time that area creates its child elements. It leaves all other elements untouched.
 */
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;

namespace Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites
{
    public class OutlookExplorerBarHideOverFlowButtons : Infragistics.Win.IUIElementCreationFilter
    {
        void IUIElementCreationFilter.AfterCreateChildElements(UIElement parent)
        {
            // Only the overflow button area is handled; any other parent element passes through
            // unchanged.
            NavigationOverflowButtonAreaUIElement navigationOverflowButtonAreaUIElement = parent as NavigationOverflowButtonAreaUIElement;
            if (navigationOverflowButtonAreaUIElement != null)
            {
                NavigationOverflowQuickCustomizeButtonUIElement navigationOverflowQuickCustomizeButtonUIElement = navigationOverflowButtonAreaUIElement.GetDescendant(typeof(NavigationOverflowQuickCustomizeButtonUIElement)) as NavigationOverflowQuickCustomizeButtonUIElement;

                if (navigationOverflowQuickCustomizeButtonUIElement != null)
                {
                    navigationOverflowButtonAreaUIElement.ChildElements.Remove(navigationOverflowQuickCustomizeButtonUIElement);
                }
            }
        }

        bool IUIElementCreationFilter.BeforeCreateChildElements(UIElement parent)
        {
            // Returning false lets the control create child elements as usual, so
            // AfterCreateChildElements then has a button to find and remove.
            return false;
        }
    }
}
