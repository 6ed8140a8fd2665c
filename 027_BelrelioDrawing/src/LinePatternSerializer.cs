/*
 * Stores a LinePattern as one XML attribute holding its dash lengths joined by commas, and reads
 * it back by splitting on commas; an empty or null attribute reads as the solid pattern, and a
 * pattern with no dash array writes an empty string.
 */
namespace Belrelio.Drawing
{
    using System;
    using System.Linq;
    using System.Text;
    using Belrelio.Serialization;
    using System.Xml;

    /// <summary>
    /// Serializer for <see cref="LinePattern"/>.
    /// </summary>
    public class LinePatternSerializer : TypeSerializer
    {
        public LinePatternSerializer(Type type, StoredClassAttribute storedAttribute)
        {
        }

        public override object FromAttribute(string value, ISerializationContext context)
        {
            if (string.IsNullOrEmpty(value))
                return LinePattern.Solid;

            var splitted = value.Split(',');
            double[] dashArray = new double[splitted.Length];
            for (int i = 0; i < splitted.Length; i++)
                dashArray[i] = XmlConvert.ToDouble(splitted[i]);

            return new LinePattern(dashArray);
        }

        public override string ToAttribute(object value, ISerializationContext context)
        {
            var pattern = (LinePattern)value;
            if (pattern.dashArray == null)
                return string.Empty;

            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < pattern.dashArray.Length; i++)
            {
                builder.Append(XmlConvert.ToString(pattern.dashArray[i]));
                // A comma goes only between values, so {4, 2.5} becomes "4,2.5".
                if (i < pattern.dashArray.Length - 1)
                    builder.Append(",");
            }

            return builder.ToString();
        }

        public override bool EncodeAsAttribute(object value, ISerializationContext context)
        {
            return true;
        }
    }
}
