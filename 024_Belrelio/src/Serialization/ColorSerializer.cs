/*
 * Stores a Color as one attribute of four decimal bytes in alpha, red, green, blue order, so
 * opaque red is 255,255,0,0.
 */
using System;
using System.Xml;

namespace Belrelio.Serialization
{
    public class ColorSerializer : TypeSerializer
    {
        public override object FromAttribute(string value, ISerializationContext context)
        {
            // Values above 255 throw when parsed, fewer than four tokens throw on indexing, and
            // extra tokens are ignored.
            string[] tokens = value.Split(new char[] { ',' });
            byte a = XmlConvert.ToByte(tokens[0]);
            byte r = XmlConvert.ToByte(tokens[1]);
            byte g = XmlConvert.ToByte(tokens[2]);
            byte b = XmlConvert.ToByte(tokens[3]);

            return Color.FromArgb(a, r, g, b);
        }

        public override string ToAttribute(object value, ISerializationContext context)
        {
            Color c = (Color)value;
            return
                XmlConvert.ToString(c.A) + "," +
                XmlConvert.ToString(c.R) + "," +
                XmlConvert.ToString(c.G) + "," +
                XmlConvert.ToString(c.B);
        }

        public override bool EncodeAsAttribute(object target, ISerializationContext context)
        {
            return true;
        }
    }
}
