/*
 * Stores a nullable bool as an attribute: the literal null for no value, otherwise true or false.
 */
using System.Xml;

namespace Belrelio.Serialization
{
    public class NullableBoolSerializer : TypeSerializer
    {
        public override object FromAttribute(string value, ISerializationContext context)
        {
            // XmlConvert also accepts 1 and 0 when reading.
            return value == "null" ? (bool?)null : XmlConvert.ToBoolean(value);
        }

        public override string ToAttribute(object value, ISerializationContext context)
        {
            bool? b = (bool?)value;
            return value == null ? "null" : XmlConvert.ToString(b == null ? true : b.Value);
        }

        public override bool EncodeAsAttribute(object target, ISerializationContext context)
        {
            return true;
        }
    }
}
