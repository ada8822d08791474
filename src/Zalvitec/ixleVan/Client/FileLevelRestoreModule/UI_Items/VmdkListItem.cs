/*
 * Holds one virtual disk entry for a list; its key is fixed at construction, and the other fields
 * can be set.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.FLR;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items
{
    public class VmdkListItem   
    {
        private readonly string _key;

        public VmdkListItem(string name, string key, string uuid, string relativeFilePath)
        {
            Name = name;
            _key = key;
            Uuid = uuid;
            RelativeFilePath = relativeFilePath;
        }

        public string Name { get; set; }
        public string Key
        {
            get { return _key; }
        }
        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        public List<Volume> Volumes { get; set; }
        public string Uuid { get; set; }
        public string RelativeFilePath { get; set; }
    }
}
