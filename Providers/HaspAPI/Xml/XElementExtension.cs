/*
 * Provides extension methods on XElement that each read one attribute and convert it, returning
 * the caller's default when the attribute is absent.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace Providers.HaspAPI.Xml
{
    public static class XElementExtension
    {
        public static bool BoolAttributeValue(this XElement elem, string attribute,
            bool defaultValue = false)
        {
            var attr = elem.Attribute(attribute);
            // Convert.ToBoolean on a string accepts only "true" or "false", ignoring case. Any
            // other present value throws FormatException instead of falling back to the default.
            return attr == null ? defaultValue : Convert.ToBoolean(attr.Value, CultureInfo.InvariantCulture);
        }

        public static double DoubleAttributeValue(this XElement elem, string attribute,
            double defaultValue = double.NaN)
        {
            var attr = elem.Attribute(attribute);
            // The NaN default keeps an absent attribute distinct from 0. The invariant culture
            // makes "1.5" parse the same way in any locale.
            return attr == null ? defaultValue : double.Parse(attr.Value, CultureInfo.InvariantCulture);
        }

        public static int IntAttributeValue(this XElement elem, string attribute, int defaultValue = 0)
        {
            var attr = elem.Attribute(attribute);
            // A present but non-numeric or out-of-range value throws rather than returning the
            // default.
            return attr == null ? defaultValue : int.Parse(attr.Value, CultureInfo.InvariantCulture);
        }

        public static string StringAttributeValue(this XElement elem, string attribute, string defaultValue = "")
        {
            // A present but empty attribute returns an empty string, not the default.
            return elem.Attribute(attribute)?.Value ?? defaultValue;
        }

        public static T EnumAttributeValue<T>(this XElement elem, string attribute, T defaultValue)
            where T : struct, IConvertible
        {
            if (typeof(T).IsEnum == false)
            {
                throw new ArgumentException("T must be an enumerated type");
            }
            // Unlike the other readers, an unparsable value falls back to the default.
            // Enum.TryParse is case-sensitive and accepts numeric strings, so "7" yields (T)7 even
            // when no member is defined for it.
            return !Enum.TryParse(elem.Attribute(attribute)?.Value, out T eType) ? defaultValue : eType;
        }
    }
}
