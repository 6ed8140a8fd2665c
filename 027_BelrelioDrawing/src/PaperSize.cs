/*
 * Immutable paper size holding height, width, a display name and a MeasureUnit, with predefined A0
 * to A6, US and 640×480 sizes. Because it has no setters, PaperSizeSerializer restores it by
 * reading stored values under their StoredProperty names and calling the four-argument
 * constructor. Equality and hashing use only the two dimensions.
 */
using Belrelio.Serialization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Belrelio.Drawing
{
    public class PaperSizeSerializer : ImmutableClassSerializer
    {
        public PaperSizeSerializer(Type type, StoredClassAttribute storedAttribute)
            : base(type, storedAttribute)
        {
        }

        protected override object CreateInstance(IDictionary<string, object> propertyValues)
        {
            // Keys match the StoredProperty names below. Arguments go in constructor order with
            // height first, so swapping the first two would transpose every loaded size.
            return new PaperSize(GetValue<double>(propertyValues, "Height", 0.0),
                GetValue<double>(propertyValues, "Width", 0.0),
                GetValue<string>(propertyValues, "Name", ""),
                GetValue<MeasureUnit>(propertyValues, "Unit", MeasureUnit.Millimeter));
        }
    }

    [Serializer(typeof(PaperSizeSerializer))]
    [StoredClass("PaperSize")]
    public class PaperSize
    {
        private double height;
        private double width;
        private string name;
        private MeasureUnit unit;

        /// <summary>
        /// Height comes before width; for example, A4 is 297 high and 210 wide, in millimeters.
        /// </summary>
        public PaperSize(double height, double width, string name, MeasureUnit unit)
        {
            this.height = height;
            this.width = width;
            this.name = name;
            this.unit = unit;
        }

        /// <summary>
        /// Defaults to an empty name and millimeters.
        /// </summary>
        public PaperSize(double height, double width) : this(height, width, string.Empty, MeasureUnit.Millimeter) { }

        [StoredProperty]
        public double Height
        {
            get { return height; }
        }
        [StoredProperty]
        public double Width
        {
            get { return width; }
        }
        [StoredProperty]
        public string Name
        {
            get { return name; }
        }

        [StoredProperty]
        public MeasureUnit Unit
        {
            get { return unit; }
        }

        /// <summary>
        /// Compares only Width and Height, so Name and Unit are ignored. new PaperSize(297, 210)
        /// equals A4, and so would a 297 × 210 size in pixels.
        /// </summary>
        public override bool Equals(object obj)
        {
            var size = obj as PaperSize;
            return size != null && (size.Width == Width && size.Height == Height);
        }

        /// <summary>
        /// Uses the same two fields as Equals, so equal sizes hash alike; transposed sizes collide
        /// but are not equal.
        /// </summary>
        public override int GetHashCode()
        {
            return Width.GetHashCode() ^ Height.GetHashCode();
        }

        /// <summary>
        /// Given as 640 high and 480 wide, in pixels.
        /// </summary>
        public static readonly PaperSize Pixels640x480 = new PaperSize(640.0, 480.0, "VGA", MeasureUnit.Pixel);

        public static readonly PaperSize A0 = new PaperSize(1188.0, 840.0, "A0", MeasureUnit.Millimeter);
        public static readonly PaperSize A1 = new PaperSize(840.0, 594.0, "A1", MeasureUnit.Millimeter);
        public static readonly PaperSize A2 = new PaperSize(594.0, 420.0, "A2", MeasureUnit.Millimeter);
        public static readonly PaperSize A3 = new PaperSize(420.0, 297.0, "A3", MeasureUnit.Millimeter);
        public static readonly PaperSize A4 = new PaperSize(297.0, 210.0, "A4", MeasureUnit.Millimeter);
        public static readonly PaperSize A5 = new PaperSize(210.0, 148.5, "A5", MeasureUnit.Millimeter);
        public static readonly PaperSize A6 = new PaperSize(148.5, 105.0, "A6", MeasureUnit.Millimeter);

        /// <summary>
        /// US sizes are in inches; for example, Letter is 11 high by 8.5 wide.
        /// </summary>
        public static readonly PaperSize USLegal = new PaperSize(14.0, 8.5, "US Legal", MeasureUnit.Inch);
        public static readonly PaperSize USLetter = new PaperSize(11.0, 8.5, "US Letter", MeasureUnit.Inch);
        public static readonly PaperSize USTabloid = new PaperSize(17.0, 11.0, "US Tabloid", MeasureUnit.Inch);

        private static ReadOnlyCollection<PaperSize> standardSizes;
        public static ReadOnlyCollection<PaperSize> StandardSizes
        {
            get
            {
                // Built on first read and then cached. The order runs A0 to A6, then the US sizes,
                // then the pixel size.
                if (standardSizes == null)
                {
                    var temp = new List<PaperSize>()
                    {
                        A0,
                        A1,
                        A2,
                        A3,
                        A4,
                        A5,
                        A6,
                        USLegal,
                        USLetter,
                        USTabloid,
                        Pixels640x480
                    };
                    standardSizes = new ReadOnlyCollection<PaperSize>(temp);
                }
                return standardSizes;
            }
        }
    }
}
