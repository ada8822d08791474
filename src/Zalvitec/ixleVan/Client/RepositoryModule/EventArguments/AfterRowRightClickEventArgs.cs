/*
 * Carries the save-point rows a right-click acted on, plus the click's Point, to event handlers.
 * Both values are stored as given in the constructor and returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;

namespace Zalvitec.ixleVan.Client.RepositoryModule.EventArguments
{
    public class AfterRowRightClickEventArgs : EventArgs
    {
        private readonly List<SavePointItem> _item;
        private readonly Point _location;

        public AfterRowRightClickEventArgs(List<SavePointItem> item, Point location)
        {
            _item = item;
            _location = location;
        }

        public List<SavePointItem> Item
        {
            get { return _item; }
        }

        public Point Location
        {
            get { return _location; }
        }
    }
}
