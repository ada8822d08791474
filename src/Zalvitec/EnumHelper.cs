using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Localization;

namespace Zalvitec
{
    /// <summary>
    /// Readable names of enum values (from their ReadableDescription attributes).
    /// </summary>
    public static class EnumHelper
    {
        public static string GetReadableDescription(Enum value)
        {
            return ReadableDescriptionAttribute.GetFriendlyName(value);
        }
    }

    /// <summary>
    /// Flags and list helpers for the enum T.
    /// </summary>
    public static class EnumHelper<T> where T : struct
    {
        /// <summary>
        /// Every value of T or-ed together.
        /// </summary>
        public static T AllFlags
        {
            get
            {
                long all = 0;
                foreach (object value in Enum.GetValues(typeof(T)))
                {
                    all |= Convert.ToInt64(value);
                }
                return (T)Enum.ToObject(typeof(T), all);
            }
        }

        /// <summary>
        /// The readable names of the (non-zero) values set in flags.
        /// </summary>
        public static List<string> GetReadableList(T flags)
        {
            long set = Convert.ToInt64(flags);
            List<string> names = new List<string>();
            foreach (object value in Enum.GetValues(typeof(T)))
            {
                long bits = Convert.ToInt64(value);
                if (bits != 0 && (set & bits) == bits)
                {
                    names.Add(EnumHelper.GetReadableDescription((Enum)value));
                }
            }
            return names;
        }

        /// <summary>
        /// A value of T with its readable name, to bind list controls to (DisplayMember, ValueMember).
        /// </summary>
        public class ListControlPair
        {
            public ListControlPair(T value)
            {
                ValueMember = value;
                DisplayMember = EnumHelper.GetReadableDescription((Enum)(object)value);
            }

            public string DisplayMember { get; private set; }

            public T ValueMember { get; private set; }

            public static List<ListControlPair> GetListControlPairs()
            {
                List<ListControlPair> pairs = new List<ListControlPair>();
                foreach (T value in Enum.GetValues(typeof(T)))
                {
                    if (pairs.Exists(pair => pair.ValueMember.Equals(value)))
                        continue; // a second name (alias) of a value already listed
                    pairs.Add(new ListControlPair(value));
                }
                return pairs;
            }
        }
    }
}
