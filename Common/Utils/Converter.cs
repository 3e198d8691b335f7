using System;

namespace Common.Utils
{
    public static class Converter
    {
        /// <summary>
        /// null and DBNull give default(T); any other value is converted to T, or to the
        /// underlying type of a nullable T.
        /// </summary>
        public static T Convert<T>(object value)
        {
            if (value == null || value is DBNull) return default(T);
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)System.Convert.ChangeType(value, type);
        }
    }
}
