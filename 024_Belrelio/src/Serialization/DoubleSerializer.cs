/*
 * Stores a double as an attribute in culture-independent XML Schema format, so 0.5 is written as
 * 0.5 and positive infinity as INF.
 */
using System.Xml;

namespace Belrelio.Serialization
{
    public class DoubleSerializer : TypeSerializer
    {
        public override object FromAttribute(string value, ISerializationContext context)
        {
            return XmlConvert.ToDouble(value);
        }

        public override string ToAttribute(object value, ISerializationContext context)
        {
            return XmlConvert.ToString((double)value);
        }

        public override bool EncodeAsAttribute(object target, ISerializationContext context)
        {
            return true;
        }
    }
}
