/*
 * Treats enum values as int bit masks by boxing them to object and unboxing them as int. This only
 * works when the enum's underlying type is int. Contains and Is return false when that cast fails,
 * while Add and Remove wrap the failure in an ArgumentException.
 */
using System;

namespace Zalvitec.Common
{
    /// <summary>
    /// This set of extension methods for enumerated types allows
    /// us to do checks for flags in a compact manner.
    /// </summary>
    public static class EnumExtensionMethods
    {
        /// <summary>
        /// True when every bit of value is also set in type. For example, 0b0110 with 0b0100 gives
        /// 0b0100 == 0b0100, which is true. A value of 0 is always contained.
        /// </summary>
        public static bool Contains<T>(this System.Enum type, T value)
        {
            try
            {
                return (((int)(object)type & (int)(object)value) == (int)(object)value);
            }
            catch
            {
                return false;
            }
        }

        public static bool Is<T>(this System.Enum type, T value)
        {
            try
            {
                return ((int)(object)type == (int)(object)value);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Combines the bits with OR and unboxes the result as T. For example, 0b0010 added to
        /// 0b0100 gives 0b0110.
        /// </summary>
        public static T Add<T>(this System.Enum type, T value)
        {
            try
            {
                return (T)(object)((int)(object)type | (int)(object)value);
            }
            catch (Exception ex)
            {
                throw new ArgumentException(
                    string.Format(
                        "Could not append value from enumerated type '{0}'.",
                        typeof(T).Name
                        ), ex);
            }
        }


        /// <summary>
        /// Clears the bits of value with AND NOT. For example, 0b0110 &amp; ~0b0100 leaves 0b0010.
        /// </summary>
        public static T Remove<T>(this System.Enum type, T value)
        {
            try
            {
                return (T)(object)((int)(object)type & ~(int)(object)value);
            }
            catch (Exception ex)
            {
                throw new ArgumentException(
                    string.Format(
                        "Could not remove value from enumerated type '{0}'.",
                        typeof(T).Name
                        ), ex);
            }
        }
    }
}
