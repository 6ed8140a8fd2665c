/*
 * Stores a Vector2D as one attribute with x and y separated by a semicolon, so (1.5, -2) is
 * written as 1.5;-2.
 */
using System;
using System.Xml;

namespace Belrelio.Serialization
{
    public class VectorSerializer : TypeSerializer
    {
        public override object FromAttribute(string value, ISerializationContext context)
        {
            // Fewer than two tokens throw on indexing; further tokens are ignored.
            string[] tokens = value.Split(new char[] {';'});
            double x = XmlConvert.ToDouble(tokens[0]);
            double y = XmlConvert.ToDouble(tokens[1]);
            return new Vector2D(x, y);
        }

        public override string ToAttribute(object value, ISerializationContext context)
        {
            Vector2D v = (Vector2D)value;
            return XmlConvert.ToString(v.X) + ";" + XmlConvert.ToString(v.Y);
        }

        public override bool EncodeAsAttribute(object target, ISerializationContext context)
        {
            return true;
        }
    }
}
