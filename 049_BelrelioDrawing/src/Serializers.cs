namespace Belrelio.Drawing
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Xml;
    using Belrelio.Serialization;

    /// <summary>
    /// Implements <see cref="LineCap"/> serializer.
    /// </summary>
    public class LineCapSerializer : ClassSerializer
    {
        /// <summary>
        /// Built-in caps.
        /// </summary>
        private static IDictionary<string, LineCap>? builtInCaps;

        /// <summary>
        /// Initializes a new instance of the <see cref="LineCapSerializer"/>
        /// class.
        /// </summary>
        /// <param name="type">Type for which serializer will be created.</param>
        /// <param name="storedAttribute">
        /// <see cref="StoredClassAttribute"/> attribute.
        /// </param>
        public LineCapSerializer(Type type, StoredClassAttribute storedAttribute)
            : base(type, storedAttribute)
        {
        }

        /// <summary>
        /// Gets built-in line caps dictionary.
        /// </summary>
        private static IDictionary<string, LineCap> BuiltInCaps
        {
            get
            {
                // Built lazily without locking. Racing builds hold the same LineCap instances and
                // are equivalent.
                if (builtInCaps == null)
                {
                    builtInCaps = new Dictionary<string, LineCap>
                    {
                        ["Empty"] = LineCap.Empty,
                        ["Diamond"] = LineCap.Diamond,
                        ["WhiteDiamond"] = LineCap.WhiteDiamond,
                        ["Arrow1"] = LineCap.Arrow1,
                        ["Arrow2"] = LineCap.Arrow2,
                        ["Arrow3"] = LineCap.Arrow3,
                        ["Arrow4"] = LineCap.Arrow4,
                        ["WhiteArrow2"] = LineCap.WhiteArrow2,
                        ["WhiteArrow4"] = LineCap.WhiteArrow4,
                        ["WhiteCircle"] = LineCap.WhiteCircle,
                        ["Strikethrough"] = LineCap.Strikethrough,
                        ["Forked"] = LineCap.Forked,

                        ["DiamondSmall"] = LineCap.DiamondSmall,
                        ["WhiteDiamondSmall"] = LineCap.WhiteDiamondSmall,
                        ["Arrow1Small"] = LineCap.Arrow1Small,
                        ["Arrow2Small"] = LineCap.Arrow2Small,
                        ["Arrow3Small"] = LineCap.Arrow3Small,
                        ["Arrow4Small"] = LineCap.Arrow4Small,
                        ["WhiteArrow2Small"] = LineCap.WhiteArrow2Small,
                        ["WhiteArrow4Small"] = LineCap.WhiteArrow4Small,
                        ["WhiteCircleSmall"] = LineCap.WhiteCircleSmall,
                        ["StrikethroughSmall"] = LineCap.StrikethroughSmall,
                        ["ForkedSmall"] = LineCap.ForkedSmall,

                        ["DiamondLarge"] = LineCap.DiamondLarge,
                        ["WhiteDiamondLarge"] = LineCap.WhiteDiamondLarge,
                        ["Arrow1Large"] = LineCap.Arrow1Large,
                        ["Arrow2Large"] = LineCap.Arrow2Large,
                        ["Arrow3Large"] = LineCap.Arrow3Large,
                        ["Arrow4Large"] = LineCap.Arrow4Large,
                        ["WhiteArrow2Large"] = LineCap.WhiteArrow2Large,
                        ["WhiteArrow4Large"] = LineCap.WhiteArrow4Large,
                        ["WhiteCircleLarge"] = LineCap.WhiteCircleLarge,
                        ["StrikethroughLarge"] = LineCap.StrikethroughLarge,
                        ["ForkedLarge"] = LineCap.ForkedLarge,
                    };
                }

                return builtInCaps;
            }
        }

        /// <summary>
        /// Creates instance of object from string value.
        /// </summary>
        /// <param name="value">An attribute value to deserialize.</param>
        /// <param name="context">Serialization contex.</param>
        /// <returns>
        /// New object initialized with value deserialized from
        /// attribute value.
        /// </returns>
        public override object FromAttribute(string value, ISerializationContext context) =>
            BuiltInCaps.GetOrDefault(value, null);

        /// <summary>
        /// Creates a string representation of an object.
        /// </summary>
        /// <param name="value">
        /// An object instance for serialization.
        /// </param>
        /// <param name="context">Serialization context.</param>
        /// <returns>String representation of an object.</returns>
        public override string ToAttribute(object value, ISerializationContext context)
        {
            // Only PathLineCap instances are written, by their Name. Any other cap type is written
            // as an empty string.
            if (!(value is PathLineCap line))
            {
                return string.Empty;
            }

            // Reading back works only when this Name is a key in BuiltInCaps. Any other name, or
            // an empty string, deserializes to null.
            return line.Name;
        }

        /// <summary>
        /// Determines whether the given object shall be encoded as attribute
        /// of as an element.
        /// </summary>
        /// <param name="value">Value to check for.</param>
        /// <param name="context">Serialization context.</param>
        /// <returns><see langword="true"/> if an object will be encoded as
        /// attribute; otherwise, <see langword="false"/> if an object will
        ///  be encoded as a sub-element.
        /// </returns>
        public override bool EncodeAsAttribute(object value, ISerializationContext context) =>
            value is PathLineCap;
    }

    /// <summary>
    /// <see cref="LinePattern"/> class serializer.
    /// </summary>
    public class LinePatternSerializer : TypeSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LinePatternSerializer"/>
        /// class.
        /// </summary>
        /// <param name="type">Type for which serializer will be created.</param>
        /// <param name="storedAttribute">
        /// <see cref="StoredClassAttribute"/> attribute.
        /// </param>
        public LinePatternSerializer(Type type, StoredClassAttribute storedAttribute)
        {
        }

        /// <summary>
        /// Creates instance of object from string value.
        /// </summary>
        /// <param name="value">An attribute value to deserialize.</param>
        /// <param name="context">Serialization contex.</param>
        /// <returns>
        /// New object initialized with value deserialized from
        /// attribute value.
        /// </returns>
        public override object FromAttribute(string value, ISerializationContext context)
        {
            // Null or empty text reads as LinePattern.Solid, which is what ToAttribute's empty
            // output turns back into.
            if (string.IsNullOrEmpty(value))
            {
                return LinePattern.Solid;
            }

            // The format is a comma-separated list of dash widths, such as "4,2" or "4,2,1,2",
            // with no enclosing brackets.
            string[] values = value.Split(',');
            double[] doubleValues = new double[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // XmlConvert is culture-invariant, so "1.5" parses the same under every locale.
                // Malformed text throws FormatException.
                doubleValues[i] = XmlConvert.ToDouble(values[i]);
            }

            return new LinePattern(doubleValues);
        }

        /// <summary>
        /// Creates a string representation of an object.
        /// </summary>
        /// <param name="value">
        /// An object instance for serialization.
        /// </param>
        /// <param name="context">Serialization context.</param>
        /// <returns>String representation of an object.</returns>
        public override string ToAttribute(object value, ISerializationContext context)
        {
            var pattern = (LinePattern)value;
            // A pattern with null DashWidths is written as an empty string, which reads back as
            // LinePattern.Solid.
            if (pattern.DashWidths == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            // The writer uses the same invariant format as FromAttribute, so a round trip keeps
            // both the widths and their order.
            for (int i = 0; i < pattern.DashWidths.Count; i++)
            {
                sb.Append(XmlConvert.ToString(pattern.DashWidths[i]));
                if (i < pattern.DashWidths.Count - 1)
                {
                    sb.Append(",");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Determines whether the given object shall be encoded as attribute
        /// of as an element.
        /// </summary>
        /// <param name="value">Value to check for.</param>
        /// <param name="context">Serialization context.</param>
        /// <returns><see langword="true"/> if an object will be encoded as
        /// attribute; otherwise, <see langword="false"/> if an object will
        ///  be encoded as a sub-element.
        /// </returns>
        public override bool EncodeAsAttribute(object value, ISerializationContext context)
        {
            return true;
        }
    }

    /// <summary>
    /// <see cref="Margins"/> class serializer.
    /// </summary>
    public class MarginsSerializer : TypeSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MarginsSerializer"/>
        /// class.
        /// </summary>
        /// <param name="type">Type for which serializer will be created.</param>
        /// <param name="storedAttribute">
        /// <see cref="StoredClassAttribute"/> attribute.
        /// </param>
        public MarginsSerializer(Type type, StoredClassAttribute storedAttribute)
        {
        }

        /// <summary>
        /// Creates instance of object from string value.
        /// </summary>
        /// <param name="value">An attribute value to deserialize.</param>
        /// <param name="context">Serialization contex.</param>
        /// <returns>
        /// New object initialized with value deserialized from
        /// attribute value.
        /// </returns>
        public override object FromAttribute(string value, ISerializationContext context)
        {
            // Exactly this order is expected: left, right, top, bottom. Margins(1, 2, 3, 4) is
            // written as "1,2,3,4". Fewer than four parts throw IndexOutOfRangeException, and
            // extra parts are ignored.
            string[] values = value.Split(',');

            double left = XmlConvert.ToDouble(values[0]);
            double right = XmlConvert.ToDouble(values[1]);
            double top = XmlConvert.ToDouble(values[2]);
            double bottom = XmlConvert.ToDouble(values[3]);

            return new Margins(left, right, top, bottom);
        }

        /// <summary>
        /// Creates a string representation of an object.
        /// </summary>
        /// <param name="value">
        /// An object instance for serialization.
        /// </param>
        /// <param name="context">Serialization context.</param>
        /// <returns>String representation of an object.</returns>
        public override string ToAttribute(object value, ISerializationContext context)
        {
            var margins = (Margins)value;
            // The side order must match FromAttribute. Top and bottom come after left and right,
            // as in the Margins constructor.
            return XmlConvert.ToString(margins.Left) + "," + XmlConvert.ToString(margins.Right) + "," +
                XmlConvert.ToString(margins.Top) + "," + XmlConvert.ToString(margins.Bottom);
        }

        /// <summary>
        /// Determines whether the given object shall be encoded as attribute
        /// of as an element.
        /// </summary>
        /// <param name="target">Value to check for.</param>
        /// <param name="context">Serialization context.</param>
        /// <returns>
        /// <see langword="true"/> if an object will be encoded as
        /// attribute; otherwise, <see langword="false"/> if an object will
        /// be encoded as a sub-element.
        /// </returns>
        public override bool EncodeAsAttribute(object target, ISerializationContext context)
        {
            return true;
        }
    }

    /// <summary>
    /// <see cref="MeasureUnit"/> class serializer.
    /// </summary>
    public class MeasureUnitSerializer : TypeSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureUnitSerializer"/>
        /// class.
        /// </summary>
        /// <param name="type">Type for which serializer will be created.</param>
        /// <param name="storedAttribute">
        /// <see cref="StoredClassAttribute"/> attribute.
        /// </param>
        public MeasureUnitSerializer(Type type, StoredClassAttribute storedAttribute)
        {
        }

        /// <summary>
        /// Creates instance of object from string value.
        /// </summary>
        /// <param name="value">An attribute value to deserialize.</param>
        /// <param name="context">Serialization contex.</param>
        /// <returns>
        /// New object initialized with value deserialized from
        /// attribute value.
        /// </returns>
        public override object FromAttribute(string value, ISerializationContext context) =>
            MeasureUnit.ByName(value);

        /// <summary>
        /// Creates a string representation of an object.
        /// </summary>
        /// <param name="value">
        /// An object instance for serialization.
        /// </param>
        /// <param name="context">Serialization context.</param>
        /// <returns>String representation of an object.</returns>
        public override string ToAttribute(object value, ISerializationContext context)
        {
            // A non-unit is written as an empty string, which ByName reads back as DefaultUnit.
            if (!(value is MeasureUnit unit))
            {
                return string.Empty;
            }

            // The non-localized Name is written, not ShortName, because ByName matches on Name.
            return unit.Name;
        }

        /// <summary>
        /// Determines whether the given object shall be encoded as attribute
        /// of as an element.
        /// </summary>
        /// <param name="value">Value to check for.</param>
        /// <param name="context">Serialization context.</param>
        /// <returns>
        /// <see langword="true"/> if an object will be encoded as
        /// attribute; otherwise, <see langword="false"/> if an object will
        /// be encoded as a sub-element.
        /// </returns>
        public override bool EncodeAsAttribute(object value, ISerializationContext context) => true;
    }

    /// <summary>
    /// <see cref="PaperSize"/> class serializer.
    /// </summary>
    public class PaperSizeSerializer : ImmutableClassSerializer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PaperSizeSerializer"/>
        /// class.
        /// </summary>
        /// <param name="type">Type for which serializer will be created.</param>
        /// <param name="storedAttribute">
        /// <see cref="StoredClassAttribute"/> attribute.
        /// </param>
        public PaperSizeSerializer(Type type, StoredClassAttribute storedAttribute)
            : base(type, storedAttribute)
        {
        }

        /// <summary>
        /// Creates new object instance.
        /// </summary>
        /// <param name="propertyValues">A collection with property values.</param>
        /// <returns>An object instance.</returns>
        protected override object CreateInstance(IDictionary<string, object> propertyValues) =>
            new PaperSize(
                this.GetValue(propertyValues, "Height", 0.0),
                this.GetValue(propertyValues, "Width", 0.0),
                this.GetValue(propertyValues, "Name", string.Empty),
                this.GetValue(propertyValues, "Unit", MeasureUnit.Millimeter));
    }
}
