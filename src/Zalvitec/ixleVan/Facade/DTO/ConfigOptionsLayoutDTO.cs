/*
 * Option set holding saved layouts for four views as strings, together with a layout version. Its
 * kind is ConfigOptionsTypes.Layout, and a new instance starts at the class's supported version.
 */
using System;

using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class ConfigOptionsLayoutDTO : ConfigOptionsBaseDTO
    {
        #region Constructors

        public ConfigOptionsLayoutDTO()
        {
            // New instances start at SupportedVersion, which is 1. The Version setter can later
            // store any other integer, so consumers can compare the two before applying the layout
            // strings.
            Version = SupportedVersion;
        }

        #endregion

        #region Properties

        public int Version { get; set; }
        public string CurrentActivityViewLayout { get; set; }
        public string RecentActivityViewLayout { get; set; }
        public string SearchViewLayout { get; set; }
        public string UpcomingViewLayout { get; set; }

        /// <summary>
        /// Supported layout version for the class
        /// </summary>
        [NonSerialized]
        public const int SupportedVersion = 1;

        #endregion

        #region overrides

        public override ConfigOptionsTypes ConfigOptionsType
        {
            get { return ConfigOptionsTypes.Layout; }
        }


        public override string ToString()
        {
            // Produces, for example, "ConfigOptionsType: Layout Version: 1
            // CurrentActivityViewLayout:  RecentActivityViewLayout: ..." for a fresh instance.
            // Null layouts appear as empty text, because string.Format writes null arguments as
            // nothing, and the result ends with a trailing space.
            return base.ToString() + string.Format(" Version: {0} "
                                                   + "CurrentActivityViewLayout: {1} "
                                                   +"RecentActivityViewLayout: {2} "
                                                   +"SearchViewLayout: {3} "
                                                   +"UpcomingViewLayout: {4} ",
                                                   Version,
                                                   CurrentActivityViewLayout, 
                                                   RecentActivityViewLayout, 
                                                   SearchViewLayout,
                                                   UpcomingViewLayout);
        }

        #endregion
    }
}
