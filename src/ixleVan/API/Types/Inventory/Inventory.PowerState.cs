namespace ixleVan.API.Types.Inventory
{
    using System.Runtime.Serialization;


    /// <summary>
    /// Implemented by items that carry power state data.
    /// </summary>
    public interface IPowerable
    {
        /// <summary>
        /// On is 0, so a state never assigned reads as On, not Unknown.
        /// </summary>
        PowerStates PowerState
        {
            get;
            set;
        }
    }


    /// <summary>
    /// PowerState enumeration for use by items that can contain
    /// power state data.
    /// </summary>
    [DataContract]
    public enum PowerStates
    {
        /// <summary>
        /// Ready to switch on
        /// </summary>
        [EnumMember]
        On = 0,


        /// <summary>
        /// Ready to switch off
        /// </summary>
        [EnumMember]
        Off,


        /// <summary>
        /// In a paused state
        /// </summary>
        [EnumMember]
        Paused,


        /// <summary>
        /// State is unknown
        /// </summary>
        [EnumMember]
        Unknown
    }
}
