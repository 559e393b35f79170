using System;

namespace Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common
{
    public static class EnumerationExtensions
    {
        /// <summary>
        /// Determines whether enum value contains a specific value.
        /// </summary>
        /// <param name="type">The enum.</param>
        /// <param name="value">The value contains.</param>
        public static Boolean Has<T>(this Enum type, T value)
        {
            try
            {
                // Casting through object to int works only for enums whose underlying type is int.
                // For any other type, or when value is not of a matching type, the cast throws and
                // the method returns false. A value of 0 is always reported as contained.
                return (((int)(Object)type & (int)(Object)value) == (int)(Object)value);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether enum value is a specific value.
        /// </summary>
        /// <param name="type">The enum.</param>
        /// <param name="value">The value is.</param>
        public static Boolean Is<T>(this Enum type, T value)
        {
            try
            {
                // Compares the underlying int values; a non-int enum underlying type makes this
                // return false.
                return (int)(Object)type == (int)(Object)value;
            }
            catch
            {
                return false;
            }
        }
    }
}
