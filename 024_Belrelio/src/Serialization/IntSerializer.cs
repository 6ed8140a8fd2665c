/*
 * Stores an int as a culture-independent decimal attribute; text outside the Int32 range throws
 * OverflowException when read.
 */
using System.Xml;

namespace Belrelio.Serialization
{
    public class IntSerializer : TypeSerializer
    {
        public override object FromAttribute(string value, ISerializationContext context)
        {
            return XmlConvert.ToInt32(value);
        }

        public override string ToAttribute(object value, ISerializationContext context)
        {
            return XmlConvert.ToString((int)value);
        }

        public override bool EncodeAsAttribute(object target, ISerializationContext context)
        {
            return true;
        }
    }

}
