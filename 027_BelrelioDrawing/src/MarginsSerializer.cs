/*
 * Converts a Margins value to and from a single XML attribute string of four comma-separated
 * numbers in the order left, right, top, bottom, using XmlConvert for the number format.
 * EncodeAsAttribute returns true for every value, so margins are always written as an attribute
 * rather than a child element.
 */
using System.Xml;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    public class MarginsSerializer : TypeSerializer
    {
        public MarginsSerializer(System.Type type, StoredClassAttribute storedAttribute) : base(type, storedAttribute)
        {
        }

        public override object FromAttribute(string value, ISerializationContext context)
        {
            // The parts are read by position, so "1,2,3,4" gives left 1, right 2, top 3 and bottom
            // 4. Fewer than four parts makes the index lookup throw, and parts after the fourth
            // are ignored.
            string[] marginValues = value.Split(new[] { ',' });
            double left = XmlConvert.ToDouble(marginValues[0]);
            double right = XmlConvert.ToDouble(marginValues[1]);
            double top = XmlConvert.ToDouble(marginValues[2]);
            double bottom = XmlConvert.ToDouble(marginValues[3]);
            return new Margins(left, right, top, bottom);
        }

        public override string ToAttribute(object value, ISerializationContext context)
        {
            // The cast throws if a non-Margins value is passed in; the output order matches what
            // FromAttribute reads back.
            Margins margins = (Margins)value;
            return XmlConvert.ToString(margins.Left) + ","
                + XmlConvert.ToString(margins.Right) + ","
                + XmlConvert.ToString(margins.Top) + ","
                + XmlConvert.ToString(margins.Bottom);
        }

        public override bool EncodeAsAttribute(object target, ISerializationContext context)
        {
            return true;
        }
    }
}
