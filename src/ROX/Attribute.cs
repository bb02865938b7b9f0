using System;
using System.Globalization;

namespace ROX
{
    /// <summary>
    /// A named value of a ROX (retail order XML) attribute list: the value is written as text with the name of its
    /// type, so that it loads back as the value it was.
    /// </summary>
    [Serializable]
    public class Attribute : LabeledObject<Attribute>
    {
        public string Name { get; set; }

        /// <summary>The full name of the value's type, e.g. "System.Int32".</summary>
        public string Type { get; set; }

        /// <summary>The value as text (invariant culture).</summary>
        public string Value { get; set; }

        /// <summary>An attribute holding <paramref name="value"/> under <paramref name="name"/>.</summary>
        public static Attribute MakeAttribute(string name, object value)
        {
            Attribute attribute = new Attribute();
            attribute.Name = name;
            if (value != null)
            {
                attribute.Type = value.GetType().FullName;
                attribute.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return attribute;
        }

        /// <summary>The value, of the type it was made with (text when the type is no simple one).</summary>
        public object GetValue()
        {
            if (Value == null)
            {
                return null;
            }
            Type type = Type == null ? null : System.Type.GetType(Type);
            if (type == null || type == typeof(string))
            {
                return Value;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, Value);
            }
            if (typeof(IConvertible).IsAssignableFrom(type))
            {
                return Convert.ChangeType(Value, type, CultureInfo.InvariantCulture);
            }
            return Value;
        }
    }
}
