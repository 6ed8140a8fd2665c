/*
 * Passes strings through unchanged as attribute values; writing calls ToString on the value.
 */
namespace Belrelio.Serialization
{
    public class StringSerializer : TypeSerializer
    {
        public override object FromAttribute(string value, ISerializationContext context)
        {
            return value;
        }

        public override string ToAttribute(object value, ISerializationContext context)
        {
            return value.ToString();
        }

        public override bool EncodeAsAttribute(object target, ISerializationContext context)
        {
            return true;
        }
    }
}
