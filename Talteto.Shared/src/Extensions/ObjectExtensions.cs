/*
 * Converts a string to a nullable value type through the type's TypeConverter. It returns null for
 * null, empty or whitespace-only input and also when conversion throws. For example, "42" gives 42
 * as int?, while "abc" gives null.
 */
using System;
using System.ComponentModel;

namespace Talteto.Shared.Extensions
{
    public static class ObjectExtensions
    {
        public static T? ToNullable<T>(this string s)
            where T : struct
        {
            var result = new T?();
            try
            {
                if (!string.IsNullOrEmpty(s) && s.Trim().Length > 0)
                {
                    TypeConverter conv = TypeDescriptor.GetConverter(typeof(T));
                    result = (T)conv.ConvertFrom(s);
                }
            }
            catch { }
            return result;
        }
    }
}
