/*
 * Extension helpers that read typed values from XML elements, interpret loose boolean text and
 * flatten objects into string-keyed dictionaries. The XElement readers all go through ParseString,
 * which tries an attribute first and a child element second, then convert the text and fall back
 * to a fixed value when it is absent or does not parse. ToObjectDictionary and GetValue call each
 * other to turn nested objects and collections into dictionaries and lists when recursion is
 * requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Ralvavik.MigrationData.Validation.Service.Extensions
{
    internal static class Extensions
    {        
        /// <summary>
        /// Ordinal comparison ignoring case, so no culture rules apply; two nulls compare equal,
        /// and null against any text is unequal.
        /// </summary>
        internal static bool EqualsIgnoreCase(this string value, string other) =>
            string.Equals(value, other, StringComparison.OrdinalIgnoreCase);

        internal static bool ContainsIgnoreCase(this string value, string other) =>
            value.Contains(other, StringComparison.OrdinalIgnoreCase);
        
        /// <summary>
        /// Returns 0 both when the name is absent and when the text is not an integer, so a stored
        /// 0 looks the same as a missing value.
        /// </summary>
        internal static int ParseInt(this XElement elem, XName path)
        {
            var value = elem.ParseString(path);

            return value != null && int.TryParse(value, out int intVal) ? intVal : 0;
        }
        
        internal static decimal ParseDecimal(this XElement elem, XName path)
        {
            var value = elem.ParseString(path);

            // Commas become dots before parsing with the invariant culture, so "12,5" and "12.5"
            // both give 12.5 and a comma is never read as a thousands separator; missing or
            // unparsable text gives 0.
            return value != null && decimal.TryParse(value.Replace(",", "."), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decimal decimalVal)
                ? decimalVal
                : 0m;
        }
        
        internal static DateTimeOffset ParseDateTimeOffset(this XElement elem, XName path)
        {
            var value = elem.ParseString(path);

            // Parsed with the current culture; missing or unparsable text gives
            // DateTimeOffset.MinValue rather than an exception.
            return value != null && DateTimeOffset.TryParse(value, out DateTimeOffset dtoVal)
                ? dtoVal
                : DateTimeOffset.MinValue;
        }
        
        /// <summary>
        /// An attribute wins over a child element of the same name; an element's Value joins all
        /// its descendant text, and null means neither exists.
        /// </summary>
        internal static string ParseString(this XElement elem, XName path) =>
            elem.Attribute(path) != null
                ? elem.Attribute(path).Value
                : elem.Element(path)?.Value;

        /// <summary>
        /// Unwraps Nullable&lt;T&gt; to T, so int? becomes int; every other type comes back
        /// unchanged.
        /// </summary>
        internal static Type GetUnderlyingType(this Type type) =>
            type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>)
                ? type.GetGenericArguments()[0]
                : type;
        
        /// <summary>
        /// Dictionaries of string to object or to string are copied, not returned, keyed by
        /// keyComparer or by default a culture-sensitive, case-sensitive comparer; ToDictionary
        /// throws if that comparer treats two source keys as equal.
        /// </summary>
        internal static IDictionary<string, object> ToObjectDictionary(
            this object instance,
            bool recurse = false,
            IEqualityComparer<string> keyComparer = null)
        {
            if (instance is Dictionary<string, object> dict)
            {
                return dict.ToDictionary(
                    x => x.Key,
                    x => x.Value,
                    keyComparer ?? StringComparer.CurrentCulture);
            }

            if (instance is Dictionary<string, string> stringDict)
            {
                return stringDict.ToDictionary(
                    x => x.Key,
                    x => (object)x.Value,
                    keyComparer ?? StringComparer.CurrentCulture);
            }

            var dictionary = new Dictionary<string, object>(
                keyComparer ?? StringComparer.CurrentCulture);
            var properties = instance.GetType().GetProperties();
            // Each public property becomes one entry under its name; with recurse set, GetValue
            // converts the value by its declared type, so nested objects become dictionaries too.
            foreach (var property in properties)
            {
                var value = property.GetValue(instance, null);
                if (recurse)
                {
                    var underlyingType = property.PropertyType.GetUnderlyingType();
                    dictionary.Add(property.Name, GetValue(keyComparer, value, underlyingType));
                }
                else
                {
                    dictionary.Add(property.Name, value);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Checks "1" and "0", then true/false in any case, then whatever bool.TryParse accepts;
        /// every other input, null included, gives false.
        /// </summary>
        internal static bool ToBoolean(this string str)
        {
            if (str == "1")
            {
                return true;
            }
            
            if (str == "0")
            {
                return false;
            }
            
            if (str.EqualsIgnoreCase("true"))
            {
                return true;
            }
            
            if (str.EqualsIgnoreCase("false"))
            {
                return false;
            }

            if (bool.TryParse(str, out var result))
            {
                return result;
            }

            return false;
        }

        /// <summary>
        /// Same checks as ToBoolean, but unrecognised or null text gives null, so "no answer"
        /// differs from false.
        /// </summary>
        internal static bool? ToBooleanOrDefault(this string str)
        {
            if (str == "1")
            {
                return true;
            }

            if (str == "0")
            {
                return false;
            }

            if (str.EqualsIgnoreCase("true"))
            {
                return true;
            }

            if (str.EqualsIgnoreCase("false"))
            {
                return false;
            }

            if (bool.TryParse(str, out var result))
            {
                return result;
            }

            return default;
        }

        /// <summary>
        /// Nulls, strings and all value types, such as decimal, DateTime or enums, are returned
        /// unchanged. Enumerables other than a non-generic IDictionary become a List&lt;object&gt;
        /// whose items are converted by their runtime type; anything else, dictionaries included,
        /// goes back through ToObjectDictionary.
        /// </summary>
        internal static object GetValue(
            IEqualityComparer<string> keyComparer,
            object value,
            Type type)
        {
            if (value == null ||
                type.IsPrimitive ||
                type == typeof(string) ||
                type.IsValueType)
            {
                return value;
            }
            
            if (typeof(IEnumerable).IsAssignableFrom(type) &&
                !typeof(IDictionary).IsAssignableFrom(type))
            {
                var items = new List<object>();
                foreach (var item in (IEnumerable)value)
                {
                    items.Add(item == null
                        ? null
                        : GetValue(keyComparer, item, item.GetType().GetUnderlyingType()));
                }

                return items;
            }

            return value.ToObjectDictionary(true, keyComparer);
        }

        internal static bool ParseBool(
            this XElement elem,
            XName path,
            bool defaultValue)
        {
            var value = elem.ParseString(path);
            // A missing value gives defaultValue, but a present unrecognised one gives false:
            // "yes" returns false even when defaultValue is true.
            return value != null ? value.ToBoolean() : defaultValue;
        }

        internal static bool? ParseNullableBool(
            this XElement elem,
            XName path)
        {
            var value = elem.ParseString(path);
            return value.ToBooleanOrDefault();
        }
    }
}
