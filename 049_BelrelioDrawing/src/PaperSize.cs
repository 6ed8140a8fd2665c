namespace Belrelio.Drawing
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Belrelio.Serialization;

    /// <summary>
    /// Represents a paper format.
    /// </summary>
    [Serializer(typeof(PaperSizeSerializer))]
    [StoredClass("PaperSize")]
    public class PaperSize
    {
        /// <summary>
        /// Height property storage.
        /// </summary>
        private double height;

        /// <summary>
        /// Width property storage.
        /// </summary>
        private double width;

        /// <summary>
        /// Name property storage.
        /// </summary>
        private string name;

        /// <summary>
        /// Unit property storage.
        /// </summary>
        private MeasureUnit unit;

        /// <summary>
        /// Standard sizes.
        /// </summary>
        private static ReadOnlyCollection<PaperSize>? standardSizes;

        /// <summary>
        /// VGA paper size.
        /// </summary>
        public static readonly PaperSize Pixels640x480 = new PaperSize(
            640, 480, "VGA", MeasureUnit.Pixel);

        /// <summary>
        /// A0 paper size.
        /// </summary>
        public static readonly PaperSize A0 = new PaperSize(
            1188, 840, "A0", MeasureUnit.Millimeter);

        /// <summary>
        /// A1 paper size.
        /// </summary>
        public static readonly PaperSize A1 = new PaperSize(
            840, 594, "A1", MeasureUnit.Millimeter);

        /// <summary>
        /// A2 paper size.
        /// </summary>
        public static readonly PaperSize A2 = new PaperSize(
            594, 420, "A2", MeasureUnit.Millimeter);

        /// <summary>
        /// A3 paper size.
        /// </summary>
        public static readonly PaperSize A3 = new PaperSize(
            420, 297, "A3", MeasureUnit.Millimeter);

        /// <summary>
        /// A4 paper size.
        /// </summary>
        public static readonly PaperSize A4 = new PaperSize(
            297, 210, "A4", MeasureUnit.Millimeter);

        /// <summary>
        /// A5 paper size.
        /// </summary>
        public static readonly PaperSize A5 = new PaperSize(
            210, 148.5, "A5", MeasureUnit.Millimeter);

        /// <summary>
        /// A6 paper size.
        /// </summary>
        public static readonly PaperSize A6 = new PaperSize(
            148.5, 105, "A6", MeasureUnit.Millimeter);

        /// <summary>
        /// US Legal paper size.
        /// </summary>
        public static readonly PaperSize USLegal = new PaperSize(
            14, 8.5, "US Legal", MeasureUnit.Inch);

        /// <summary>
        /// US Letter paper size.
        /// </summary>
        public static readonly PaperSize USLetter = new PaperSize(
            11, 8.5, "US Letter", MeasureUnit.Inch);

        /// <summary>
        /// US Tabloid paper size.
        /// </summary>
        public static readonly PaperSize USTabloid = new PaperSize(
            17, 11, "US Tabloid", MeasureUnit.Inch);

        /// <summary>
        /// Initializes a new instance of the <see cref="PaperSize"/> class.
        /// </summary>
        /// <param name="height">Height.</param>
        /// <param name="width">Width.</param>
        /// <param name="name">Name.</param>
        /// <param name="unit">Unit.</param>
        public PaperSize(double height, double width, string name, MeasureUnit unit)
        {
            // The argument order is height and then width. The standard sizes pass the longer side
            // first, so A4 is Height 297 and Width 210 millimetres, which is portrait.
            this.height = height;
            this.width = width;
            this.name = name;
            this.unit = unit;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PaperSize"/> class.
        /// </summary>
        /// <param name="height">Height.</param>
        /// <param name="width">Width.</param>
        public PaperSize(double height, double width)
            : this(height, width, string.Empty, MeasureUnit.Millimeter)
        {
        }

        /// <summary>
        /// Gets height.
        /// </summary>
        [StoredProperty]
        public double Height => this.height;

        /// <summary>
        /// Gets width.
        /// </summary>
        [StoredProperty]
        public double Width => this.width;

        /// <summary>
        /// Gets name of size.
        /// </summary>
        [StoredProperty]
        public string Name => this.name;

        /// <summary>
        /// Gets measure unit.
        /// </summary>
        [StoredProperty]
        public MeasureUnit Unit => this.unit;

        /// <summary>
        /// Determines whether the specified object is equal to
        /// the current object.
        /// </summary>
        /// <param name="obj">
        /// The <see cref="object"/> object to compare with
        /// the current object.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if specified
        /// object is equal to the current object; otherwise,
        /// <see langword="false"/> .
        /// </returns>
        public override bool Equals(object obj) => obj is PaperSize size && size.Width == this.Width &&
            size.Height == this.Height;

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this
        /// instance.</returns>
        public override int GetHashCode() => this.Width.GetHashCode() ^ this.Height.GetHashCode();

        /// <summary>
        /// Gets standard paper sizes.
        /// </summary>
        /// <value>Standard paper sizes.</value>
        public static ReadOnlyCollection<PaperSize> StandardSizes
        {
            // Built lazily on first read and cached afterwards. The list is in ISO A order, then
            // US sizes, then the pixel-based VGA entry.
            get
            {
                // There is no locking. Racing first reads build equivalent lists of the same
                // static instances.
                if (standardSizes == null)
                {
                    // Equals compares only Width and Height and ignores Name and Unit. A custom
                    // 297 × 210 size in inches therefore equals A4.
                    standardSizes = new ReadOnlyCollection<PaperSize>(new List<PaperSize>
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
                        Pixels640x480,
                    });
                }

                // The same cached collection is returned on every call.
                return standardSizes;
            }
        }
    }
}
