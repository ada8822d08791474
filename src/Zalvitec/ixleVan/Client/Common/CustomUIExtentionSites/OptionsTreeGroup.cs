/*
 * Holds the data for one entry of an options tree: a title, owning work item, command string,
 * display order and image, plus a list of child entries. The constructor sets every value once,
 * and only the child list changes afterwards, through AddChild or the Children list itself.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites;
using System.Drawing;
using Microsoft.Practices.CompositeUI;

namespace Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites
{
    public class OptionsTreeGroup
    {
        private string _title;
        private WorkItem _owner;
        private string _command;
        private int _order;
        private Bitmap _image;
        private List<OptionsTreeGroup> _children;

        public OptionsTreeGroup(WorkItem owner, string title, string command, int order, Bitmap image)
        {
            _title = title;
            _owner = owner;
            _command = command;
            _order = order;
            _image = image;
            // Created here so Children and AddChild always find a list, even before any child is
            // added.
            _children = new List<OptionsTreeGroup>();
        }

        public string Title
        {
            get { return _title; }
        }

        public WorkItem OwnerWorkItem
        {
            get { return _owner; }
        }

        public string NodeCommand
        {
            get { return _command; }
        }

        public int DisplayOrder
        {
            get { return _order; }
        }

        public Bitmap Image
        {
            get { return _image; }
        }

        public List<OptionsTreeGroup> Children
        {
            get { return _children; }
        } 

        public void AddChild(OptionsTreeGroup child)
        {
            _children.Add(child);
        }
    }
}
